/*
 * Wraps an ordered list of Brand entries, read from every galtedex:Brand child and written back in
 * list order. The copy constructor builds a new Brand for each entry, so the copy shares no items
 * with the source.
 */
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class BrandList : Container
    {
        public BrandList()
        {
        }

        public BrandList(BrandList value) : base(value)
        {
            foreach (Brand v in value.m_Brand) {
                m_Brand.Add(new Brand(v));
            }
        }

        public BrandList(XmlNode node)
        {
            foreach (XmlNode child in xmlGetChildren(node, "galtedex:Brand")) {
                m_Brand.Add(new Brand(child));
            }
        }

        private List<Brand> m_Brand = new List<Brand>();

        /// <summary>
        /// Instance of optional element Brand[]
        /// </summary>
        public List<Brand> Brand
        {
            // Getter only; callers add or remove entries on this list directly, and an empty list
            // serializes as a childless element.
            get { return m_Brand; }
        }

        public override XmlNode toXmlNode()
        {
            XmlNode root = new XmlNode("galtedex:BrandList");
            foreach (Brand v in m_Brand) {
                xmlAddChild(root, "galtedex:Brand", v);
            }
            return root;
        }
    }
}

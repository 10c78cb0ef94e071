/*
 * Wraps an ordered list of PlaceholderItem entries, read from the galtedex:PlaceholderItem
 * children of a node and written back under galtedex:PlaceholderItemList.
 */
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class PlaceholderItemList : Container
    {
        public PlaceholderItemList()
        {
        }

        public PlaceholderItemList(PlaceholderItemList value) : base(value)
        {
            // Each item goes through its copy constructor, so editing the copy's items leaves the
            // source unchanged.
            foreach (PlaceholderItem v in value.m_PlaceholderItem) {
                m_PlaceholderItem.Add(new PlaceholderItem(v));
            }
        }

        public PlaceholderItemList(XmlNode node)
        {
            // Only children named galtedex:PlaceholderItem are read; children with other names are
            // ignored.
            foreach (XmlNode child in xmlGetChildren(node, "galtedex:PlaceholderItem")) {
                m_PlaceholderItem.Add(new PlaceholderItem(child));
            }
        }

        private List<PlaceholderItem> m_PlaceholderItem = new List<PlaceholderItem>();

        /// <summary>
        /// Instance of optional element PlaceholderItem[]
        /// </summary>
        public List<PlaceholderItem> PlaceholderItem
        {
            get { return m_PlaceholderItem; }
        }

        /// <summary>
        /// Items are written in list order, each as a galtedex:PlaceholderItem child.
        /// </summary>
        public override XmlNode toXmlNode()
        {
            XmlNode root = new XmlNode("galtedex:PlaceholderItemList");
            foreach (PlaceholderItem v in m_PlaceholderItem) {
                xmlAddChild(root, "galtedex:PlaceholderItem", v);
            }
            return root;
        }
    }
}

/*
 * Wraps a galtedex:CurrencyList element holding any number of CurrencyItem children. Those
 * children are read, deep-copied and written back in list order.
 */
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class CurrencyList : Container
    {
        public CurrencyList()
        {
        }

        /// <summary>
        /// Deep-copies each item so the two lists share no CurrencyItem.
        /// </summary>
        public CurrencyList(CurrencyList value) : base(value)
        {
            foreach (CurrencyItem v in value.m_CurrencyItem) {
                m_CurrencyItem.Add(new CurrencyItem(v));
            }
        }

        public CurrencyList(XmlNode node)
        {
            foreach (XmlNode child in xmlGetChildren(node, "galtedex:CurrencyItem")) {
                m_CurrencyItem.Add(new CurrencyItem(child));
            }
        }

        /// <summary>
        /// Instance field initializers run before any constructor body, so the list already exists
        /// when the constructors above add to it.
        /// </summary>
        private List<CurrencyItem> m_CurrencyItem = new List<CurrencyItem>();

        /// <summary>
        /// Instance of optional element CurrencyItem[]
        /// </summary>
        public List<CurrencyItem> CurrencyItem
        {
            get { return m_CurrencyItem; }
        }

        public override XmlNode toXmlNode()
        {
            XmlNode root = new XmlNode("galtedex:CurrencyList");
            foreach (CurrencyItem v in m_CurrencyItem) {
                xmlAddChild(root, "galtedex:CurrencyItem", v);
            }
            return root;
        }
    }
}

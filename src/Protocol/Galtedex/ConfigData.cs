/*
 * Holds configuration carried in a galtedex:ConfigData element: any number of receipt headers plus
 * an optional language string. Instances are built empty, as a deep copy, or from XML, and
 * toXmlNode writes the same elements back with the headers first and the language last.
 */
using System;
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    /**
     * ConfigData
     * 
     * Tag name: galtedex:ConfigData
     *  
     *  Element types:
     *      ReceiptHeader (multiple)
     *      Language (single)
     * 
     */

    public class ConfigData : Container
    {
        private List<ReceiptHeader> m_ReceiptHeader = new List<ReceiptHeader>();
        private String m_Language;

        public ConfigData()
        {
        }

        /// <summary>
        /// Each header is copied into a new object, so changing the copy's headers leaves the
        /// source untouched; the language string is shared, which is harmless because strings are
        /// immutable.
        /// </summary>
        public ConfigData(ConfigData value) : base(value)
        {
            foreach (ReceiptHeader receiptHeader in value.m_ReceiptHeader)
                m_ReceiptHeader.Add(new ReceiptHeader(receiptHeader));
            m_Language = value.m_Language;
        }

        public ConfigData(XmlNode node)
        {
            foreach (XmlNode subnode in xmlGetChildren(node, "galtedex:ReceiptHeader"))
                m_ReceiptHeader.Add(new ReceiptHeader(subnode));

            // Language stays null when the element is absent, and toXmlNode then leaves it out.
            if (xmlHasChild(node, "galtedex:Language"))
                m_Language = xmlGetChild(node, "galtedex:Language").getTextContent();
        }

        /// <summary>
        /// There is no setter: callers add or remove headers through the returned list itself.
        /// </summary>
        public List<ReceiptHeader> ReceiptHeader
        {
            get { return m_ReceiptHeader; }
        }

        public string Language
        {
            get { return m_Language; }
            set { m_Language = value; }
        }

        public override XmlNode toXmlNode()

        {
            XmlNode node = new XmlNode("galtedex:ConfigData");
            foreach (ReceiptHeader receiptHeader in m_ReceiptHeader)
                xmlAddChild(node, "galtedex:ReceiptHeader", receiptHeader);
            if (m_Language != null)
                xmlAddChild(node, "galtedex:Language", m_Language);
            return node;
        }
    }
}

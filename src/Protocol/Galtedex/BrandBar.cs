/*
 * Holds a brand bar as a plain text value with an optional BrandMode attribute, parsed from and
 * written to a galtedex:BrandBar node.
 */
using System;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class BrandBar : Container
    {
        public BrandBar()
        {
        }

        public BrandBar(BrandBar value) : base(value)
        {
            m_value = value.m_value;
            m_BrandMode = value.m_BrandMode;
        }

        public BrandBar(XmlNode node)
        {
            // The text is kept exactly as read, with no conversion or trimming.
            m_value = node.getTextContent();
            if (xmlHasAttribute(node, "BrandMode")) { m_BrandMode = xmlGetAttribute(node, "BrandMode"); }
        }
        private String m_value = "";
        private String m_BrandMode;

        public String Value
        {
            set { m_value = value; }
            get { return m_value; }
        }
        public string BrandMode
        {
            set { m_BrandMode = value; }
            get { return m_BrandMode; }
        }

        public override XmlNode toXmlNode()
        {
            XmlNode node = new XmlNode("galtedex:BrandBar");
            node.setTextContent(m_value);
            // BrandMode is written only when it is non-null; an empty string still produces the
            // attribute.
            if (m_BrandMode != null) { xmlSetAttribute(node, "BrandMode", m_BrandMode); }
            return node;
        }
    }
}

/*
 * Holds a text value with an optional LoyaltyInfoType attribute as a galtedex:LoyaltyInformation
 * element, which can be parsed from XML, copied, or written back.
 */
using System;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    /**
     * LoyaltyInformation
     * 
     * Tag name: galtedex:LoyaltyInformation
     */

    public class LoyaltyInformation : Container
    {
        private String m_LoyaltyInfoType;
        /// <summary>
        /// Defaults to empty text, so toXmlNode has a string to write even when no value is set.
        /// </summary>
        private String m_value = "";

        public LoyaltyInformation()
        {
        }

        public LoyaltyInformation(LoyaltyInformation value) : base(value)
        {
            m_value = value.m_value;
            m_LoyaltyInfoType = value.m_LoyaltyInfoType;
        }

        public LoyaltyInformation(XmlNode node)
        {
            m_value = node.getTextContent();
            // LoyaltyInfoType stays null when the attribute is absent, and is then left out on
            // output.
            if (xmlHasAttribute(node, "LoyaltyInfoType"))
                m_LoyaltyInfoType = xmlGetAttribute(node, "LoyaltyInfoType");
        }

        public string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        public string LoyaltyInfoType
        {
            get { return m_LoyaltyInfoType; }
            set { m_LoyaltyInfoType = value; }
        }

        public override XmlNode toXmlNode()

        {
            XmlNode node = new XmlNode("galtedex:LoyaltyInformation");
            // The text is written even when it is empty, unlike the optional attribute.
            node.setTextContent(m_value);
            if (m_LoyaltyInfoType != null)
                xmlSetAttribute(node, "LoyaltyInfoType", m_LoyaltyInfoType);
            return node;
        }
    }
}

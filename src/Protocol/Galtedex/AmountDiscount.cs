/*
 * Holds a discount amount as an integer in the element text, plus optional Currency, Exponent and
 * DiscountId attributes. It is read from and written to a galtedex:AmountDiscount XML node. The
 * copy constructor copies every field. Attributes that were absent stay null and are omitted again
 * on output.
 */
using System;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class AmountDiscount : Container
    {
        public AmountDiscount()
        {
        }

        public AmountDiscount(AmountDiscount value) : base(value)
        {
            m_value = value.m_value;
            m_Currency = value.m_Currency;
            m_Exponent = value.m_Exponent;
            m_DiscountId = value.m_DiscountId;
        }

        /// <summary>
        /// Empty text gives 0, and text that is not numeric makes Convert.ToInt64 throw
        /// FormatException. A present but empty Exponent attribute gives 0 rather than null.
        /// </summary>
        public AmountDiscount(XmlNode node)
        {
            m_value = node.getTextContent().Length > 0 ? Convert.ToInt64(node.getTextContent()) : 0;
            if (xmlHasAttribute(node, "Currency")) { m_Currency = xmlGetAttribute(node, "Currency"); }
            if (xmlHasAttribute(node, "Exponent")) { m_Exponent = xmlGetAttribute(node, "Exponent").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "Exponent")) : 0; }
            if (xmlHasAttribute(node, "DiscountId")) { m_DiscountId = xmlGetAttribute(node, "DiscountId"); }
        }
        /// <summary>
        /// Starts at 0 because toXmlNode reads m_value.Value, which throws
        /// InvalidOperationException if Value has been set to null.
        /// </summary>
        private long? m_value = 0;
        private String m_Currency;
        private long? m_Exponent;
        private string m_DiscountId;

        public long? Value
        {
            set { m_value = value; }
            get { return m_value; }
        }
        public string Currency
        {
            set { m_Currency = value; }
            get { return m_Currency; }
        }
        public long? Exponent
        {
            set { m_Exponent = value; }
            get { return m_Exponent; }
        }
        public string DiscountId
        {
            set { m_DiscountId = value; }
            get { return m_DiscountId; }
        }

        /// <summary>
        /// Example: text "1250" with Exponent "2" parses to Value 1250 and Exponent 2, and is
        /// written back with the same text and attribute.
        /// </summary>
        public override XmlNode toXmlNode()
        {
            XmlNode node = new XmlNode("galtedex:AmountDiscount");
            node.setTextContent(m_value.Value.ToString());
            if (m_Currency != null) { xmlSetAttribute(node, "Currency", m_Currency); }
            if (m_Exponent != null) { xmlSetAttribute(node, "Exponent", m_Exponent.ToString()); }
            if (m_DiscountId != null) { xmlSetAttribute(node, "DiscountId", m_DiscountId); }
            return node;
        }
    }
}

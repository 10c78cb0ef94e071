/*
 * Holds an integer quantity written as the text of a galtedex:ItemQuantity element, with optional
 * ItemQuantityType and Exponent attributes; it is parsed from XML, copied, and written back in the
 * same shape.
 */
using System;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    /**
     * ItemQuantity
     * 
     * Tag name: galtedex:ItemQuantity
     */

    public class ItemQuantity : Container
    {
        private String m_ItemQuantityType;
        /// <summary>
        /// Starts at 0 rather than null, so a new instance serializes as 0.
        /// </summary>
        private long? m_value = 0;
        /// <summary>
        /// Null means the attribute is left out; toXmlNode writes it only when it is set.
        /// </summary>
        private long? m_Exponent = null;

        public ItemQuantity()
        {
        }

        public ItemQuantity(ItemQuantity value) : base(value)
        {
            m_value = value.m_value;
            m_ItemQuantityType = value.m_ItemQuantityType;
            m_Exponent = value.m_Exponent;
        }

        public ItemQuantity(XmlNode node)
        {
            // Empty text becomes 0; non-numeric text makes Convert.ToInt64 throw FormatException,
            // and text beyond the long range throws OverflowException.
            m_value = ((node.getTextContent().Length > 0) ? Convert.ToInt64(node.getTextContent()) : 0);
            if (xmlHasAttribute(node, "ItemQuantityType"))
                m_ItemQuantityType = xmlGetAttribute(node, "ItemQuantityType");
            // An absent attribute leaves Exponent null, but a present empty one gives 0, so the
            // two cases serialize differently.
            if (xmlHasAttribute(node, "Exponent"))
                m_Exponent =
                        ((xmlGetAttribute(node, "Exponent").Length > 0)
                            ? Convert.ToInt64(xmlGetAttribute(node, "Exponent"))
                            : 0);
        }

        public long? Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        public string ItemQuantityType
        {
            get { return m_ItemQuantityType; }
            set { m_ItemQuantityType = value; }
        }

        public long? Exponent
        {
            get { return m_Exponent; }
            set { m_Exponent = value; }
        }

        public override XmlNode toXmlNode()

        {
            XmlNode node = new XmlNode("galtedex:ItemQuantity");
            // Value must not be null here, because reading .Value of an empty long? throws
            // InvalidOperationException.
            node.setTextContent(m_value.Value.ToString());
            if (m_ItemQuantityType != null)
                xmlSetAttribute(node, "ItemQuantityType", m_ItemQuantityType);
            if (m_Exponent != null)
                xmlSetAttribute(node, "Exponent", m_Exponent.ToString());
            return node;
        }
    }
}

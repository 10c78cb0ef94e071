/*
 * Maps small Galtedex XML elements to Container objects and back: a placeholder item, a merchant
 * option, a currency item, card track data and a DCC amount. Each class pairs the element's text
 * content with one or more attributes. Each offers a parameterless constructor, a copy
 * constructor, a constructor that reads an XML node, and toXmlNode to write one. Values are
 * converted on the way in and out: numbers through Convert.ToInt64 and ToString, and track data
 * between hex text and bytes through ConversionHelper. Attributes left null are not written, while
 * the text content is always written.
 */
using System;
using System.Xml;
using SOLVEFEN.TimApi.Protocol;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    /**
     * \brief <summary>PlaceholderItem</summary>
     */
    public class PlaceholderItem: Container {
        /// <summary>
        /// Element text, empty by default. The XML constructor replaces it with the node's text
        /// content.
        /// </summary>
        private string m_value = "";
        /// <summary>
        /// Optional attribute. Null omits it on output, and an empty attribute read from XML
        /// becomes 0, not null.
        /// </summary>
        private Int64? m_PlaceholderNumber = null;

        public PlaceholderItem() {
        }

        public PlaceholderItem(PlaceholderItem value) : base(value) {
            m_value               = value.m_value;
            m_PlaceholderNumber   = value.m_PlaceholderNumber;
        }

        /// <summary>
        /// Text is always taken from the node, while PlaceholderNumber is set only if the attribute
        /// exists. Non-numeric text there throws FormatException.
        /// </summary>
        public PlaceholderItem(XmlNode node) {
            m_value = node.getTextContent();
                
            if (xmlHasAttribute(node, "PlaceholderNumber")) {
                m_PlaceholderNumber = xmlGetAttribute(node, "PlaceholderNumber").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "PlaceholderNumber")) : 0;
            }
        }

        public string Value {
            get { return m_value; }
            set { m_value = value;   }
        }

        public Int64? PlaceholderNumber {
            get { return m_PlaceholderNumber; }
            set { m_PlaceholderNumber = value;   }
        }

        /// <summary>
        /// Text content is written even when empty. For Value "x" and PlaceholderNumber 3, the
        /// element carries text x and the attribute PlaceholderNumber="3".
        /// </summary>
        public override XmlNode toXmlNode() {
            XmlNode node = new XmlNode("galtedex:PlaceholderItem");    
            node.setTextContent(m_value);

            if (m_PlaceholderNumber != null) {
                xmlSetAttribute(node, "PlaceholderNumber", m_PlaceholderNumber.ToString());
            }

            return node;
        }
    }

    /**
     * \brief <summary>MerchantOption</summary>
     */
    public class MerchantOption: Container {
        /// <summary>
        /// Free-text attribute with no conversion. Null means the attribute is left out.
        /// </summary>
        private string m_MerchantOptionType;
        private string m_value = "";

        public MerchantOption() {
        }

        public MerchantOption(MerchantOption value) : base(value) {
            m_value               = value.m_value;
            m_MerchantOptionType  = value.m_MerchantOptionType;
        }

        /// <summary>
        /// Takes the text and the MerchantOptionType attribute as plain strings without checking
        /// them against any set of values.
        /// </summary>
        public MerchantOption(XmlNode node) {
            m_value = node.getTextContent();
                
            if (xmlHasAttribute(node, "MerchantOptionType")) {
                m_MerchantOptionType = xmlGetAttribute(node, "MerchantOptionType");
            }
        }

        public string Value {
            get { return m_value; }
            set { m_value = value;   }
        }

        public string MerchantOptionType {
            get { return m_MerchantOptionType; }
            set { m_MerchantOptionType = value;   }
        }

        public override XmlNode toXmlNode() {
            XmlNode node = new XmlNode("galtedex:MerchantOption");    
            node.setTextContent(m_value);

            if (m_MerchantOptionType != null) {
                xmlSetAttribute(node, "MerchantOptionType", m_MerchantOptionType.ToString());
            }

            return node;
        }
    }

    /**
     * \brief <summary>CurrencyItem</summary>
     */
    public class CurrencyItem: Container {
        /// <summary>
        /// CurrencyType is kept as plain text; no list of allowed values is checked here.
        /// </summary>
        private string m_CurrencyType;
        private string m_value = "";

        public CurrencyItem() {
        }

        public CurrencyItem(CurrencyItem value) : base(value) {
            m_value        = value.m_value;
            m_CurrencyType = value.m_CurrencyType;
        }

        public CurrencyItem(XmlNode node) {
            m_value = node.getTextContent();
                
            if (xmlHasAttribute(node, "CurrencyType")) {
                m_CurrencyType = xmlGetAttribute(node, "CurrencyType");
            }
        }

        public string Value {
            get { return m_value; }
            set { m_value = value;   }
        }

        public string CurrencyType {
            get { return m_CurrencyType; }
            set { m_CurrencyType = value;   }
        }

        public override XmlNode toXmlNode() {
            XmlNode node = new XmlNode("galtedex:CurrencyItem");    
            node.setTextContent(m_value);

            if (m_CurrencyType != null) {
                xmlSetAttribute(node, "CurrencyType", m_CurrencyType.ToString());
            }

            return node;
        }
    }

    /**
     * \brief <summary>CardTrackData</summary>
     * \details <p>HEX string</p>
     */
    public class CardTrackData: Container {
        /// <summary>
        /// Raw track bytes. The element text holds them as hex, and the conversion happens only in
        /// the XML constructor and toXmlNode.
        /// </summary>
        private byte[] m_value = new byte[]{};
        private Int64? m_TrackNum = null;

        public CardTrackData() {
        }

        /// <summary>
        /// Assigns the array reference, so the copy and the source share one byte array, and
        /// changing an element in either changes both.
        /// </summary>
        public CardTrackData(CardTrackData value) : base(value) {
            m_value     = value.m_value;
            m_TrackNum  = value.m_TrackNum;
        }

        public CardTrackData(XmlNode node) {
            // Decodes the element's hex text into bytes. TrackNum below follows the same rule as
            // other numeric attributes, with an empty value giving 0.
            m_value = ConversionHelper.hexStringToByte(node.getTextContent());
                
            if (xmlHasAttribute(node, "TrackNum")) {
                m_TrackNum = xmlGetAttribute(node, "TrackNum").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "TrackNum")) : 0;
            }
        }

        public byte[] Value {
            get { return m_value; }
            set { m_value = value;   }
        }

        public Int64? TrackNum {
            get { return m_TrackNum; }
            set { m_TrackNum = value;   }
        }

        public override XmlNode toXmlNode() {
            XmlNode node = new XmlNode("galtedex:CardTrackData");    
            node.setTextContent(ConversionHelper.byteToHexString(m_value));

            if (m_TrackNum != null) {
                xmlSetAttribute(node, "TrackNum", m_TrackNum.ToString());
            }

            return node;
        }
    }

    /**
     * \brief <summary>Amount (DCC)</summary>
     */
    public class AmountDcc: Container {
        /// <summary>
        /// Amount as an integer. It defaults to 0, and empty text read from XML also yields 0. The
        /// currency, exponent, rate, markup and their exponents are separate optional attributes,
        /// each null until set.
        /// </summary>
        private Int64? m_value = 0;
        private string m_Currency;
        private Int64? m_Exponent = null;
        private Int64? m_Rate = null;
        private Int64? m_RateExponent = null;
        private Int64? m_Markup = null;
        private Int64? m_MarkupExponent = null;

        public AmountDcc() {
        }

        public AmountDcc(AmountDcc value) : base(value) {
            m_value             = value.m_value;
            m_Currency          = value.m_Currency;
            m_Exponent          = value.m_Exponent;
            m_Rate              = value.m_Rate;
            m_RateExponent      = value.m_RateExponent;
            m_Markup            = value.m_Markup;
            m_MarkupExponent    = value.m_MarkupExponent;
        }

        public AmountDcc(XmlNode node) {
            // Element text must be an integer for Convert.ToInt64: "1250" gives 1250, "" gives 0,
            // and "12.50" throws FormatException.
            m_value = node.getTextContent().Length > 0 ? Convert.ToInt64(node.getTextContent()) : 0;
                
            if (xmlHasAttribute(node, "Currency")) {
                m_Currency = xmlGetAttribute(node, "Currency");
            }
                
            if (xmlHasAttribute(node, "Exponent")) {
                m_Exponent = xmlGetAttribute(node, "Exponent").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "Exponent")) : 0;
            }
                
            if (xmlHasAttribute(node, "Rate")) {
                m_Rate = xmlGetAttribute(node, "Rate").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "Rate")) : 0;
            }
                
            if (xmlHasAttribute(node, "RateExponent")) {
                m_RateExponent = xmlGetAttribute(node, "RateExponent").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "RateExponent")) : 0;
            }
                
            if (xmlHasAttribute(node, "Markup")) {
                m_Markup = xmlGetAttribute(node, "Markup").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "Markup")) : 0;
            }
                
            if (xmlHasAttribute(node, "MarkupExponent")) {
                m_MarkupExponent = xmlGetAttribute(node, "MarkupExponent").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "MarkupExponent")) : 0;
            }
        }

        public Int64? Value {
            get { return m_value; }
            set { m_value = value;   }
        }

        public string Currency {
            get { return m_Currency; }
            set { m_Currency = value;   }
        }

        public Int64? Exponent {
            get { return m_Exponent; }
            set { m_Exponent = value;   }
        }

        public Int64? Rate {
            get { return m_Rate; }
            set { m_Rate = value;   }
        }

        public Int64? RateExponent {
            get { return m_RateExponent; }
            set { m_RateExponent = value;   }
        }

        public Int64? Markup {
            get { return m_Markup; }
            set { m_Markup = value;   }
        }

        public Int64? MarkupExponent {
            get { return m_MarkupExponent; }
            set { m_MarkupExponent = value;   }
        }

        /// <summary>
        /// Value is read through .Value, so it must be non-null here; setting the property to null
        /// makes this call throw InvalidOperationException. The six attributes follow in a fixed
        /// order, each omitted when null.
        /// </summary>
        public override XmlNode toXmlNode() {
            XmlNode node = new XmlNode("galtedex:AmountDcc");    
            node.setTextContent(m_value.Value.ToString());
                
            if (m_Currency != null) {
                xmlSetAttribute(node, "Currency", m_Currency.ToString());
            }

            if (m_Exponent != null) {
                xmlSetAttribute(node, "Exponent", m_Exponent.ToString());
            }

            if (m_Rate != null) {
                xmlSetAttribute(node, "Rate", m_Rate.ToString());
            }

            if (m_RateExponent != null) {
                xmlSetAttribute(node, "RateExponent", m_RateExponent.ToString());
            }

            if (m_Markup != null) {
                xmlSetAttribute(node, "Markup", m_Markup.ToString());
            }

            if (m_MarkupExponent != null) {
                xmlSetAttribute(node, "MarkupExponent", m_MarkupExponent.ToString());
            }

            return node;
        }
    }
}

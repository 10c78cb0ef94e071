using System.Xml;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class ReceiptItem : Container
    {
        private string m_ReceiptItemType;
        private string m_Recipient;
        /// <summary>
        /// Defaults to "" so toXmlNode always has text to set, even when Value was never assigned.
        /// </summary>
        private string m_value = "";

        public ReceiptItem()
        {
        }

        public ReceiptItem(ReceiptItem value) : base(value)
        {
                this.m_value = value.m_value;
                this.m_ReceiptItemType = value.m_ReceiptItemType;
                this.m_Recipient = value.m_Recipient;
        }

        /// <summary>
        /// Text content becomes Value. Attributes that are absent leave their fields null, so they
        /// are omitted again on output.
        /// </summary>
        public ReceiptItem(XmlNode node)
        {
            m_value = node.getTextContent();
            if (xmlHasAttribute(node, "ReceiptItemType")) m_ReceiptItemType = xmlGetAttribute(node, "ReceiptItemType");
            if (xmlHasAttribute(node, "Recipient")) m_Recipient = xmlGetAttribute(node, "Recipient");
        }

        public string Value
        {
            get { return this.m_value; }
            set { this.m_value = value; }
        }

        public string ReceiptItemType
        {
            get { return this.m_ReceiptItemType; }
            set { this.m_ReceiptItemType = value; }
        }

        public string Recipient
        {
            get { return this.m_Recipient; }
            set { this.m_Recipient = value; }
        }

        /// <summary>
        /// The text is always written, while each attribute appears only when its field is
        /// non-null.
        /// </summary>
        public override XmlNode toXmlNode()
        {
            XmlNode node = new XmlNode("galtedex:ReceiptItem");
            node.setTextContent(m_value);
            if (m_ReceiptItemType != null) xmlSetAttribute(node, "ReceiptItemType", m_ReceiptItemType);
            if (m_Recipient != null) xmlSetAttribute(node, "Recipient", m_Recipient);
            return node;
        }

    }
}

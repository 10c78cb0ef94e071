/*
 * Holds receipt text with an optional recipient. It converts to and from an XML element whose text
 * content is the receipt and whose Recipient attribute is written only when set.
 */
using System.Xml;
namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class Receipt : Container
    {
        private string m_Recipient;
        /// <summary>
        /// Starts empty rather than null, so toXmlNode always has text to write.
        /// </summary>
        private string m_value = string.Empty;

    public Receipt() { }

    public Receipt(Receipt value)
        :base(value)
    {
        m_value = value.m_value;
        m_Recipient = value.m_Recipient;
    }

    public Receipt(XmlNode node)
    {
        // The text is read without a presence check, unlike Recipient, which stays null when its
        // attribute is absent.
        m_value = node.getTextContent();
        if (xmlHasAttribute(node, "Recipient"))
        {
            m_Recipient = xmlGetAttribute(node, "Recipient");
        }
    }

    public string Value
    {
        get
        {
            return m_value;
        }
        set
        {
            m_value = value;
        }
    }
    public string Recipient
    {
        get
        {
            return m_Recipient;
        }
        set
        {
            m_Recipient = value;
        }
    }

    public override XmlNode toXmlNode()
    {
        XmlNode ret = new XmlNode("galtedex:Receipt");
        ret.setTextContent(m_value);
        if (m_Recipient != null)
        {
            xmlSetAttribute(ret, "Recipient", m_Recipient);
        }
        return ret;
    }
}
}

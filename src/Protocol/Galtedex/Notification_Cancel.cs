/*
 * Represents a cancel notification and converts it to and from an XML element. The parameterless
 * constructor presets the function group and function. The copy constructor copies every field.
 * The XmlNode constructor fills only the fields whose attribute or child element is present and
 * leaves the rest null. toXmlNode writes back only non-null fields, so anything absent on input
 * stays absent on output.
 */
using System.Xml;
namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class Notification_Cancel : Message
    {
        private string m_FunctionGroup;
        private string m_Function;
        /// <summary>
        /// Null means the flag was never set or was missing from the parsed XML; a null flag
        /// produces no child element.
        /// </summary>
        private bool? m_RetainCardFlag = null;
        private bool? m_SilentFlag = null;

    public Notification_Cancel() { FunctionGroup = "NonFinTransaction"; Function = "Cancel"; }

    public Notification_Cancel(Notification_Cancel value)
        :base(value)
    {
        m_FunctionGroup = value.m_FunctionGroup;
        m_Function = value.m_Function;
        m_RetainCardFlag = value.m_RetainCardFlag;
        m_SilentFlag = value.m_SilentFlag;
    }

    /// <summary>
    /// Unlike the parameterless constructor, this one applies no defaults, so a node without
    /// FunctionGroup or Function attributes leaves both null.
    /// </summary>
    public Notification_Cancel(XmlNode node)
    {
        if (xmlHasAttribute(node, "FunctionGroup"))
        {
            m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
        }
        if (xmlHasAttribute(node, "Function"))
        {
            m_Function = xmlGetAttribute(node, "Function");
        }
        if (xmlHasChild(node, "galtedex:RetainCardFlag"))
        {
            // Only the exact text "1" gives true; "0", "true", an empty element or any other text
            // gives false. toXmlNode writes "1" or "0", so a value written by this class reads
            // back unchanged.
            m_RetainCardFlag = xmlGetChild(node, "galtedex:RetainCardFlag").getTextContent() == "1";
        }
        if (xmlHasChild(node, "galtedex:SilentFlag"))
        {
            m_SilentFlag = xmlGetChild(node, "galtedex:SilentFlag").getTextContent() == "1";
        }
    }

    public string FunctionGroup
    {
        get
        {
            return m_FunctionGroup;
        }
        set
        {
            m_FunctionGroup = value;
        }
    }
    public string Function
    {
        get
        {
            return m_Function;
        }
        set
        {
            m_Function = value;
        }
    }
    public bool? RetainCardFlag
    {
        get
        {
            return m_RetainCardFlag;
        }
        set
        {
            m_RetainCardFlag = value;
        }
    }
    public bool? SilentFlag
    {
        get
        {
            return m_SilentFlag;
        }
        set
        {
            m_SilentFlag = value;
        }
    }

    public override string getFunctionGroup()
    {
        return m_FunctionGroup;
    }

    public override string getFunction()
    {
        return m_Function;
    }

    public override XmlNode toXmlNode()
    {
        // The namespace declaration is added on every call, so the element carries its own prefix
        // binding wherever it is placed.
        XmlNode ret = new XmlNode("galtedex:Notification");
        xmlSetAttribute(ret, "xmlns:galtedex", "http://www.payment-protocol.example/");
        if (m_FunctionGroup != null)
        {
            xmlSetAttribute(ret, "FunctionGroup", m_FunctionGroup);
        }
        if (m_Function != null)
        {
            xmlSetAttribute(ret, "Function", m_Function);
        }
        if (m_RetainCardFlag != null)
        {
            xmlAddChild(ret, "galtedex:RetainCardFlag", m_RetainCardFlag.Value ? "1" : "0");
        }
        if (m_SilentFlag != null)
        {
            xmlAddChild(ret, "galtedex:SilentFlag", m_SilentFlag.Value ? "1" : "0");
        }
        return ret;
    }
}
}

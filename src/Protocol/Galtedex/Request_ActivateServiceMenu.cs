/*
 * Models a request that carries a function group, a function name and an optional sequence number,
 * and converts it to and from an XML element. The parameterless constructor presets the group and
 * function. The XmlNode constructor reads only the attributes that exist. toXmlNode emits only
 * non-null values, so a parsed message round-trips, except that an empty SequenceNumber comes back
 * as 0.
 */
using System;
using System.Xml;
namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class Request_ActivateServiceMenu : Message
    {
        private string m_FunctionGroup;
        private string m_Function;
        /// <summary>
        /// Null means no sequence number, and the attribute is then left out of the XML.
        /// </summary>
        private long? m_SequenceNumber = null;

    public Request_ActivateServiceMenu() { FunctionGroup = "Admin"; Function = "ActivateServiceMenu"; }

    public Request_ActivateServiceMenu(Request_ActivateServiceMenu value)
        :base(value)
    {
        m_FunctionGroup = value.m_FunctionGroup;
        m_Function = value.m_Function;
        m_SequenceNumber = value.m_SequenceNumber;
    }

    public Request_ActivateServiceMenu(XmlNode node)
    {
        if (xmlHasAttribute(node, "FunctionGroup"))
        {
            m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
        }
        if (xmlHasAttribute(node, "Function"))
        {
            m_Function = xmlGetAttribute(node, "Function");
        }
        if (xmlHasAttribute(node, "SequenceNumber"))
        {
            // A present but empty attribute becomes 0, not null. For example, SequenceNumber="17"
            // gives 17, "" gives 0, and a missing attribute leaves null. Non-numeric text makes
            // Convert.ToInt64 throw a FormatException.
            m_SequenceNumber = xmlGetAttribute(node, "SequenceNumber").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0;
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
    public long? SequenceNumber
    {
        get
        {
            return m_SequenceNumber;
        }
        set
        {
            m_SequenceNumber = value;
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

    /// <summary>
    /// Exposes the sequence number through the Message base type, so code that holds only a Message
    /// can read it.
    /// </summary>
    public override long? getSequenceNumber()
    {
        return m_SequenceNumber;
    }

    public override XmlNode toXmlNode()
    {
        // The root element is Request, and the namespace declaration is always added ahead of the
        // optional attributes.
        XmlNode ret = new XmlNode("galtedex:Request");
        xmlSetAttribute(ret, "xmlns:galtedex", "http://www.payment-protocol.example/");
        if (m_FunctionGroup != null)
        {
            xmlSetAttribute(ret, "FunctionGroup", m_FunctionGroup);
        }
        if (m_Function != null)
        {
            xmlSetAttribute(ret, "Function", m_Function);
        }
        if (m_SequenceNumber != null)
        {
            xmlSetAttribute(ret, "SequenceNumber", m_SequenceNumber.Value.ToString());
        }
        return ret;
    }
}
}

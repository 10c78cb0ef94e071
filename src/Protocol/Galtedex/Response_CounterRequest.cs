/*
 * Builds or parses a galtedex:Response message for the counter request. It carries routing
 * attributes, a result code, a timestamp and optional PrintData and Counters children. The default
 * constructor presets the Admin/CounterRequest pair. The XML constructor reads only what the node
 * contains. The copy constructor deep-copies both children. toXmlNode skips every null field, so a
 * parse followed by a write keeps absent parts absent.
 */
using System;
using System.Xml;
namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class Response_CounterRequest : Message
    {
        private string m_FunctionGroup;
        private string m_Function;
        private long? m_SequenceNumber = null;
        private long? m_ResultCode = null;
        private DateTime? m_TimeStamp = null;
        /// <summary>
        /// Both child objects are optional: null means the element was missing on read, and it is
        /// omitted on write.
        /// </summary>
        private PrintData m_PrintData;
        private Counters m_Counters;

    /// <summary>
    /// Parsed responses don't get this preset; they keep the node's values, or null when the
    /// attributes are missing.
    /// </summary>
    public Response_CounterRequest() { FunctionGroup = "Admin"; Function = "CounterRequest"; }

    /// <summary>
    /// Scalars and the nullable timestamp are copied by value, and PrintData and Counters are
    /// deep-copied when present.
    /// </summary>
    public Response_CounterRequest(Response_CounterRequest value)
        :base(value)
    {
        m_FunctionGroup = value.m_FunctionGroup;
        m_Function = value.m_Function;
        m_SequenceNumber = value.m_SequenceNumber;
        m_ResultCode = value.m_ResultCode;
        m_TimeStamp = value.m_TimeStamp;
        m_PrintData = value.m_PrintData != null ? new PrintData(value.m_PrintData) : null;
        m_Counters = value.m_Counters != null ? new Counters(value.m_Counters) : null;
    }

    public Response_CounterRequest(XmlNode node)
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
            // An empty SequenceNumber gives 0 and an absent one leaves null; non-numeric text
            // throws FormatException.
            m_SequenceNumber = xmlGetAttribute(node, "SequenceNumber").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0;
        }
        if (xmlHasAttribute(node, "ResultCode"))
        {
            // ResultCode follows the same rule, so an empty attribute reads as 0 and cannot be
            // told apart from an explicit 0.
            m_ResultCode = xmlGetAttribute(node, "ResultCode").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "ResultCode")) : 0;
        }
        if (xmlHasAttribute(node, "TimeStamp"))
        {
            // Read with the same pattern that toXmlNode writes with, so a timestamp survives a
            // round trip in this format.
            m_TimeStamp = GetDTfromString("yyyyMMdd'T'HHmmssZ", xmlGetAttribute(node, "TimeStamp"));
        }
        if (xmlHasChild(node, "galtedex:PrintData"))
        {
            m_PrintData = new PrintData(xmlGetChild(node, "galtedex:PrintData"));
        }
        if (xmlHasChild(node, "galtedex:Counters"))
        {
            m_Counters = new Counters(xmlGetChild(node, "galtedex:Counters"));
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
    public long? ResultCode
    {
        get
        {
            return m_ResultCode;
        }
        set
        {
            m_ResultCode = value;
        }
    }
    public DateTime? TimeStamp
    {
        get
        {
            return m_TimeStamp;
        }
        set
        {
            m_TimeStamp = value;
        }
    }
    public PrintData PrintData
    {
        get
        {
            return m_PrintData;
        }
        set
        {
            m_PrintData = value;
        }
    }
    public Counters Counters
    {
        get
        {
            return m_Counters;
        }
        set
        {
            m_Counters = value;
        }
    }

    /// <summary>
    /// These get overrides return the same fields as the properties, so code that holds only a
    /// Message can read the routing values.
    /// </summary>
    public override string getFunctionGroup()
    {
        return m_FunctionGroup;
    }

    public override string getFunction()
    {
        return m_Function;
    }

    public override long? getSequenceNumber()
    {
        return m_SequenceNumber;
    }

    public override XmlNode toXmlNode()
    {
        // The root element is a Response, not a Request; the namespace declaration is always
        // written first.
        XmlNode ret = new XmlNode("galtedex:Response");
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
        if (m_ResultCode != null)
        {
            xmlSetAttribute(ret, "ResultCode", m_ResultCode.Value.ToString());
        }
        if (m_TimeStamp != null)
        {
            xmlSetAttribute(ret, "TimeStamp", SetStringfromDT("yyyyMMdd'T'HHmmssZ", m_TimeStamp.Value));
        }
        // PrintData is written before Counters, each one only when it is non-null.
        if (m_PrintData != null)
        {
            xmlAddChild(ret, "galtedex:PrintData", m_PrintData);
        }
        if (m_Counters != null)
        {
            xmlAddChild(ret, "galtedex:Counters", m_Counters);
        }
        return ret;
    }
}
}

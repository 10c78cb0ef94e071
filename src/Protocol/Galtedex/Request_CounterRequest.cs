/*
 * Represents the Admin/CounterRequest request message, which carries the FunctionGroup, Function
 * and SequenceNumber attributes plus an optional CounterType element. A new instance is preset
 * with the Admin and CounterRequest names. An instance built from XML takes only what the element
 * holds, so absent attributes stay null. toXmlNode writes a galtedex:Request element with the
 * namespace declaration, then each attribute and the CounterType child only when it is set.
 */
using System;
using System.Xml;
using SOLVEFEN.TimApi.Protocol.Constants;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
   public class Request_CounterRequest : Message
   {
    // FunctionGroup: Admin
    // Function: CounterRequest

    // elements
    private String m_FunctionGroup;
    private String m_Function;
    /// <summary>
    /// Null until assigned, so a freshly constructed request serializes with no SequenceNumber
    /// attribute.
    /// </summary>
    private long? m_SequenceNumber = null;
    private String m_CounterType;

    /// <summary>
    /// Goes through the property setters to preset the group and function names that identify this
    /// request.
    /// </summary>
    public Request_CounterRequest()
    {
      FunctionGroup = "Admin";
      Function = "CounterRequest";
    }

    public Request_CounterRequest(Request_CounterRequest value)
    : base(value)
    {

    m_FunctionGroup = value.m_FunctionGroup;
    m_Function = value.m_Function;
    m_SequenceNumber = value.m_SequenceNumber;
    m_CounterType = value.m_CounterType;
    }


    /// <summary>
    /// Unlike the parameterless constructor, this one sets no defaults: a node lacking
    /// FunctionGroup or Function leaves those fields null.
    /// </summary>
    public Request_CounterRequest(XmlNode node)
    {
            // attributes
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
              // A present but empty attribute gives 0, and a non-numeric value throws
              // FormatException.
              m_SequenceNumber = (xmlGetAttribute(node, "SequenceNumber").Length > 0) ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0;
            }

           
            // elements
            if (xmlHasChild(node, "galtedex:CounterType"))
              m_CounterType = xmlGetChild(node, "galtedex:CounterType").getTextContent();
    }

    public String FunctionGroup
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

   
    public String Function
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

    public String CounterType
    {
      get
      {
        return m_CounterType;
      }
      set
      {
        m_CounterType = value;
      }
    }

    /// <summary>
    /// These overrides expose the same fields as the properties, so a change made through a setter
    /// is also seen through the Message accessors.
    /// </summary>
    public override String getFunctionGroup()
    {
      return m_FunctionGroup;
    }

    public override String getFunction()
    {
      return m_Function;
    }

    public override long? getSequenceNumber()
    {
      return m_SequenceNumber;
    }

    public override XmlNode toXmlNode()
    {
      XmlNode node = new SOLVEFEN.TimApi.Protocol.XmlNode("galtedex:Request");

      xmlSetAttribute(node, "xmlns:galtedex", "http://www.terminal-protocol.example/");

      if (m_FunctionGroup != null)
      {
        xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup);
      }

      if (m_Function != null)
      {
        xmlSetAttribute(node, "Function", m_Function);
      }

      if (m_SequenceNumber != null)
      {
        // cast actual value to primitive type
        xmlSetAttribute(node, "SequenceNumber", ((long)m_SequenceNumber).ToString());
      }

      if (m_CounterType != null)
      {
        xmlAddChild(node, "galtedex:CounterType", m_CounterType);
      }

      return node;
    }

   }
}

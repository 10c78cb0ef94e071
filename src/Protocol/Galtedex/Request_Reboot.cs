/*
 * Represents the Admin/Reboot request message, which carries only the FunctionGroup, Function and
 * SequenceNumber attributes and has no child elements. The parameterless constructor presets the
 * Admin and Reboot names, and the XML constructor copies only the attributes that are present.
 * toXmlNode writes a galtedex:Request element with the namespace declaration, plus each attribute
 * that is not null.
 */
using System;
using System.Xml;
using SOLVEFEN.TimApi.Protocol.Constants;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
   public class Request_Reboot : Message
   {
    // FunctionGroup: Admin
    // Function: Reboot

    // elements
    private String m_FunctionGroup;
    private String m_Function;
    private long? m_SequenceNumber = null;

    /// <summary>
    /// Presets the names that identify this request. SequenceNumber stays null until it is set.
    /// </summary>
    public Request_Reboot()
    {
      FunctionGroup = "Admin";
      Function = "Reboot";
    }

    public Request_Reboot(Request_Reboot value)
    : base(value)
    {

    m_FunctionGroup = value.m_FunctionGroup;
    m_Function = value.m_Function;
    m_SequenceNumber = value.m_SequenceNumber;
    }


    /// <summary>
    /// Sets no defaults, so attributes absent from the node remain null and toXmlNode later omits
    /// them.
    /// </summary>
    public Request_Reboot(XmlNode node)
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
              // An empty attribute yields 0, and a non-numeric one makes Convert.ToInt64 throw
              // FormatException.
              m_SequenceNumber = (xmlGetAttribute(node, "SequenceNumber").Length > 0) ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0;
            }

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

    /// <summary>
    /// The element is always named galtedex:Request, so only the FunctionGroup and Function
    /// attributes distinguish it from other requests.
    /// </summary>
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

      return node;
    }

   }
}

/*
 * Carries the reply to an Admin/Reconfig request, including an optional PrintData child, and moves
 * it between object form and the XmlNode tree. The function group, function, sequence number,
 * result code and timestamp travel as attributes, and PrintData is the only nested element.
 * Parsing fills a field only when its attribute or child exists. toXmlNode emits only the fields
 * that are not null, so a reply without print data produces no PrintData element.
 */
using System;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
  public class Response_Reconfig : Message
  {
    private String m_FunctionGroup;
    private String m_Function;
    private Int64? m_SequenceNumber;
    private Int64? m_ResultCode;
    private DateTime? m_TimeStamp;
    private PrintData m_PrintData;

    /// <summary>
    /// Only the two names are preset; sequence number, result code, timestamp and PrintData start
    /// null and stay out of toXmlNode until set.
    /// </summary>
    public Response_Reconfig()
    {
      this.FunctionGroup = "Admin";
      this.Function = "Reconfig";
    }

    /// <summary>
    /// PrintData is cloned through its own copy constructor, so later changes to the copy's print
    /// data leave the source's untouched; a null source PrintData stays null.
    /// </summary>
    public Response_Reconfig(Response_Reconfig value) : base(value)
    {
      this.m_FunctionGroup = value.m_FunctionGroup;
      this.m_Function = value.m_Function;
      this.m_SequenceNumber = value.m_SequenceNumber;
      this.m_ResultCode = value.m_ResultCode;
      this.m_TimeStamp = value.m_TimeStamp;
      this.m_PrintData = value.m_PrintData != null ? new PrintData(value.m_PrintData) : null;
    }

    /// <summary>
    /// The default Admin/Reconfig names are not applied here, so they come only from the node's
    /// attributes.
    /// </summary>
    public Response_Reconfig(XmlNode node)
    {
      if (xmlHasAttribute(node, "FunctionGroup"))
      {
        this.m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
      }
      if (xmlHasAttribute(node, "Function"))
      {
        this.m_Function = xmlGetAttribute(node, "Function");
      }
      if (xmlHasAttribute(node, "SequenceNumber"))
      {
        // An empty attribute becomes 0, not null; text that is not a whole number within Int64
        // range makes Int64.Parse throw out of the constructor.
        this.m_SequenceNumber = xmlGetAttribute(node, "SequenceNumber").Length > 0 ? Int64.Parse(xmlGetAttribute(node, "SequenceNumber")) : 0;
      }
      if (xmlHasAttribute(node, "ResultCode"))
      {
        this.m_ResultCode = xmlGetAttribute(node, "ResultCode").Length > 0 ? Int64.Parse(xmlGetAttribute(node, "ResultCode")) : 0;
      }
      if (xmlHasAttribute(node, "TimeStamp"))
      {
        this.m_TimeStamp = GetDTfromString("yyyyMMdd'T'HHmmssZ", xmlGetAttribute(node, "TimeStamp"));
      }
      // Checking for the child first means a response without print data keeps m_PrintData null.
      if (xmlHasChild(node, "galtedex:PrintData"))
      {
        this.m_PrintData = new PrintData(xmlGetChild(node, "galtedex:PrintData"));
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
        this.m_FunctionGroup = value;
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
        this.m_Function = value;
      }
    }
    public Int64? SequenceNumber
    {
      get
      {
        return m_SequenceNumber;
      }
      set
      {
        this.m_SequenceNumber = value;
      }
    }
    public Int64? ResultCode
    {
      get
      {
        return m_ResultCode;
      }
      set
      {
        this.m_ResultCode = value;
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
        this.m_TimeStamp = value;
      }
    }
    /// <summary>
    /// The setter stores the given object itself, not a copy, so later changes to that object show
    /// up in this response.
    /// </summary>
    public PrintData PrintData
    {
      get
      {
        return m_PrintData;
      }
      set
      {
        this.m_PrintData = value;
      }
    }

    public override String getFunctionGroup()
    {
      return this.m_FunctionGroup;
    }
    public override String getFunction()
    {
      return this.m_Function;
    }
    public override Int64? getSequenceNumber()
    {
      return this.m_SequenceNumber;
    }

    public override XmlNode toXmlNode()
    {
      XmlNode rootNode = new XmlNode("galtedex:Response");
      xmlSetAttribute(rootNode, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");
      if (this.m_FunctionGroup != null)
      {
        xmlSetAttribute(rootNode, "FunctionGroup", this.m_FunctionGroup);
      }
      if (this.m_Function != null)
      {
        xmlSetAttribute(rootNode, "Function", this.m_Function);
      }
      if (this.m_SequenceNumber != null)
      {
        xmlSetAttribute(rootNode, "SequenceNumber", this.m_SequenceNumber.Value.ToString());
      }
      if (this.m_ResultCode != null)
      {
        xmlSetAttribute(rootNode, "ResultCode", this.m_ResultCode.Value.ToString());
      }
      if (this.m_TimeStamp != null)
      {
        xmlSetAttribute(rootNode, "TimeStamp", SetStringfromDT("yyyyMMdd'T'HHmmssZ", this.m_TimeStamp.Value));
      }
      // The PrintData object is handed to xmlAddChild together with the child element name; when
      // it is null, no child is written.
      if (this.m_PrintData != null)
      {
        xmlAddChild(rootNode, "galtedex:PrintData", this.m_PrintData);
      }

      return rootNode;
    }
  }
}

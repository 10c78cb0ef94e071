using System;

using SOLVEFEN.TimApi;
using SOLVEFEN.TimApi.Constants;
using SOLVEFEN.TimApi.Protocol.Galtedex;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
  /// <summary>
  /// Response to a NonFinTransaction/QueryLoyalty request. Besides the common header attributes, it
  /// carries only CardData.
  /// </summary>
  public class Response_QueryLoyalty : Message 
  {
    // m_FunctionGroup 
    private String m_FunctionGroup;

    // m_Function 
    private String m_Function;

    // m_SequenceNumber 
    private long? m_SequenceNumber  = null;

    // m_ResultCode 
    private long? m_ResultCode = null;

    // m_TimeStamp 
    private DateTime? m_TimeStamp   = null;

    // m_CardData 
    private CardData m_CardData;


    #region Constructoen
    /// <summary>
    /// Constructor of Response_QueryLoyalty
    /// </summary>
    public Response_QueryLoyalty()
      : base() {

      // Only this constructor sets the names. A response built from XML keeps whatever the node
      // supplies, or null.
      FunctionGroup = "NonFinTransaction";
      Function = "QueryLoyalty";
    }

    /// <summary>
    /// Copy constructor of Response_QueryLoyalty
    /// </summary>
    /// <param name="value"></param>
    public Response_QueryLoyalty(Response_QueryLoyalty value) : base(value) {
      // value must not be null. CardData is duplicated through its copy constructor, so the two
      // responses never share it. The other fields are strings or nullable values and are assigned
      // directly.
      m_FunctionGroup = value.m_FunctionGroup;
      m_Function = value.m_Function;
      m_SequenceNumber =  value.m_SequenceNumber;
      m_ResultCode =  value.m_ResultCode;
      m_TimeStamp =  value.m_TimeStamp;
      m_CardData = value.m_CardData != null ? new CardData(value.m_CardData) : null;
    }

    /// <summary>
    /// Constructor from XML node
    /// </summary>
    public Response_QueryLoyalty(XmlNode node) : base() {

      // Read FunctionGroup
      if(xmlHasAttribute(node, "FunctionGroup")) {
        m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
      }

      // Read Function
      if(xmlHasAttribute(node, "Function")) {
        m_Function = xmlGetAttribute(node, "Function");
      }

      // Read SequenceNumber
      if(xmlHasAttribute(node, "SequenceNumber")) {
        // An attribute that is present but empty yields 0, not null, and is later written back as
        // "0". Text that is not a number within the long range makes Convert.ToInt64 throw.
        m_SequenceNumber = 
          xmlGetAttribute(node, "SequenceNumber").Length > 0 ? 
            Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0;
      }

      // Read ResultCode
      if(xmlHasAttribute(node, "ResultCode")) {
        m_ResultCode = 
          xmlGetAttribute(node, "ResultCode").Length > 0 ? 
            Convert.ToInt64(xmlGetAttribute(node, "ResultCode")) : 0;
      }

      // Read TimeStamp
      if(xmlHasAttribute(node, "TimeStamp")) {
        // Uses the same pattern as toXmlNode, so the time stamp round-trips in the same form.
        m_TimeStamp = 
          GetDTfromString("yyyyMMdd'T'HHmmssZ", xmlGetAttribute(node, "TimeStamp"));
      }

      // Read CardData
      if(xmlHasChild(node, "galtedex:CardData")) {
        m_CardData = new CardData(
          xmlGetChild(node, "galtedex:CardData")
        );
      }

    }

    #endregion Constructors

    #region Properties
    
    /// <summary>
    /// Property to get/set the FunctionGroup
    /// </summary>
    public String FunctionGroup {
      get {
        return m_FunctionGroup;
      }
      set {
        m_FunctionGroup = value;
      }
    }

    /// <summary>
    /// Property to get/set the Function
    /// </summary>
    public String Function {
      get {
        return m_Function;
      }
      set {
        m_Function = value;
      }
    }

    /// <summary>
    /// Property to get/set the SequenceNumber
    /// </summary>
    public long? SequenceNumber {
      get {
        return m_SequenceNumber;
      }
      set {
        m_SequenceNumber = value;
      }
    }

    /// <summary>
    /// Property to get/set the ResultCode
    /// </summary>
    public long? ResultCode {
      get {
        return m_ResultCode;
      }
      set {
        m_ResultCode = value;
      }
    }

    /// <summary>
    /// Property to get/set the TimeStamp
    /// </summary>
    public DateTime? TimeStamp {
      get {
        return m_TimeStamp;
      }
      set {
        m_TimeStamp = value;
      }
    }

    /// <summary>
    /// Property to get/set the CardData
    /// </summary>
    public CardData CardData {
      get {
        return m_CardData;
      }
      set {
        m_CardData = value;
      }
    }
    #endregion Properties

    // Method for FunctionGroup
    public override String getFunctionGroup() {
      // Returns the stored field, which is null if the source node had no such attribute.
      return m_FunctionGroup;
    }

    // Method for Function
    public override String getFunction() {
      return m_Function;
    }

    // Method for SequenceNumber
    public override long? getSequenceNumber() {
      return m_SequenceNumber;
    }

    // Method for ToXmlNode
    public override XmlNode toXmlNode() {
      // Create the XmlNode
      XmlNode node = new XmlNode("galtedex:Response");

      // Add Namespace declaration
      xmlSetAttribute(node, "xmlns:galtedex", "http://www.terminal-protocol.example/");

      // Add FunctionGroup
      if(m_FunctionGroup != null) {
        xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup);
      }

      // Add Function
      if(m_Function != null) {
        xmlSetAttribute(node, "Function", m_Function);
      }

      // Add SequenceNumber
      if(m_SequenceNumber != null) {
        // The null check comes first, so ToString on the nullable gives the number and never an
        // empty string.
        xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.ToString());
      }

      // Add ResultCode
      if(m_ResultCode != null) {
        xmlSetAttribute(node, "ResultCode", m_ResultCode.ToString());
      }

      // Add TimeStamp
      if(m_TimeStamp != null) {
        xmlSetAttribute(node, "TimeStamp", SetStringfromDT("yyyyMMdd'T'HHmmssZ", m_TimeStamp.Value));
      }

      // Add CardData
      if(m_CardData != null) {
        xmlAddChild(node, "galtedex:CardData", m_CardData);
      }

      // Return the resulting node
      return node;
    }

  }
}

/*
 * Models the response to a cancel-reservation request as a galtedex:Response element. The XmlNode
 * constructor fills the header attributes and the optional Amount, TransactionInformation,
 * Disclaimer and PrintData children. toXmlNode writes back only the fields that are not null.
 * Nested objects are parsed and serialized by their own classes, and the copy constructor clones
 * them, so a copy shares none with its source.
 */
using System;

namespace SOLVEFEN.TimApi.Protocol.Galtedex {
  public class Response_CancelReservation: Message {

    private string m_FunctionGroup;
    private string m_Function;
    /// <summary>
    /// Nullable, so an attribute missing from the parsed node can be told apart from a zero value
    /// and left out on output.
    /// </summary>
    private long? m_SequenceNumber = null;
    private long? m_ResultCode = null;
    private DateTime? m_TimeStamp = null;

    private Amount m_Amount;
    private TransactionInformation m_TransactionInformation;
    private string m_Disclaimer;
    private PrintData m_PrintData;

    // -------------------------------------------------------------------------

    public Response_CancelReservation() {
      FunctionGroup = "NonFinTransaction";
      Function = "CancelReservation";
    }

    public Response_CancelReservation(Response_CancelReservation value): base(value) {
      m_FunctionGroup = value.m_FunctionGroup;
      m_Function = value.m_Function;
      m_SequenceNumber = value.m_SequenceNumber;
      m_ResultCode = value.m_ResultCode;
      m_TimeStamp = value.m_TimeStamp;

      // Each nested object gets its own copy through its copy constructor; null stays null.
      m_Amount = (value.m_Amount != null) ? new Amount(value.m_Amount) : null;
      m_TransactionInformation = (value.m_TransactionInformation != null) ? new TransactionInformation(value.m_TransactionInformation) : null;
      m_Disclaimer = value.m_Disclaimer;
      m_PrintData = (value.m_PrintData != null) ? new PrintData(value.m_PrintData) : null;
    }

    public Response_CancelReservation(XmlNode node) {
      if (xmlHasAttribute(node, "FunctionGroup")) {
        m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
      }
      if (xmlHasAttribute(node, "Function")) {
        m_Function = xmlGetAttribute(node, "Function");
      }
      if (xmlHasAttribute(node, "SequenceNumber")) {
        // An empty attribute gives 0 rather than null; a non-numeric value makes Convert.ToInt64
        // throw, and that exception is not caught here.
        m_SequenceNumber = (xmlGetAttribute(node, "SequenceNumber").Length > 0) ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0;
      }
      if (xmlHasAttribute(node, "ResultCode")) {
        m_ResultCode = (xmlGetAttribute(node, "ResultCode").Length > 0) ? Convert.ToInt64(xmlGetAttribute(node, "ResultCode")) : 0;
      }
      if (xmlHasAttribute(node, "TimeStamp")) {
        // The format matches neither special case in GetDTfromString, so the layout is detected
        // from the string itself. An unparsable stamp is stored as DateTime.MinValue, not null.
        m_TimeStamp = GetDTfromString("yyyyMMdd'T'HHmmssZ", xmlGetAttribute(node, "TimeStamp"));
      }

      // Each child is looked up twice, first to test for it and then to fetch it, because
      // xmlGetChild throws when the child is missing.
      if (xmlHasChild(node, "galtedex:Amount")) {
        m_Amount = new Amount(xmlGetChild(node, "galtedex:Amount"));
      }
      if (xmlHasChild(node, "galtedex:TransactionInformation")) {
        m_TransactionInformation = new TransactionInformation(xmlGetChild(node, "galtedex:TransactionInformation"));
      }
      if (xmlHasChild(node, "galtedex:Disclaimer")) {
        // The disclaimer is kept as plain text rather than as a nested object.
        m_Disclaimer = xmlGetChild(node, "galtedex:Disclaimer").getTextContent();
      }
      if (xmlHasChild(node, "galtedex:PrintData")) {
        m_PrintData = new PrintData(xmlGetChild(node, "galtedex:PrintData"));
      }
    }

    // -------------------------------------------------------------------------

    public string FunctionGroup {
      get { return m_FunctionGroup; }
      set { m_FunctionGroup = value; }
    }

    public string Function {
      get { return m_Function; }
      set { m_Function = value; }
    }

    public long? SequenceNumber {
      get { return m_SequenceNumber; }
      set { m_SequenceNumber = value; }
    }

    public long? ResultCode {
      get { return m_ResultCode; }
      set { m_ResultCode = value; }
    }

    public DateTime? TimeStamp {
      get { return m_TimeStamp; }
      set { m_TimeStamp = value; }
    }

    // -------------------------------------------------------------------------

    public Amount Amount {
      get { return m_Amount; }
      set { m_Amount = value; }
    }

    public TransactionInformation TransactionInformation {
      get { return m_TransactionInformation; }
      set { m_TransactionInformation = value; }
    }

    public string Disclaimer {
      get { return m_Disclaimer; }
      set { m_Disclaimer = value; }
    }

    public PrintData PrintData {
      get { return m_PrintData; }
      set { m_PrintData = value; }
    }

    // -------------------------------------------------------------------------

    public override string getFunctionGroup() {
      return m_FunctionGroup;
    }

    public override string getFunction() {
      return m_Function;
    }

    /// <summary>
    /// These overrides expose the parsed header values through the Message base type.
    /// </summary>
    public override long? getSequenceNumber() {
      return m_SequenceNumber;
    }

    // -------------------------------------------------------------------------

    public override XmlNode toXmlNode() {
      XmlNode node = new XmlNode("galtedex:Response");
      xmlSetAttribute(node, "xmlns:galtedex", "http://www.terminal-protocol.example/");
      if (m_FunctionGroup != null) {
        xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup);
      }
      if (m_Function != null) {
        xmlSetAttribute(node, "Function", m_Function);
      }
      if (m_SequenceNumber != null) {
        xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.Value.ToString());
      }
      if (m_ResultCode != null) {
        xmlSetAttribute(node, "ResultCode", m_ResultCode.Value.ToString());
      }
      if (m_TimeStamp != null) {
        // Written without any offset, so "20240315T143005+0100" parses to 15:30:05 and is written
        // back as "20240315T153005".
        xmlSetAttribute(node, "TimeStamp", SetStringfromDT("yyyyMMdd'T'HHmmssZ", m_TimeStamp.Value));
      }
      
      if (m_Amount != null) {
        xmlAddChild(node, "galtedex:Amount", m_Amount);
      }
      if (m_TransactionInformation != null) {
        xmlAddChild(node, "galtedex:TransactionInformation", m_TransactionInformation);
      }
      if (m_Disclaimer != null) {
        // Uses the text overload of xmlAddChild, which creates a child element whose content is
        // the disclaimer string.
        xmlAddChild(node, "galtedex:Disclaimer", m_Disclaimer);
      }
      if (m_PrintData != null) {
        xmlAddChild(node, "galtedex:PrintData", m_PrintData);
      }
      
      return node;
    }

  } // class Response_CancelReservation

} // namespace SOLVEFEN.TimApi.Protocol.Galtedex

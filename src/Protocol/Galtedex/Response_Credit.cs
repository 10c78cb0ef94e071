/*
 * Represents the FinTransaction/Credit response message. It carries routing attributes, a result
 * code and a timestamp, optional nested containers for transaction details, several amounts, card
 * data, print data and banking information, and two disclaimer texts. The XML constructor fills
 * each field only when the matching attribute or child element is present and leaves the rest
 * null. toXmlNode reverses this, writing a galtedex:Response element that includes only the
 * non-null fields. The copy constructor produces an independent instance by rebuilding each nested
 * container, while the property setters store references exactly as given, without copying.
 */
using System;
using System.Xml;
using SOLVEFEN.TimApi.Protocol.Constants;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
   public class Response_Credit : Message
   {
    // FunctionGroup: FinTransaction
    // Function: Credit

    // elements
    private String m_FunctionGroup;
    private String m_Function;
    private long? m_SequenceNumber = null;
    /// <summary>
    /// Null unless the response carries a ResultCode attribute, and written back only when set.
    /// </summary>
    private long? m_ResultCode = null;
    /// <summary>
    /// Nullable, so an absent TimeStamp attribute can be told apart from one that was parsed.
    /// </summary>
    private DateTime? m_TimeStamp = null;
    private TransactionInformation m_TransactionInformation;
    private Amount m_Amount;
    private AmountDcc m_AmountDcc;
    private AmountSaldo m_AmountSaldo;
    private String m_DccDisclaimer;
    private String m_Disclaimer;
    private CardData m_CardData;
    private PrintData m_PrintData;
    private BankingTransactionInformation m_BankingTransactionInformation;

    /// <summary>
    /// Presets the names that identify this response. All other fields start null, so a fresh
    /// instance serializes with only these two attributes and the namespace declaration.
    /// </summary>
    public Response_Credit()
    {
      FunctionGroup = "FinTransaction";
      Function = "Credit";
    }

    public Response_Credit(Response_Credit value)
    : base(value)
    {

    m_FunctionGroup = value.m_FunctionGroup;
    m_Function = value.m_Function;
    m_SequenceNumber = value.m_SequenceNumber;
    m_ResultCode = value.m_ResultCode;
    m_TimeStamp = value.m_TimeStamp;
    // Nested containers are rebuilt rather than shared, and a null source field stays null.
    // Strings and nullable values are copied as they are.
    m_TransactionInformation = value.m_TransactionInformation != null ? new TransactionInformation(value.m_TransactionInformation) : null;
    m_Amount = value.m_Amount != null ? new Amount(value.m_Amount) : null;
    m_AmountDcc = value.m_AmountDcc != null ? new AmountDcc(value.m_AmountDcc) : null;
    m_AmountSaldo = value.m_AmountSaldo != null ? new AmountSaldo(value.m_AmountSaldo) : null;
    m_DccDisclaimer = value.m_DccDisclaimer;
    m_Disclaimer = value.m_Disclaimer;
    m_CardData = value.m_CardData != null ? new CardData(value.m_CardData) : null;
    m_PrintData = value.m_PrintData != null ? new PrintData(value.m_PrintData) : null;
    m_BankingTransactionInformation = value.m_BankingTransactionInformation != null ? new BankingTransactionInformation(value.m_BankingTransactionInformation) : null;
    }


    /// <summary>
    /// Sets no defaults: FunctionGroup and Function stay null when the node lacks them.
    /// </summary>
    public Response_Credit(XmlNode node)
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
              m_SequenceNumber = (xmlGetAttribute(node, "SequenceNumber").Length > 0) ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0;
            }

           
            if (xmlHasAttribute(node, "ResultCode"))
            {
              // An empty ResultCode yields 0, which cannot then be told apart from a real 0.
              // Non-numeric text throws FormatException.
              m_ResultCode = (xmlGetAttribute(node, "ResultCode").Length > 0) ? Convert.ToInt64(xmlGetAttribute(node, "ResultCode")) : 0;
            }

           
            if (xmlHasAttribute(node, "TimeStamp"))
            {
              // This format string must match the one toXmlNode passes to SetStringfromDT, so that
              // reading and writing agree.
              m_TimeStamp = GetDTfromString("yyyyMMdd'T'HHmmssZ", xmlGetAttribute(node, "TimeStamp"));
            }

           
            // containers
            if (xmlHasChild(node, "galtedex:TransactionInformation"))
              m_TransactionInformation = new TransactionInformation(xmlGetChild(node, "galtedex:TransactionInformation"));
           
            // Each container child is parsed by that type's own XmlNode constructor, so the rules
            // for its content live in that type.
            if (xmlHasChild(node, "galtedex:Amount"))
              m_Amount = new Amount(xmlGetChild(node, "galtedex:Amount"));
           
            if (xmlHasChild(node, "galtedex:AmountDcc"))
              m_AmountDcc = new AmountDcc(xmlGetChild(node, "galtedex:AmountDcc"));
           
            if (xmlHasChild(node, "galtedex:AmountSaldo"))
              m_AmountSaldo = new AmountSaldo(xmlGetChild(node, "galtedex:AmountSaldo"));

            // elements
            if (xmlHasChild(node, "galtedex:DccDisclaimer"))
              m_DccDisclaimer = xmlGetChild(node, "galtedex:DccDisclaimer").getTextContent();

            if (xmlHasChild(node, "galtedex:Disclaimer"))
              m_Disclaimer = xmlGetChild(node, "galtedex:Disclaimer").getTextContent();

            // containers
            if (xmlHasChild(node, "galtedex:CardData"))
              m_CardData = new CardData(xmlGetChild(node, "galtedex:CardData"));
           
            if (xmlHasChild(node, "galtedex:PrintData"))
              m_PrintData = new PrintData(xmlGetChild(node, "galtedex:PrintData"));
           
            if (xmlHasChild(node, "galtedex:BankingTransactionInformation"))
              m_BankingTransactionInformation = new BankingTransactionInformation(xmlGetChild(node, "galtedex:BankingTransactionInformation"));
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

    public TransactionInformation TransactionInformation
    {
      get
      {
        return m_TransactionInformation;
      }
      set
      {
        m_TransactionInformation = value;
      }
    }

    public Amount Amount
    {
      get
      {
        return m_Amount;
      }
      set
      {
        m_Amount = value;
      }
    }

    public AmountDcc AmountDcc
    {
      get
      {
        return m_AmountDcc;
      }
      set
      {
        m_AmountDcc = value;
      }
    }

    public AmountSaldo AmountSaldo
    {
      get
      {
        return m_AmountSaldo;
      }
      set
      {
        m_AmountSaldo = value;
      }
    }

    public String DccDisclaimer
    {
      get
      {
        return m_DccDisclaimer;
      }
      set
      {
        m_DccDisclaimer = value;
      }
    }

    public String Disclaimer
    {
      get
      {
        return m_Disclaimer;
      }
      set
      {
        m_Disclaimer = value;
      }
    }

    public CardData CardData
    {
      get
      {
        return m_CardData;
      }
      set
      {
        m_CardData = value;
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

    public BankingTransactionInformation BankingTransactionInformation
    {
      get
      {
        return m_BankingTransactionInformation;
      }
      set
      {
        m_BankingTransactionInformation = value;
      }
    }

    /// <summary>
    /// These overrides return the same fields as the properties, so the Message accessors reflect
    /// any change made through a setter.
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

    /// <summary>
    /// Children are written in a fixed order: TransactionInformation, Amount, AmountDcc,
    /// AmountSaldo, DccDisclaimer, Disclaimer, CardData, PrintData, BankingTransactionInformation.
    /// This is the same order in which the XML constructor checks them.
    /// </summary>
    public override XmlNode toXmlNode()
    {
      XmlNode node = new SOLVEFEN.TimApi.Protocol.XmlNode("galtedex:Response");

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

      // Written whenever it is non-null, so a ResultCode that was parsed from an empty attribute
      // comes back out as "0".
      if (m_ResultCode != null)
      {
        // cast actual value to primitive type
        xmlSetAttribute(node, "ResultCode", ((long)m_ResultCode).ToString());
      }

      // The cast is reached only after the null check, and SetStringfromDT uses the same pattern
      // that the XML constructor parses with.
      if (m_TimeStamp != null)
      {
        xmlSetAttribute(node, "TimeStamp", SetStringfromDT("yyyyMMdd'T'HHmmssZ", (DateTime)m_TimeStamp));
      }

      if (m_TransactionInformation != null)
      {
        xmlAddChild(node, "galtedex:TransactionInformation", m_TransactionInformation);
      }

      if (m_Amount != null)
      {
        xmlAddChild(node, "galtedex:Amount", m_Amount);
      }

      if (m_AmountDcc != null)
      {
        xmlAddChild(node, "galtedex:AmountDcc", m_AmountDcc);
      }

      if (m_AmountSaldo != null)
      {
        xmlAddChild(node, "galtedex:AmountSaldo", m_AmountSaldo);
      }

      if (m_DccDisclaimer != null)
      {
        xmlAddChild(node, "galtedex:DccDisclaimer", m_DccDisclaimer);
      }

      if (m_Disclaimer != null)
      {
        xmlAddChild(node, "galtedex:Disclaimer", m_Disclaimer);
      }

      if (m_CardData != null)
      {
        xmlAddChild(node, "galtedex:CardData", m_CardData);
      }

      if (m_PrintData != null)
      {
        xmlAddChild(node, "galtedex:PrintData", m_PrintData);
      }

      if (m_BankingTransactionInformation != null)
      {
        xmlAddChild(node, "galtedex:BankingTransactionInformation", m_BankingTransactionInformation);
      }

      return node;
    }

   }
}

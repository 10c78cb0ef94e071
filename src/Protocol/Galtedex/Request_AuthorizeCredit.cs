/*
 * Models a credit authorization request with header attributes and up to five optional nested
 * structures, and converts it to and from XML. Scalars map to attributes of the Request element,
 * and each nested structure maps to a child element that it serializes itself. The copy
 * constructor clones each nested structure through its own copy constructor, so a copy can be
 * changed independently. Parsing and writing both skip anything absent, and toXmlNode emits
 * children in a fixed order: Amount, AmountDue, BankingTransactionInformation, TransactionData,
 * MerchantOptionList.
 */
using System;
using System.Xml;
namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class Request_AuthorizeCredit : Message
    {
        private string m_FunctionGroup;
        private string m_Function;
        private long? m_SequenceNumber = null;
        /// <summary>
        /// The reference-typed fields stay null unless they are set or found in the XML; a null
        /// field produces no child element.
        /// </summary>
        private Amount m_Amount;
        private AmountDue m_AmountDue;
        private BankingTransactionInformation m_BankingTransactionInformation;
        private TransactionData m_TransactionData;
        private MerchantOptionList m_MerchantOptionList;

    public Request_AuthorizeCredit() { FunctionGroup = "FinTransaction"; Function = "AuthorizeCredit"; }

    public Request_AuthorizeCredit(Request_AuthorizeCredit value)
        :base(value)
    {
        m_FunctionGroup = value.m_FunctionGroup;
        m_Function = value.m_Function;
        m_SequenceNumber = value.m_SequenceNumber;
        // Each nested object is cloned rather than shared. A null source field stays null instead
        // of being passed to a copy constructor.
        m_Amount = value.m_Amount != null ? new Amount(value.m_Amount) : null;
        m_AmountDue = value.m_AmountDue != null ? new AmountDue(value.m_AmountDue) : null;
        m_BankingTransactionInformation = value.m_BankingTransactionInformation != null ? new BankingTransactionInformation(value.m_BankingTransactionInformation) : null;
        m_TransactionData = value.m_TransactionData != null ? new TransactionData(value.m_TransactionData) : null;
        m_MerchantOptionList = value.m_MerchantOptionList != null ? new MerchantOptionList(value.m_MerchantOptionList) : null;
    }

    /// <summary>
    /// No defaults are applied here, unlike in the parameterless constructor; missing attributes
    /// and children leave their fields null.
    /// </summary>
    public Request_AuthorizeCredit(XmlNode node)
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
            // Empty text yields 0 rather than null, and SequenceNumber="5" gives 5. Non-numeric
            // text makes Convert.ToInt64 throw.
            m_SequenceNumber = xmlGetAttribute(node, "SequenceNumber").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0;
        }
        if (xmlHasChild(node, "galtedex:Amount"))
        {
            // Each child node is handed to the nested type's XmlNode constructor, which parses
            // that node's own contents.
            m_Amount = new Amount(xmlGetChild(node, "galtedex:Amount"));
        }
        if (xmlHasChild(node, "galtedex:AmountDue"))
        {
            m_AmountDue = new AmountDue(xmlGetChild(node, "galtedex:AmountDue"));
        }
        if (xmlHasChild(node, "galtedex:BankingTransactionInformation"))
        {
            m_BankingTransactionInformation = new BankingTransactionInformation(xmlGetChild(node, "galtedex:BankingTransactionInformation"));
        }
        if (xmlHasChild(node, "galtedex:TransactionData"))
        {
            m_TransactionData = new TransactionData(xmlGetChild(node, "galtedex:TransactionData"));
        }
        if (xmlHasChild(node, "galtedex:MerchantOptionList"))
        {
            m_MerchantOptionList = new MerchantOptionList(xmlGetChild(node, "galtedex:MerchantOptionList"));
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
    /// <summary>
    /// The setter stores the given object itself, so later changes the caller makes to it show up
    /// in this request's XML.
    /// </summary>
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
    public AmountDue AmountDue
    {
        get
        {
            return m_AmountDue;
        }
        set
        {
            m_AmountDue = value;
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
    public TransactionData TransactionData
    {
        get
        {
            return m_TransactionData;
        }
        set
        {
            m_TransactionData = value;
        }
    }
    public MerchantOptionList MerchantOptionList
    {
        get
        {
            return m_MerchantOptionList;
        }
        set
        {
            m_MerchantOptionList = value;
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

    public override long? getSequenceNumber()
    {
        return m_SequenceNumber;
    }

    /// <summary>
    /// Attributes are written first and children after them, in the same order the XmlNode
    /// constructor reads them.
    /// </summary>
    public override XmlNode toXmlNode()
    {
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
        // Each nested object is passed to xmlAddChild with its element name, which leaves the
        // inner content to that object.
        if (m_Amount != null)
        {
            xmlAddChild(ret, "galtedex:Amount", m_Amount);
        }
        if (m_AmountDue != null)
        {
            xmlAddChild(ret, "galtedex:AmountDue", m_AmountDue);
        }
        if (m_BankingTransactionInformation != null)
        {
            xmlAddChild(ret, "galtedex:BankingTransactionInformation", m_BankingTransactionInformation);
        }
        if (m_TransactionData != null)
        {
            xmlAddChild(ret, "galtedex:TransactionData", m_TransactionData);
        }
        if (m_MerchantOptionList != null)
        {
            xmlAddChild(ret, "galtedex:MerchantOptionList", m_MerchantOptionList);
        }
        return ret;
    }
}
}

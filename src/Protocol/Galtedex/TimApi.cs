/*
 * Maps a galtedex-prefixed XML exchange to plain objects and back, with four message classes and
 * one nested container. Each class has three constructors: a default one that, for messages,
 * presets FunctionGroup and Function to the pair naming that exchange; a copy constructor that
 * rebuilds nested containers; and one that reads an XmlNode, filling only the fields whose
 * attribute or child is present. toXmlNode does the reverse and writes only non-null fields, so a
 * value absent on input stays absent on output. The get-methods overridden from Message hand the
 * identifying fields and sequence number to the base class and its callers. Nested types such as
 * Features, Amount and TransactionData are built from their own child elements and passed back as
 * children when writing.
 */
namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    using System;


    /// <summary>
    /// Response to the Status/FeatureRequest exchange, written as a galtedex:Response element.
    /// Besides the common identifying fields it carries a result code, a time stamp, a Features
    /// child and a TerminalId child.
    /// </summary>
    public class Response_FeatureRequest : Message
    {
        private string m_FunctionGroup;
        private string m_Function;
        private Features m_Features;
        private string m_TerminalId;
        /// <summary>
        /// Nullable so that a missing SequenceNumber attribute stays distinct from an explicit
        /// zero; toXmlNode leaves the attribute out while this is null.
        /// </summary>
        private System.Nullable<long> m_SequenceNumber = default(System.Nullable<long>);
        private System.Nullable<long> m_ResultCode = default(System.Nullable<long>);
        /// <summary>
        /// Nullable for the same reason; a null TimeStamp is never formatted or written.
        /// </summary>
        private System.Nullable<DateTime> m_TimeStamp = default(System.Nullable<DateTime>);

        /// <summary>
        /// Presets the pair that names this message. The XmlNode constructor does not do this, so a
        /// parsed node that lacks these attributes leaves both fields null.
        /// </summary>
        public Response_FeatureRequest()
        {
            this.FunctionGroup = "Status";
            this.Function = "FeatureRequest";
        }

        /// <summary>
        /// Runs the base copy first, then copies each field. Features is rebuilt through its own
        /// copy constructor, so the copy gets a separate Features object rather than the source's
        /// reference. Strings are immutable and nullable values are copied by value, so plain
        /// assignment is enough for those.
        /// </summary>
        public Response_FeatureRequest(Response_FeatureRequest value) : base(value)
        {
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
            m_SequenceNumber = value.m_SequenceNumber;
            m_ResultCode = value.m_ResultCode;
            m_TimeStamp = value.m_TimeStamp;
            m_Features = value.m_Features != null ? new Features(value.m_Features) : null;
            m_TerminalId = value.m_TerminalId;
        }

        /// <summary>
        /// Reads only what is present. Any field whose attribute or child is missing keeps its
        /// default of null; this constructor presets no names.
        /// </summary>
        public Response_FeatureRequest(XmlNode node)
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
                // A present but empty attribute yields 0 rather than null, so SequenceNumber=""
                // reads back as 0 and is later written as "0". Non-numeric text makes
                // Convert.ToInt64 throw FormatException, and a value outside the range of long
                // throws OverflowException. The attribute is fetched twice, once for the length
                // test and once for the conversion.
                m_SequenceNumber = xmlGetAttribute(node, "SequenceNumber").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0L;
            }

            if (xmlHasAttribute(node, "ResultCode"))
            {
                // Same empty-to-zero rule as SequenceNumber: ResultCode="" becomes 0 and can no
                // longer be told apart from an explicit "0".
                m_ResultCode = xmlGetAttribute(node, "ResultCode").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "ResultCode")) : 0L;
            }

            if (xmlHasAttribute(node, "TimeStamp"))
            {
                // This pattern string must stay identical to the one toXmlNode passes to
                // SetStringfromDT; otherwise a time stamp written by this class would not parse
                // back.
                m_TimeStamp = GetDTfromString("yyyyMMdd'T'HHmmssZ", xmlGetAttribute(node, "TimeStamp"));
            }

            // Children are looked up by their prefixed name, so their position among siblings does
            // not matter when reading.
            if (xmlHasChild(node, "galtedex:Features"))
            {
                m_Features = new Features(xmlGetChild(node, "galtedex:Features"));
            }

            if (xmlHasChild(node, "galtedex:TerminalId"))
            {
                // TerminalId is carried as the text of a child element rather than as an
                // attribute, and it is kept as text with no conversion.
                m_TerminalId = xmlGetChild(node, "galtedex:TerminalId").getTextContent();
            }
        }

        /// <summary>
        /// The public setter can overwrite the preset name. Whatever is stored here is what
        /// getFunctionGroup reports and what toXmlNode writes.
        /// </summary>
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

        public Nullable<long> SequenceNumber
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

        public Nullable<long> ResultCode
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

        public Nullable<DateTime> TimeStamp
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

        public Features Features
        {
            get
            {
                return m_Features;
            }
            set
            {
                m_Features = value;
            }
        }

        public string TerminalId
        {
            get
            {
                return m_TerminalId;
            }
            set
            {
                m_TerminalId = value;
            }
        }

        /// <summary>
        /// These overrides return the backing fields directly, so they reflect any later change
        /// made through the FunctionGroup, Function and SequenceNumber properties.
        /// </summary>
        public override string getFunctionGroup()
        {
            return this.m_FunctionGroup;
        }

        public override string getFunction()
        {
            return this.m_Function;
        }
        public override Nullable<long> getSequenceNumber()
        {
            return this.m_SequenceNumber;
        }

        /// <summary>
        /// Builds a galtedex:Response element that declares the galtedex prefix on itself, then
        /// adds an attribute or child only for each non-null field. For example, a
        /// default-constructed instance gives an element with just the namespace declaration,
        /// FunctionGroup="Status" and Function="FeatureRequest".
        /// </summary>
        public override XmlNode toXmlNode()
        {
            var node = new XmlNode("galtedex:Response");
            xmlSetAttribute(node, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");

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
                // Written as decimal text, which the XmlNode constructor turns back into the same
                // value through Convert.ToInt64.
                xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.Value.ToString());
            }

            if (m_ResultCode != null)
            {
                xmlSetAttribute(node, "ResultCode", m_ResultCode.Value.ToString());
            }

            if (m_TimeStamp != null)
            {
                // Uses the same pattern as the reading side so that the value parses back.
                xmlSetAttribute(node, "TimeStamp", SetStringfromDT("yyyyMMdd'T'HHmmssZ", m_TimeStamp.Value));
            }

            if (m_Features != null)
            {
                // The Features object is passed to xmlAddChild as the galtedex:Features child. The
                // XmlNode constructor reads that child back through the Features constructor.
                xmlAddChild(node, "galtedex:Features", m_Features);
            }

            if (m_TerminalId != null)
            {
                // Written as child element text, matching how the XmlNode constructor reads it
                // with getTextContent.
                xmlAddChild(node, "galtedex:TerminalId", m_TerminalId);
            }

            return node;
        }
    }
}

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    using System;


    /// <summary>
    /// Response to the Admin/ChangeSettings exchange. It holds only the identifying fields,
    /// sequence number, result code and time stamp, and it has no child elements.
    /// </summary>
    public class Response_ChangeSettings : Message
    {
        private string m_FunctionGroup;
        private string m_Function;
        private System.Nullable<long> m_SequenceNumber = default(System.Nullable<long>);
        private System.Nullable<long> m_ResultCode = default(System.Nullable<long>);
        private System.Nullable<DateTime> m_TimeStamp = default(System.Nullable<DateTime>);

        /// <summary>
        /// Presets the pair naming this exchange. The XmlNode constructor leaves both null if the
        /// node lacks them.
        /// </summary>
        public Response_ChangeSettings()
        {
            this.FunctionGroup = "Admin";
            this.Function = "ChangeSettings";
        }

        /// <summary>
        /// Every field is a string or a nullable value, so plain assignment after the base copy
        /// gives an independent copy.
        /// </summary>
        public Response_ChangeSettings(Response_ChangeSettings value) : base(value)
        {
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
            m_SequenceNumber = value.m_SequenceNumber;
            m_ResultCode = value.m_ResultCode;
            m_TimeStamp = value.m_TimeStamp;
        }

        /// <summary>
        /// Reads attributes only, so any child elements of the node are ignored by this class.
        /// </summary>
        public Response_ChangeSettings(XmlNode node)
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
                // Empty text gives 0, and non-numeric or out-of-range text throws from
                // Convert.ToInt64, as in the other messages.
                m_SequenceNumber = xmlGetAttribute(node, "SequenceNumber").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0L;
            }

            if (xmlHasAttribute(node, "ResultCode"))
            {
                // An empty ResultCode likewise becomes 0 rather than staying null.
                m_ResultCode = xmlGetAttribute(node, "ResultCode").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "ResultCode")) : 0L;
            }

            if (xmlHasAttribute(node, "TimeStamp"))
            {
                // The pattern must match the one used in toXmlNode for the time stamp to
                // round-trip.
                m_TimeStamp = GetDTfromString("yyyyMMdd'T'HHmmssZ", xmlGetAttribute(node, "TimeStamp"));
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

        public Nullable<long> SequenceNumber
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

        public Nullable<long> ResultCode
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

        public Nullable<DateTime> TimeStamp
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

        public override string getFunctionGroup()
        {
            return this.m_FunctionGroup;
        }

        public override string getFunction()
        {
            return this.m_Function;
        }
        public override Nullable<long> getSequenceNumber()
        {
            return this.m_SequenceNumber;
        }

        /// <summary>
        /// Produces a galtedex:Response element with attributes only. For example, with the preset
        /// pair and ResultCode set to 0, the element carries the namespace declaration,
        /// FunctionGroup="Admin", Function="ChangeSettings" and ResultCode="0", while
        /// SequenceNumber and TimeStamp are left out because they are null.
        /// </summary>
        public override XmlNode toXmlNode()
        {
            var node = new XmlNode("galtedex:Response");
            xmlSetAttribute(node, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");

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
                xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.Value.ToString());
            }

            if (m_ResultCode != null)
            {
                xmlSetAttribute(node, "ResultCode", m_ResultCode.Value.ToString());
            }

            if (m_TimeStamp != null)
            {
                xmlSetAttribute(node, "TimeStamp", SetStringfromDT("yyyyMMdd'T'HHmmssZ", m_TimeStamp.Value));
            }

            return node;
        }
    }
}

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    using System;


    /// <summary>
    /// Request for FinTransaction/PurchaseReservation, written as a galtedex:Request element with
    /// TransactionData and Amount children.
    /// </summary>
    public class Request_PurchaseReservation : Message
    {
        private string m_FunctionGroup;
        private string m_Function;
        private TransactionData m_TransactionData;
        private Amount m_Amount;
        private System.Nullable<long> m_SequenceNumber = default(System.Nullable<long>);

        public Request_PurchaseReservation()
        {
            this.FunctionGroup = "FinTransaction";
            this.Function = "PurchaseReservation";
        }

        /// <summary>
        /// TransactionData and Amount are each rebuilt through their own copy constructor when
        /// non-null, and a null source field stays null in the copy.
        /// </summary>
        public Request_PurchaseReservation(Request_PurchaseReservation value) : base(value)
        {
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
            m_SequenceNumber = value.m_SequenceNumber;
            m_TransactionData = value.m_TransactionData != null ? new TransactionData(value.m_TransactionData) : null;
            m_Amount = value.m_Amount != null ? new Amount(value.m_Amount) : null;
        }

        /// <summary>
        /// Reads the identifying attributes and the two optional children. Missing parts stay null,
        /// including the name pair, which only the default constructor presets.
        /// </summary>
        public Request_PurchaseReservation(XmlNode node)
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
                // An empty attribute gives 0; malformed text throws from Convert.ToInt64.
                m_SequenceNumber = xmlGetAttribute(node, "SequenceNumber").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0L;
            }

            if (xmlHasChild(node, "galtedex:TransactionData"))
            {
                // Each child is found by its prefixed name, so the order in which children appear
                // in the input does not matter.
                m_TransactionData = new TransactionData(xmlGetChild(node, "galtedex:TransactionData"));
            }

            if (xmlHasChild(node, "galtedex:Amount"))
            {
                m_Amount = new Amount(xmlGetChild(node, "galtedex:Amount"));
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

        public Nullable<long> SequenceNumber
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

        public override string getFunctionGroup()
        {
            return this.m_FunctionGroup;
        }

        public override string getFunction()
        {
            return this.m_Function;
        }
        public override Nullable<long> getSequenceNumber()
        {
            return this.m_SequenceNumber;
        }

        /// <summary>
        /// The root is galtedex:Request, not Response, and it declares the prefix on itself.
        /// TransactionData is added before Amount, but the XmlNode constructor looks children up by
        /// name and does not depend on that order.
        /// </summary>
        public override XmlNode toXmlNode()
        {
            var node = new XmlNode("galtedex:Request");
            xmlSetAttribute(node, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");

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
                xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.Value.ToString());
            }

            if (m_TransactionData != null)
            {
                xmlAddChild(node, "galtedex:TransactionData", m_TransactionData);
            }

            if (m_Amount != null)
            {
                xmlAddChild(node, "galtedex:Amount", m_Amount);
            }

            return node;
        }
    }
}

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    using System;


    /// <summary>
    /// Request for FinTransaction/Credit, written as a galtedex:Request element. It carries UsrId,
    /// Amount, TransactionData, MerchantOptionList and BankingTransactionInformation as children.
    /// </summary>
    public class Request_Credit : Message
    {
        private string m_FunctionGroup;
        private string m_Function;
        private Amount m_Amount;
        private TransactionData m_TransactionData;
        private MerchantOptionList m_MerchantOptionList;
        private BankingTransactionInformation m_BankingTransactionInformation;
        private System.Nullable<long> m_SequenceNumber = default(System.Nullable<long>);
        /// <summary>
        /// Unlike SequenceNumber, this value travels as the text of a galtedex:UsrId child element
        /// rather than as an attribute.
        /// </summary>
        private System.Nullable<long> m_UsrId = default(System.Nullable<long>);

        public Request_Credit()
        {
            this.FunctionGroup = "FinTransaction";
            this.Function = "Credit";
        }

        /// <summary>
        /// Each of the four nested containers is rebuilt through its own copy constructor when
        /// non-null, and null stays null. The nullable numbers are copied by value.
        /// </summary>
        public Request_Credit(Request_Credit value) : base(value)
        {
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
            m_SequenceNumber = value.m_SequenceNumber;
            m_UsrId = value.m_UsrId;
            m_Amount = value.m_Amount != null ? new Amount(value.m_Amount) : null;
            m_TransactionData = value.m_TransactionData != null ? new TransactionData(value.m_TransactionData) : null;
            m_MerchantOptionList = value.m_MerchantOptionList != null ? new MerchantOptionList(value.m_MerchantOptionList) : null;
            m_BankingTransactionInformation = value.m_BankingTransactionInformation != null ? new BankingTransactionInformation(value.m_BankingTransactionInformation) : null;
        }

        /// <summary>
        /// Fills only the fields whose attribute or child is present, and leaves the name pair null
        /// when the node lacks it.
        /// </summary>
        public Request_Credit(XmlNode node)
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
                m_SequenceNumber = xmlGetAttribute(node, "SequenceNumber").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0L;
            }

            if (xmlHasChild(node, "galtedex:UsrId"))
            {
                // Reads the child's text twice, once for the length test and once for the
                // conversion. Empty text gives 0, and non-numeric or out-of-range text throws from
                // Convert.ToInt64, the same rule that applies to the numeric attributes.
                m_UsrId = xmlGetChild(node, "galtedex:UsrId").getTextContent().Length > 0 ? Convert.ToInt64(xmlGetChild(node, "galtedex:UsrId").getTextContent()) : 0L;
            }

            if (xmlHasChild(node, "galtedex:Amount"))
            {
                m_Amount = new Amount(xmlGetChild(node, "galtedex:Amount"));
            }

            if (xmlHasChild(node, "galtedex:TransactionData"))
            {
                m_TransactionData = new TransactionData(xmlGetChild(node, "galtedex:TransactionData"));
            }

            // Both optional lists are parsed by their own types from the matching child element.
            if (xmlHasChild(node, "galtedex:MerchantOptionList"))
            {
                m_MerchantOptionList = new MerchantOptionList(xmlGetChild(node, "galtedex:MerchantOptionList"));
            }

            if (xmlHasChild(node, "galtedex:BankingTransactionInformation"))
            {
                m_BankingTransactionInformation = new BankingTransactionInformation(xmlGetChild(node, "galtedex:BankingTransactionInformation"));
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

        public Nullable<long> SequenceNumber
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

        public Nullable<long> UsrId
        {
            get
            {
                return m_UsrId;
            }
            set
            {
                m_UsrId = value;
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

        public override string getFunctionGroup()
        {
            return this.m_FunctionGroup;
        }

        public override string getFunction()
        {
            return this.m_Function;
        }
        public override Nullable<long> getSequenceNumber()
        {
            return this.m_SequenceNumber;
        }

        /// <summary>
        /// Writes the same fields that the XmlNode constructor reads, each guarded by a null check.
        /// A parsed instance therefore re-serialises to the same content, except that empty numeric
        /// text comes back as "0".
        /// </summary>
        public override XmlNode toXmlNode()
        {
            var node = new XmlNode("galtedex:Request");
            xmlSetAttribute(node, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");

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
                xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.Value.ToString());
            }

            if (m_UsrId != null)
            {
                // UsrId is written as child text so that it matches the text-based reading in the
                // XmlNode constructor.
                xmlAddChild(node, "galtedex:UsrId", m_UsrId.Value.ToString());
            }

            if (m_Amount != null)
            {
                xmlAddChild(node, "galtedex:Amount", m_Amount);
            }

            if (m_TransactionData != null)
            {
                xmlAddChild(node, "galtedex:TransactionData", m_TransactionData);
            }

            if (m_MerchantOptionList != null)
            {
                xmlAddChild(node, "galtedex:MerchantOptionList", m_MerchantOptionList);
            }

            if (m_BankingTransactionInformation != null)
            {
                xmlAddChild(node, "galtedex:BankingTransactionInformation", m_BankingTransactionInformation);
            }

            return node;
        }
    }
}

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    using System;


    /// <summary>
    /// Container holding eight string values, all written as attributes of a single
    /// galtedex:EcrInfo element, with no child elements.
    /// </summary>
    public class EcrInfo : Container
    {
        private string m_EcrInfoType;
        private string m_EcrInfoName;
        private string m_EcrInfoManufacturerName;
        private string m_EcrInfoVers;
        private string m_EcrInfoSerialNumber;
        private string m_EcrInfoArchitecture;
        private string m_RemoteIp;
        private string m_IntegratorSolution;

        /// <summary>
        /// Leaves every field null, so toXmlNode on a fresh instance gives an element with no
        /// attributes.
        /// </summary>
        public EcrInfo()
        {
        }

        /// <summary>
        /// All fields are strings, which are immutable, so copying the references gives an
        /// independent copy.
        /// </summary>
        public EcrInfo(EcrInfo value) : base(value)
        {
            m_EcrInfoType = value.m_EcrInfoType;
            m_EcrInfoName = value.m_EcrInfoName;
            m_EcrInfoManufacturerName = value.m_EcrInfoManufacturerName;
            m_EcrInfoVers = value.m_EcrInfoVers;
            m_EcrInfoSerialNumber = value.m_EcrInfoSerialNumber;
            m_EcrInfoArchitecture = value.m_EcrInfoArchitecture;
            m_RemoteIp = value.m_RemoteIp;
            m_IntegratorSolution = value.m_IntegratorSolution;
        }

        /// <summary>
        /// Every value is kept as raw attribute text with no conversion, so there is no numeric
        /// parsing here that could fail. An attribute that is present but empty stays an empty
        /// string rather than becoming null.
        /// </summary>
        public EcrInfo(XmlNode node)
        {
            if (xmlHasAttribute(node, "EcrInfoType"))
            {
                m_EcrInfoType = xmlGetAttribute(node, "EcrInfoType");
            }

            if (xmlHasAttribute(node, "EcrInfoName"))
            {
                m_EcrInfoName = xmlGetAttribute(node, "EcrInfoName");
            }

            if (xmlHasAttribute(node, "EcrInfoManufacturerName"))
            {
                m_EcrInfoManufacturerName = xmlGetAttribute(node, "EcrInfoManufacturerName");
            }

            if (xmlHasAttribute(node, "EcrInfoVers"))
            {
                m_EcrInfoVers = xmlGetAttribute(node, "EcrInfoVers");
            }

            if (xmlHasAttribute(node, "EcrInfoSerialNumber"))
            {
                m_EcrInfoSerialNumber = xmlGetAttribute(node, "EcrInfoSerialNumber");
            }

            if (xmlHasAttribute(node, "EcrInfoArchitecture"))
            {
                m_EcrInfoArchitecture = xmlGetAttribute(node, "EcrInfoArchitecture");
            }

            if (xmlHasAttribute(node, "RemoteIp"))
            {
                m_RemoteIp = xmlGetAttribute(node, "RemoteIp");
            }

            if (xmlHasAttribute(node, "IntegratorSolution"))
            {
                m_IntegratorSolution = xmlGetAttribute(node, "IntegratorSolution");
            }
        }

        public string EcrInfoType
        {
            get
            {
                return m_EcrInfoType;
            }
            set
            {
                m_EcrInfoType = value;
            }
        }

        public string EcrInfoName
        {
            get
            {
                return m_EcrInfoName;
            }
            set
            {
                m_EcrInfoName = value;
            }
        }

        public string EcrInfoManufacturerName
        {
            get
            {
                return m_EcrInfoManufacturerName;
            }
            set
            {
                m_EcrInfoManufacturerName = value;
            }
        }

        public string EcrInfoVers
        {
            get
            {
                return m_EcrInfoVers;
            }
            set
            {
                m_EcrInfoVers = value;
            }
        }

        public string EcrInfoSerialNumber
        {
            get
            {
                return m_EcrInfoSerialNumber;
            }
            set
            {
                m_EcrInfoSerialNumber = value;
            }
        }

        public string EcrInfoArchitecture
        {
            get
            {
                return m_EcrInfoArchitecture;
            }
            set
            {
                m_EcrInfoArchitecture = value;
            }
        }

        public string RemoteIp
        {
            get
            {
                return m_RemoteIp;
            }
            set
            {
                m_RemoteIp = value;
            }
        }

        public string IntegratorSolution
        {
            get
            {
                return m_IntegratorSolution;
            }
            set
            {
                m_IntegratorSolution = value;
            }
        }

        /// <summary>
        /// Unlike the message classes, this writes no xmlns:galtedex declaration and no
        /// FunctionGroup or Function on its element. An attribute is added for each non-null field,
        /// so an empty string is still written as an empty attribute while null is left out.
        /// </summary>
        public override XmlNode toXmlNode()
        {
            var node = new XmlNode("galtedex:EcrInfo");

            if (m_EcrInfoType != null)
            {
                xmlSetAttribute(node, "EcrInfoType", m_EcrInfoType);
            }

            if (m_EcrInfoName != null)
            {
                xmlSetAttribute(node, "EcrInfoName", m_EcrInfoName);
            }

            if (m_EcrInfoManufacturerName != null)
            {
                xmlSetAttribute(node, "EcrInfoManufacturerName", m_EcrInfoManufacturerName);
            }

            if (m_EcrInfoVers != null)
            {
                xmlSetAttribute(node, "EcrInfoVers", m_EcrInfoVers);
            }

            if (m_EcrInfoSerialNumber != null)
            {
                xmlSetAttribute(node, "EcrInfoSerialNumber", m_EcrInfoSerialNumber);
            }

            if (m_EcrInfoArchitecture != null)
            {
                xmlSetAttribute(node, "EcrInfoArchitecture", m_EcrInfoArchitecture);
            }

            if (m_RemoteIp != null)
            {
                xmlSetAttribute(node, "RemoteIp", m_RemoteIp);
            }

            if (m_IntegratorSolution != null)
            {
                xmlSetAttribute(node, "IntegratorSolution", m_IntegratorSolution);
            }

            return node;
        }
    }
}

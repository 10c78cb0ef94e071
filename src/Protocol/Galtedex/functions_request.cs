/*
 * Models three Galtedex request messages (a combined financial transaction, a settings change and
 * a balance request) as Message subclasses. Each can be built in code, copied, or read from XML,
 * and each can be written back to XML. Each class keeps its function group, function name and
 * optional sequence number alongside its own payload, exposes them through properties and through
 * the get overrides, and emits them as attributes of a galtedex:Request element. The parameterless
 * constructor presets the function group and name, while the XML constructor takes them only from
 * the node's attributes. Any field left null is skipped when writing, so parsing a node and then
 * calling toXmlNode repeats only what was present.
 */
using System;
using System.Xml;
using SOLVEFEN.TimApi.Protocol;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    /// <summary>
    /// Request for the FinTransaction/Combined function. Its payload is up to six optional child
    /// elements, each written only when set.
    /// </summary>
    public class Request_Combined: Message {
        private string m_FunctionGroup;
        private string m_Function;
        /// <summary>
        /// Null means no SequenceNumber attribute is written. The XML constructor sets this field
        /// only when the attribute exists.
        /// </summary>
        private Int64? m_SequenceNumber = null;
        private Amount m_Amount;
        private AmountOther m_AmountOther;
        private AmountDue m_AmountDue;
        private BankingTransactionInformation m_BankingTransactionInformation;
        private TransactionData m_TransactionData;
        private MerchantOptionList m_MerchantOptionList;

        /// <summary>
        /// Presets the group and name that identify this request. The sequence number and payload
        /// stay null until assigned.
        /// </summary>
        public Request_Combined() {
            FunctionGroup = "FinTransaction";
            Function      = "Combined";
        }

        /// <summary>
        /// Copies through base(value) and then field by field, building new payload objects through
        /// their copy constructors. Only BankingTransactionInformation is checked for null first,
        /// and a null there stays null.
        /// </summary>
        public Request_Combined(Request_Combined value) : base(value) {
            m_FunctionGroup          = value.m_FunctionGroup;
            m_Function               = value.m_Function;
            m_SequenceNumber         = value.m_SequenceNumber;
            m_Amount                 = new Amount(value.m_Amount);
            m_AmountOther            = new AmountOther(value.m_AmountOther);
            m_AmountDue              = new AmountDue(value.m_AmountDue);
            m_BankingTransactionInformation = value.m_BankingTransactionInformation != null ? new BankingTransactionInformation(value.m_BankingTransactionInformation) : null;
            m_TransactionData        = new TransactionData(value.m_TransactionData);
            m_MerchantOptionList     = new MerchantOptionList(value.m_MerchantOptionList);
        }

        /// <summary>
        /// Reads attributes and galtedex:-prefixed children from node. Anything absent keeps its
        /// default, so FunctionGroup and Function stay null instead of taking the presets of the
        /// parameterless constructor.
        /// </summary>
        public Request_Combined(XmlNode node) {
            if (xmlHasAttribute(node, "FunctionGroup")) {
                m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
            }
                
            if (xmlHasAttribute(node, "Function")) {
                m_Function = xmlGetAttribute(node, "Function");
            }
                
            if (xmlHasAttribute(node, "SequenceNumber")) {
                // An empty attribute gives 0, and other text goes through Convert.ToInt64. So "17"
                // yields 17, "abc" throws FormatException, and a value beyond the Int64 range
                // throws OverflowException.
                m_SequenceNumber = xmlGetAttribute(node, "SequenceNumber").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0;
            }
                
            if (xmlHasChild(node, "galtedex:Amount")) {
                m_Amount = new Amount(xmlGetChild(node, "galtedex:Amount"));
            }
                
            if (xmlHasChild(node, "galtedex:AmountOther")) {
                m_AmountOther = new AmountOther(xmlGetChild(node, "galtedex:AmountOther"));
            }
                
            if (xmlHasChild(node, "galtedex:AmountDue")) {
                m_AmountDue = new AmountDue(xmlGetChild(node, "galtedex:AmountDue"));
            }
                
            if (xmlHasChild(node, "galtedex:BankingTransactionInformation")) {
                m_BankingTransactionInformation = new BankingTransactionInformation(xmlGetChild(node, "galtedex:BankingTransactionInformation"));
            }
                
            if (xmlHasChild(node, "galtedex:TransactionData")) {
                m_TransactionData = new TransactionData(xmlGetChild(node, "galtedex:TransactionData"));
            }
                
            if (xmlHasChild(node, "galtedex:MerchantOptionList")) {
                m_MerchantOptionList = new MerchantOptionList(xmlGetChild(node, "galtedex:MerchantOptionList"));
            }
        }

        public string FunctionGroup {
            get { return m_FunctionGroup; }
            set { m_FunctionGroup = value;   }
        }

        public string Function {
            get { return m_Function; }
            set { m_Function = value;   }
        }

        public Int64? SequenceNumber {
            get { return m_SequenceNumber; }
            set { m_SequenceNumber = value;   }
        }

        public Amount Amount {
            get { return m_Amount; }
            set { m_Amount = value;   }
        }

        public AmountOther AmountOther {
            get { return m_AmountOther; }
            set { m_AmountOther = value;   }
        }

        public AmountDue AmountDue {
            get { return m_AmountDue; }
            set { m_AmountDue = value;   }
        }

        public BankingTransactionInformation BankingTransactionInformation {
            get { return m_BankingTransactionInformation; }
            set { m_BankingTransactionInformation = value;   }
        }

        public TransactionData TransactionData {
            get { return m_TransactionData; }
            set { m_TransactionData = value;   }
        }

        public MerchantOptionList MerchantOptionList {
            get { return m_MerchantOptionList; }
            set { m_MerchantOptionList = value;   }
        }

        /// <summary>
        /// Returns the same field the FunctionGroup property exposes, so setting the property
        /// changes what this override reports. The Function and SequenceNumber overrides below
        /// behave the same way.
        /// </summary>
        public override string getFunctionGroup() {
            return m_FunctionGroup;
        }

        public override string getFunction() {
            return m_Function;
        }

        public override Int64? getSequenceNumber() {
            return m_SequenceNumber;
        }

        /// <summary>
        /// Builds an element named galtedex:Request, the same name every request class here uses,
        /// so the FunctionGroup and Function attributes are what tell the messages apart. It
        /// declares the galtedex prefix on the element itself, then adds attributes and children in
        /// a fixed order, skipping nulls.
        /// </summary>
        public override XmlNode toXmlNode() {
            XmlNode node = new XmlNode("galtedex:Request");    
            xmlSetAttribute(node, "xmlns:galtedex", "http://www.terminal-protocol.example/");    

            if (m_FunctionGroup != null) {
                xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup.ToString());
            }

            if (m_Function != null) {
                xmlSetAttribute(node, "Function", m_Function.ToString());
            }

            // A sequence number of 0 is still written; only null is left out.
            if (m_SequenceNumber != null) {
                xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.ToString());
            }

            // Children are appended in this order: Amount, AmountOther, AmountDue,
            // BankingTransactionInformation, TransactionData, MerchantOptionList.
            if (m_Amount != null) {
                xmlAddChild(node, "galtedex:Amount", m_Amount);
            }

            if (m_AmountOther != null) {
                xmlAddChild(node, "galtedex:AmountOther", m_AmountOther);
            }

            if (m_AmountDue != null) {
                xmlAddChild(node, "galtedex:AmountDue", m_AmountDue);
            }

            if (m_BankingTransactionInformation != null) {
                xmlAddChild(node, "galtedex:BankingTransactionInformation", m_BankingTransactionInformation);
            }

            if (m_TransactionData != null) {
                xmlAddChild(node, "galtedex:TransactionData", m_TransactionData);
            }

            if (m_MerchantOptionList != null) {
                xmlAddChild(node, "galtedex:MerchantOptionList", m_MerchantOptionList);
            }

            return node;
        }
    }

    /// <summary>
    /// Admin/ChangeSettings request. Its only payload is an optional galtedex:SettingsList child.
    /// </summary>
    public class Request_ChangeSettings: Message {
        private string m_FunctionGroup;
        private string m_Function;
        private Int64? m_SequenceNumber = null;
        private SettingsList m_SettingsList;

        public Request_ChangeSettings() {
            FunctionGroup = "Admin";
            Function      = "ChangeSettings";
        }

        /// <summary>
        /// Copies the header fields and builds a new SettingsList from the source's list through
        /// its copy constructor.
        /// </summary>
        public Request_ChangeSettings(Request_ChangeSettings value) : base(value) {
            m_FunctionGroup          = value.m_FunctionGroup;
            m_Function               = value.m_Function;
            m_SequenceNumber         = value.m_SequenceNumber;
            m_SettingsList           = new SettingsList(value.m_SettingsList);
        }

        /// <summary>
        /// Same attribute handling as the combined request. The settings list is built only when
        /// its child element is present.
        /// </summary>
        public Request_ChangeSettings(XmlNode node) {
            if (xmlHasAttribute(node, "FunctionGroup")) {
                m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
            }
                
            if (xmlHasAttribute(node, "Function")) {
                m_Function = xmlGetAttribute(node, "Function");
            }
                
            if (xmlHasAttribute(node, "SequenceNumber")) {
                // Same rule as above: an empty attribute gives 0, and non-numeric text throws
                // FormatException.
                m_SequenceNumber = xmlGetAttribute(node, "SequenceNumber").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0;
            }
                
            if (xmlHasChild(node, "galtedex:SettingsList")) {
                m_SettingsList = new SettingsList(xmlGetChild(node, "galtedex:SettingsList"));
            }
        }

        public string FunctionGroup {
            get { return m_FunctionGroup; }
            set { m_FunctionGroup = value;   }
        }

        public string Function {
            get { return m_Function; }
            set { m_Function = value;   }
        }

        public Int64? SequenceNumber {
            get { return m_SequenceNumber; }
            set { m_SequenceNumber = value;   }
        }

        public SettingsList SettingsList {
            get { return m_SettingsList; }
            set { m_SettingsList = value;   }
        }

        public override string getFunctionGroup() {
            return m_FunctionGroup;
        }

        public override string getFunction() {
            return m_Function;
        }

        public override Int64? getSequenceNumber() {
            return m_SequenceNumber;
        }

        /// <summary>
        /// Writes the header attributes, then the settings list as the only child when it is set.
        /// </summary>
        public override XmlNode toXmlNode() {
            XmlNode node = new XmlNode("galtedex:Request");    
            xmlSetAttribute(node, "xmlns:galtedex", "http://www.terminal-protocol.example/");    

            if (m_FunctionGroup != null) {
                xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup.ToString());
            }

            if (m_Function != null) {
                xmlSetAttribute(node, "Function", m_Function.ToString());
            }

            if (m_SequenceNumber != null) {
                xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.ToString());
            }

            if (m_SettingsList != null) {
                xmlAddChild(node, "galtedex:SettingsList", m_SettingsList);
            }

            return node;
        }
    }

    /// <summary>
    /// Admin/Balance request with no payload. It carries only the function group, function name and
    /// sequence number.
    /// </summary>
    public class Request_Balance: Message {
        private string m_FunctionGroup;
        private string m_Function;
        private Int64? m_SequenceNumber = null;

        public Request_Balance() {
            FunctionGroup = "Admin";
            Function      = "Balance";
        }

        public Request_Balance(Request_Balance value) : base(value) {
            m_FunctionGroup          = value.m_FunctionGroup;
            m_Function               = value.m_Function;
            m_SequenceNumber         = value.m_SequenceNumber;
        }

        /// <summary>
        /// With no payload to read, a node lacking all three attributes yields an object whose
        /// three fields are all null.
        /// </summary>
        public Request_Balance(XmlNode node) {
            if (xmlHasAttribute(node, "FunctionGroup")) {
                m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
            }
                
            if (xmlHasAttribute(node, "Function")) {
                m_Function = xmlGetAttribute(node, "Function");
            }
                
            if (xmlHasAttribute(node, "SequenceNumber")) {
                m_SequenceNumber = xmlGetAttribute(node, "SequenceNumber").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0;
            }
        }

        public string FunctionGroup {
            get { return m_FunctionGroup; }
            set { m_FunctionGroup = value;   }
        }

        public string Function {
            get { return m_Function; }
            set { m_Function = value;   }
        }

        public Int64? SequenceNumber {
            get { return m_SequenceNumber; }
            set { m_SequenceNumber = value;   }
        }

        public override string getFunctionGroup() {
            return m_FunctionGroup;
        }

        public override string getFunction() {
            return m_Function;
        }

        public override Int64? getSequenceNumber() {
            return m_SequenceNumber;
        }

        /// <summary>
        /// If no field is set, the result is a bare galtedex:Request carrying only the namespace
        /// declaration.
        /// </summary>
        public override XmlNode toXmlNode() {
            XmlNode node = new XmlNode("galtedex:Request");    
            xmlSetAttribute(node, "xmlns:galtedex", "http://www.terminal-protocol.example/");    

            if (m_FunctionGroup != null) {
                xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup.ToString());
            }

            if (m_Function != null) {
                xmlSetAttribute(node, "Function", m_Function.ToString());
            }

            if (m_SequenceNumber != null) {
                xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.ToString());
            }

            return node;
        }
    }
}

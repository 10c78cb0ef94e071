/*
 * Models the response message for a balance inquiry. It has header attributes (function group,
 * function, sequence number, result code and time stamp) and up to six optional child containers,
 * such as the saldo amount, transaction details, print data and card data. Instances come from the
 * default constructor with its two fixed function names, from a deep copy, or from a parsed
 * response node. toXmlNode turns an instance back into a response element. Each optional part is
 * written only when set, so parsing a node and writing it again keeps the same attributes and
 * children present.
 */
namespace SOLVEFEN.TimApi.Protocol.Galtedex {
    using XmlNode = SOLVEFEN.TimApi.Protocol.XmlNode;

    using Container = SOLVEFEN.TimApi.Protocol.Container;
    using Message = SOLVEFEN.TimApi.Protocol.Message;
    
    
    public class Response_BankingBalanceInquiry : Message {
        
        private string m_FunctionGroup;
        
        private string m_Function;
        
        private System.Nullable<long> m_SequenceNumber = null;
        
        /// <summary>
        /// Null means no ResultCode attribute was read or set. A parsed empty attribute gives 0, so
        /// a 0 here does not prove the attribute held digits.
        /// </summary>
        private System.Nullable<long> m_ResultCode = null;
        
        /// <summary>
        /// Held as a DateTime. It is turned to and from text only in the node constructor and in
        /// toXmlNode, and both use the same pattern string.
        /// </summary>
        private System.Nullable<System.DateTime> m_TimeStamp = null;
        
        private AmountSaldo m_AmountSaldo;
        
        private TransactionInformation m_TransactionInformation;
        
        private PpInfo m_PpInfo;
        
        private BankingTransactionInformation m_BankingTransactionInformation;
        
        private PrintData m_PrintData;

        private CardData m_CardData;

        /// <summary>
        /// Sets both names through the properties so that a response built in code carries them.
        /// Every other field stays null and is left out of the XML.
        /// </summary>
        public Response_BankingBalanceInquiry() {
            this.FunctionGroup = "NonFinTransaction";
            this.Function = "BankingBalanceInquiry";
        }
        
        /// <summary>
        /// Produces an independent copy. Each child container is rebuilt through its own copy
        /// constructor when non-null, while strings, longs and the DateTime are copied as values or
        /// immutable references. A field added to the class needs a line here, or copies leave it
        /// null.
        /// </summary>
        public Response_BankingBalanceInquiry(Response_BankingBalanceInquiry value) 
                : base(value) {
            this.m_FunctionGroup = value.m_FunctionGroup;
            this.m_Function = value.m_Function;
            this.m_SequenceNumber = value.m_SequenceNumber;
            this.m_ResultCode = value.m_ResultCode;
            this.m_TimeStamp = value.m_TimeStamp;
            this.m_AmountSaldo = value.m_AmountSaldo != null ? new AmountSaldo(value.m_AmountSaldo) : null;
            this.m_TransactionInformation = value.m_TransactionInformation != null ? new TransactionInformation(value.m_TransactionInformation) : null;
            this.m_PpInfo = value.m_PpInfo != null ? new PpInfo(value.m_PpInfo) : null;
            this.m_BankingTransactionInformation = value.m_BankingTransactionInformation != null ? new BankingTransactionInformation(value.m_BankingTransactionInformation) : null;
            this.m_PrintData = value.m_PrintData != null ? new PrintData(value.m_PrintData) : null;
            this.m_CardData = value.m_CardData != null ? new CardData(value.m_CardData) : null;
        }
        
        /// <summary>
        /// Reads only what is present: a missing attribute or child leaves its field null. This
        /// includes FunctionGroup and Function, because this path skips the defaults of the
        /// parameterless constructor.
        /// </summary>
        public Response_BankingBalanceInquiry(XmlNode node) {
            if (xmlHasAttribute(node, "FunctionGroup")) {
                this.m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
            }
            if (xmlHasAttribute(node, "Function")) {
                this.m_Function = xmlGetAttribute(node, "Function");
            }
            if (xmlHasAttribute(node, "SequenceNumber")) {
                this.m_SequenceNumber = ((xmlGetAttribute(node, "SequenceNumber").Length > 0) 
                            ? System.Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) 
                            : 0);
            }
            if (xmlHasAttribute(node, "ResultCode")) {
                // Parsed the same way as SequenceNumber. Empty text gives 0 and digits go through
                // Convert.ToInt64, so "-1" gives -1. Non-numeric text throws FormatException out
                // of the constructor, leaving no object.
                this.m_ResultCode = ((xmlGetAttribute(node, "ResultCode").Length > 0) 
                            ? System.Convert.ToInt64(xmlGetAttribute(node, "ResultCode")) 
                            : 0);
            }
            if (xmlHasAttribute(node, "TimeStamp")) {
                // Unlike the numeric attributes, there is no empty-text check here. The text goes
                // straight to GetDTfromString with the date, literal T, time and Z pattern, and
                // the result is cast to a nullable DateTime.
                this.m_TimeStamp = ((System.Nullable<System.DateTime>)(GetDTfromString("yyyyMMdd'T'HHmmssZ", xmlGetAttribute(node, "TimeStamp"))));
            }
            // Each child is found by its prefixed element name and handed to that type's node
            // constructor, which parses its own attributes and children.
            if (xmlHasChild(node, "galtedex:AmountSaldo")) {
                this.m_AmountSaldo = new AmountSaldo(xmlGetChild(node, "galtedex:AmountSaldo"));
            }
            if (xmlHasChild(node, "galtedex:TransactionInformation")) {
                this.m_TransactionInformation = new TransactionInformation(xmlGetChild(node, "galtedex:TransactionInformation"));
            }
            if (xmlHasChild(node, "galtedex:PpInfo")) {
                this.m_PpInfo = new PpInfo(xmlGetChild(node, "galtedex:PpInfo"));
            }
            if (xmlHasChild(node, "galtedex:BankingTransactionInformation")) {
                this.m_BankingTransactionInformation = new BankingTransactionInformation(xmlGetChild(node, "galtedex:BankingTransactionInformation"));
            }
            if (xmlHasChild(node, "galtedex:PrintData")) {
                this.m_PrintData = new PrintData(xmlGetChild(node, "galtedex:PrintData"));
            }
            if (xmlHasChild(node, "galtedex:CardData")) {
                this.m_CardData = new CardData(xmlGetChild(node, "galtedex:CardData"));
            }
        }
        
        public string FunctionGroup {
            get {
                return this.m_FunctionGroup;
            }
            set {
                this.m_FunctionGroup = value;
            }
        }
        
        public string Function {
            get {
                return this.m_Function;
            }
            set {
                this.m_Function = value;
            }
        }
        
        public System.Nullable<long> SequenceNumber {
            get {
                return this.m_SequenceNumber;
            }
            set {
                this.m_SequenceNumber = value;
            }
        }
        
        public System.Nullable<long> ResultCode {
            get {
                return this.m_ResultCode;
            }
            set {
                this.m_ResultCode = value;
            }
        }
        
        public System.Nullable<System.DateTime> TimeStamp {
            get {
                return this.m_TimeStamp;
            }
            set {
                this.m_TimeStamp = value;
            }
        }
        
        public AmountSaldo AmountSaldo {
            get {
                return this.m_AmountSaldo;
            }
            set {
                this.m_AmountSaldo = value;
            }
        }
        
        public TransactionInformation TransactionInformation {
            get {
                return this.m_TransactionInformation;
            }
            set {
                this.m_TransactionInformation = value;
            }
        }
        
        public PpInfo PpInfo {
            get {
                return this.m_PpInfo;
            }
            set {
                this.m_PpInfo = value;
            }
        }
        
        public BankingTransactionInformation BankingTransactionInformation {
            get {
                return this.m_BankingTransactionInformation;
            }
            set {
                this.m_BankingTransactionInformation = value;
            }
        }
        
        public PrintData PrintData {
            get {
                return this.m_PrintData;
            }
            set {
                this.m_PrintData = value;
            }
        }
        
        public CardData CardData {
            get {
                return this.m_CardData;
            }
            set {
                this.m_CardData = value;
            }
        }
        
        /// <summary>
        /// These overrides return the same fields the properties expose, so code that works through
        /// the base Message sees values set through the properties.
        /// </summary>
        public override string getFunctionGroup() {
            return this.m_FunctionGroup;
        }
        
        public override string getFunction() {
            return this.m_Function;
        }
        
        public override System.Nullable<long> getSequenceNumber() {
            return this.m_SequenceNumber;
        }
        
        public override global::SOLVEFEN.TimApi.Protocol.XmlNode toXmlNode() {
            // The response root always carries the namespace declaration attribute, even when
            // every other field is null.
            XmlNode node = new XmlNode("galtedex:Response");
            xmlSetAttribute(node, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");
            if ((this.m_FunctionGroup != null)) {
                xmlSetAttribute(node, "FunctionGroup", this.m_FunctionGroup);
            }
            if ((this.m_Function != null)) {
                xmlSetAttribute(node, "Function", this.m_Function);
            }
            if (this.m_SequenceNumber.HasValue) {
                xmlSetAttribute(node, "SequenceNumber", this.m_SequenceNumber.Value.ToString());
            }
            if (this.m_ResultCode.HasValue) {
                xmlSetAttribute(node, "ResultCode", this.m_ResultCode.Value.ToString());
            }
            if (this.m_TimeStamp.HasValue) {
                // Formatted with the same pattern used when parsing, so a time stamp read by the
                // node constructor is written back in that layout.
                xmlSetAttribute(node, "TimeStamp", SetStringfromDT("yyyyMMdd'T'HHmmssZ", this.m_TimeStamp.Value));
            }
            // Children are appended in this fixed order, regardless of the order they had in a
            // parsed node. Changing the order here changes the XML sent.
            if ((this.m_AmountSaldo != null)) {
                xmlAddChild(node, "galtedex:AmountSaldo", this.m_AmountSaldo);
            }
            if ((this.m_TransactionInformation != null)) {
                xmlAddChild(node, "galtedex:TransactionInformation", this.m_TransactionInformation);
            }
            if ((this.m_PpInfo != null)) {
                xmlAddChild(node, "galtedex:PpInfo", this.m_PpInfo);
            }
            if ((this.m_BankingTransactionInformation != null)) {
                xmlAddChild(node, "galtedex:BankingTransactionInformation", this.m_BankingTransactionInformation);
            }
            if ((this.m_PrintData != null)) {
                xmlAddChild(node, "galtedex:PrintData", this.m_PrintData);
            }
            if ((this.m_CardData != null)) {
                xmlAddChild(node, "galtedex:CardData", this.m_CardData);
            }
            return node;
        }
    }
}

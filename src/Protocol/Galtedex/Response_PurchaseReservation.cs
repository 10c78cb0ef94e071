/*
 * Models the response to a purchase reservation. It carries header attributes, the amount,
 * AmountDcc and amount-due containers, transaction details, two disclaimer texts, card data and
 * print data. The class follows the same three-way construction as the other responses here:
 * defaults in code, a deep copy, or a parse from a node. toXmlNode writes each set field back
 * under a response root with a namespace declaration. It holds no saldo amount, and its children
 * are written in a different order from the forced-acceptance response.
 */
namespace SOLVEFEN.TimApi.Protocol.Galtedex {
    using XmlNode = SOLVEFEN.TimApi.Protocol.XmlNode;

    using Container = SOLVEFEN.TimApi.Protocol.Container;
    using Message = SOLVEFEN.TimApi.Protocol.Message;
    
    
    public class Response_PurchaseReservation : Message {
        
        private string m_FunctionGroup;
        
        private string m_Function;
        
        /// <summary>
        /// Nullable, so null means the attribute was absent. toXmlNode writes it for any held
        /// value, 0 included.
        /// </summary>
        private System.Nullable<long> m_SequenceNumber = null;
        
        private System.Nullable<long> m_ResultCode = null;
        
        private System.Nullable<System.DateTime> m_TimeStamp = null;
        
        private Amount m_Amount;
        
        private AmountDcc m_AmountDcc;
        
        private AmountDue m_AmountDue;
        
        private TransactionInformation m_TransactionInformation;
        
        /// <summary>
        /// Raw text of a child element. It is null when the element is absent, and only null keeps
        /// it out of the output.
        /// </summary>
        private string m_DccDisclaimer;
        
        private string m_Disclaimer;

        private CardData m_CardData;

        private PrintData m_PrintData;
        
        /// <summary>
        /// Only this path sets the fixed names. A response read from a node whose root lacks
        /// FunctionGroup or Function keeps them null.
        /// </summary>
        public Response_PurchaseReservation() {
            this.FunctionGroup = "FinTransaction";
            this.Function = "PurchaseReservation";
        }
        
        /// <summary>
        /// Copies the base part, then each field. Container fields get new instances through their
        /// copy constructors when non-null, so later edits to the copy do not change the source.
        /// Strings and nullable values are copied directly.
        /// </summary>
        public Response_PurchaseReservation(Response_PurchaseReservation value) 
                : base(value) {
            this.m_FunctionGroup = value.m_FunctionGroup;
            this.m_Function = value.m_Function;
            this.m_SequenceNumber = value.m_SequenceNumber;
            this.m_ResultCode = value.m_ResultCode;
            this.m_TimeStamp = value.m_TimeStamp;
            this.m_Amount = (value.m_Amount != null) ? new Amount(value.m_Amount) : null;
            this.m_AmountDcc = (value.m_AmountDcc != null) ? new AmountDcc(value.m_AmountDcc) : null;
            this.m_AmountDue = (value.m_AmountDue != null) ? new AmountDue(value.m_AmountDue) : null;
            this.m_TransactionInformation = (value.m_TransactionInformation != null) ? new TransactionInformation(value.m_TransactionInformation) : null;
            this.m_DccDisclaimer = value.m_DccDisclaimer;
            this.m_Disclaimer = value.m_Disclaimer;
            this.m_CardData = (value.m_CardData != null) ? new CardData(value.m_CardData) : null;
            this.m_PrintData = (value.m_PrintData != null) ? new PrintData(value.m_PrintData) : null;
        }
        
        /// <summary>
        /// Fields absent from the node stay null. The parameterless constructor's defaults are not
        /// applied on this path.
        /// </summary>
        public Response_PurchaseReservation(XmlNode node) {
            if (xmlHasAttribute(node, "FunctionGroup")) {
                this.m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
            }
            if (xmlHasAttribute(node, "Function")) {
                this.m_Function = xmlGetAttribute(node, "Function");
            }
            if (xmlHasAttribute(node, "SequenceNumber")) {
                // Empty text maps to 0. Other text is parsed by Convert.ToInt64, so "5" gives 5,
                // and non-numeric or out-of-range text throws and leaves no object.
                this.m_SequenceNumber = ((xmlGetAttribute(node, "SequenceNumber").Length > 0) 
                            ? System.Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) 
                            : 0);
            }
            if (xmlHasAttribute(node, "ResultCode")) {
                // The result code is parsed exactly like the sequence number, so an empty
                // ResultCode attribute reads as 0.
                this.m_ResultCode = ((xmlGetAttribute(node, "ResultCode").Length > 0) 
                            ? System.Convert.ToInt64(xmlGetAttribute(node, "ResultCode")) 
                            : 0);
            }
            if (xmlHasAttribute(node, "TimeStamp")) {
                // Parsed with the same pattern toXmlNode uses to format, so a time stamp survives
                // a read and write in that layout.
                this.m_TimeStamp = ((System.Nullable<System.DateTime>)(GetDTfromString("yyyyMMdd'T'HHmmssZ", xmlGetAttribute(node, "TimeStamp"))));
            }
            // Each container child is passed whole to its type's node constructor, which parses
            // its own nested content.
            if (xmlHasChild(node, "galtedex:Amount")) {
                this.m_Amount = new Amount(xmlGetChild(node, "galtedex:Amount"));
            }
            if (xmlHasChild(node, "galtedex:AmountDcc")) {
                this.m_AmountDcc = new AmountDcc(xmlGetChild(node, "galtedex:AmountDcc"));
            }
            if (xmlHasChild(node, "galtedex:AmountDue")) {
                this.m_AmountDue = new AmountDue(xmlGetChild(node, "galtedex:AmountDue"));
            }
            if (xmlHasChild(node, "galtedex:TransactionInformation")) {
                this.m_TransactionInformation = new TransactionInformation(xmlGetChild(node, "galtedex:TransactionInformation"));
            }
            if (xmlHasChild(node, "galtedex:DccDisclaimer")) {
                // Only the text content is kept, not a parsed structure.
                this.m_DccDisclaimer = xmlGetChild(node, "galtedex:DccDisclaimer").getTextContent();
            }
            if (xmlHasChild(node, "galtedex:Disclaimer")) {
                this.m_Disclaimer = xmlGetChild(node, "galtedex:Disclaimer").getTextContent();
            }
            if (xmlHasChild(node, "galtedex:CardData")) {
                this.m_CardData = new CardData(xmlGetChild(node, "galtedex:CardData"));
            }
            if (xmlHasChild(node, "galtedex:PrintData")) {
                this.m_PrintData = new PrintData(xmlGetChild(node, "galtedex:PrintData"));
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
        
        public Amount Amount {
            get {
                return this.m_Amount;
            }
            set {
                this.m_Amount = value;
            }
        }
        
        public AmountDcc AmountDcc {
            get {
                return this.m_AmountDcc;
            }
            set {
                this.m_AmountDcc = value;
            }
        }
        
        public AmountDue AmountDue {
            get {
                return this.m_AmountDue;
            }
            set {
                this.m_AmountDue = value;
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
        
        public string DccDisclaimer {
            get {
                return this.m_DccDisclaimer;
            }
            set {
                this.m_DccDisclaimer = value;
            }
        }
        
        public string Disclaimer {
            get {
                return this.m_Disclaimer;
            }
            set {
                this.m_Disclaimer = value;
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
        
        public PrintData PrintData {
            get {
                return this.m_PrintData;
            }
            set {
                this.m_PrintData = value;
            }
        }
        
        public override string getFunctionGroup() {
            return this.m_FunctionGroup;
        }
        
        public override string getFunction() {
            return this.m_Function;
        }
        
        /// <summary>
        /// Returns the same field as the SequenceNumber property, so a value set through either
        /// side is seen by the base Message.
        /// </summary>
        public override System.Nullable<long> getSequenceNumber() {
            return this.m_SequenceNumber;
        }
        
        public override global::SOLVEFEN.TimApi.Protocol.XmlNode toXmlNode() {
            // Builds a new node on each call, so the instance can be serialised again after edits.
            XmlNode node = new XmlNode("galtedex:Response");
            xmlSetAttribute(node, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");
            if ((this.m_FunctionGroup != null)) {
                xmlSetAttribute(node, "FunctionGroup", this.m_FunctionGroup);
            }
            if ((this.m_Function != null)) {
                xmlSetAttribute(node, "Function", this.m_Function);
            }
            // HasValue rather than a non-zero test, so a sequence number of 0 is still written.
            if (this.m_SequenceNumber.HasValue) {
                xmlSetAttribute(node, "SequenceNumber", this.m_SequenceNumber.Value.ToString());
            }
            if (this.m_ResultCode.HasValue) {
                xmlSetAttribute(node, "ResultCode", this.m_ResultCode.Value.ToString());
            }
            // Formatted with the same pattern used for parsing in the node constructor.
            if (this.m_TimeStamp.HasValue) {
                xmlSetAttribute(node, "TimeStamp", SetStringfromDT("yyyyMMdd'T'HHmmssZ", this.m_TimeStamp.Value));
            }
            // Children are emitted in this order: Amount, AmountDcc, AmountDue,
            // TransactionInformation, the two disclaimers, CardData, PrintData. Reordering these
            // calls reorders the output XML.
            if ((this.m_Amount != null)) {
                xmlAddChild(node, "galtedex:Amount", this.m_Amount);
            }
            if ((this.m_AmountDcc != null)) {
                xmlAddChild(node, "galtedex:AmountDcc", this.m_AmountDcc);
            }
            if ((this.m_AmountDue != null)) {
                xmlAddChild(node, "galtedex:AmountDue", this.m_AmountDue);
            }
            if ((this.m_TransactionInformation != null)) {
                xmlAddChild(node, "galtedex:TransactionInformation", this.m_TransactionInformation);
            }
            // An empty disclaimer string is still written as an empty element, since only null is
            // skipped.
            if ((this.m_DccDisclaimer != null)) {
                xmlAddChild(node, "galtedex:DccDisclaimer", this.m_DccDisclaimer);
            }
            if ((this.m_Disclaimer != null)) {
                xmlAddChild(node, "galtedex:Disclaimer", this.m_Disclaimer);
            }
            if ((this.m_CardData != null)) {
                xmlAddChild(node, "galtedex:CardData", this.m_CardData);
            }
            if ((this.m_PrintData != null)) {
                xmlAddChild(node, "galtedex:PrintData", this.m_PrintData);
            }
            return node;
        }
    }
}

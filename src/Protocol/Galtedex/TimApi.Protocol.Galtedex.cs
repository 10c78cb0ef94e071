/*
 * Defines the XML messages of one protocol: a response, eight request types and a notification,
 * each a subclass of Message that keeps its fields in members that can be null. Each type converts
 * in two directions. The XmlNode constructor reads attributes and child elements into fields, and
 * toXmlNode writes back only the fields that are not null, so a value left null is simply absent
 * from the output. The parameterless constructors of the requests and the notification preset the
 * FunctionGroup and Function pair that names the operation. The overrides getFunctionGroup,
 * getFunction and getSequenceNumber expose those fields through the Message type. Copy
 * constructors pass the source to the Message base and then copy every field of their own.
 */
using System;
using System.Xml;
using SOLVEFEN.TimApi.Protocol.Galtedex;

namespace SOLVEFEN.TimApi.Protocol.Galtedex {
    /// <summary>
    /// Reply header with FunctionGroup, Function, SequenceNumber, ResultCode and TimeStamp, all
    /// carried as attributes. Unlike the other types here, its parameterless constructor presets
    /// nothing, so the operation pair stays null until it is assigned or parsed. It is also the
    /// only type in this namespace whose root element is galtedex:Response.
    /// </summary>
    public class Response : Message {
        private string m_FunctionGroup = null;
        private string m_Function = null;
        /// <summary>
        /// Numbers and the timestamp are nullable so that an absent value stays distinct from zero.
        /// Every write in toXmlNode tests for null to decide whether the attribute is emitted at
        /// all.
        /// </summary>
        private long? m_SequenceNumber = null;
        private long? m_ResultCode = null;
        private DateTime? m_TimeStamp = null;

        public Response() {
        }

        /// <summary>
        /// Every field is a string or a nullable value type, so plain assignment is enough to make
        /// the copy independent of later changes to the source's fields.
        /// </summary>
        public Response(Response value): base(value){
            // copy constructor
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
            m_SequenceNumber = value.m_SequenceNumber;
            m_ResultCode = value.m_ResultCode;
            m_TimeStamp = value.m_TimeStamp;
        }

        /// <summary>
        /// Reads attributes only and no child elements. Because no base constructor is named, the
        /// Message base is initialised through its parameterless constructor, not from node. An
        /// absent attribute leaves its field null.
        /// </summary>
        public Response(XmlNode node) {
            // tree node constructor
            if (xmlHasAttribute(node, "FunctionGroup")) { // optional
                m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
            }
            if (xmlHasAttribute(node, "Function")) { // optional
                m_Function = xmlGetAttribute(node, "Function");
            }
            if (xmlHasAttribute(node, "SequenceNumber")) { // optional
                // An attribute that is present but empty becomes 0, not null, and is later written
                // back as "0". For example, SequenceNumber="" gives 0 and SequenceNumber="17"
                // gives 17. Text that is not a number makes Convert.ToInt64 throw FormatException,
                // and a value beyond the long range throws OverflowException, aborting
                // construction.
                m_SequenceNumber = xmlGetAttribute(node, "SequenceNumber").Length>0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0;
            }
            if (xmlHasAttribute(node, "ResultCode")) { // optional
                // Same rule as SequenceNumber: an empty ResultCode becomes 0 and cannot afterwards
                // be told apart from an explicit "0".
                m_ResultCode = xmlGetAttribute(node, "ResultCode").Length>0 ? Convert.ToInt64(xmlGetAttribute(node, "ResultCode")) : 0;
            }
            if (xmlHasAttribute(node, "TimeStamp")) { // optional
                // The pattern is eight date digits, a quoted literal T, six time digits and a
                // trailing Z. toXmlNode passes the same pattern string to SetStringfromDT, so both
                // directions share one layout. Keep the two pattern strings identical if either
                // changes.
                m_TimeStamp = GetDTfromString("yyyyMMdd'T'HHmmssZ", xmlGetAttribute(node, "TimeStamp"));
            }
        }

        /// <summary>
        /// The accessors do no validation. Assigning null to any of them removes the matching
        /// attribute from the next toXmlNode result.
        /// </summary>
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

        /// <summary>
        /// These overrides return the same fields as the properties, so the value seen through the
        /// Message type always matches the property value.
        /// </summary>
        public override string getFunctionGroup() {
            return m_FunctionGroup;
        }

        public override string getFunction() {
            return m_Function;
        }

        public override long? getSequenceNumber() {
            return m_SequenceNumber;
        }

        public override XmlNode toXmlNode() {
            // Attributes are added in a fixed order: the namespace declaration, then
            // FunctionGroup, Function, SequenceNumber, ResultCode and TimeStamp, each only when
            // its field is not null.
            XmlNode node = new XmlNode("galtedex:Response");

            // The prefix declaration is written on every root this file builds, so each node
            // carries the binding for its galtedex: names by itself.
            xmlSetAttribute(node, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");
            if (m_FunctionGroup != null) {
                xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup);
            }
            if (m_Function != null) {
                xmlSetAttribute(node, "Function", m_Function);
            }
            if (m_SequenceNumber != null) {
                // Only null suppresses the attribute. A SequenceNumber of 0, including one
                // produced from an empty input attribute, is still written out.
                xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.Value.ToString());
            }
            if (m_ResultCode != null) {
                xmlSetAttribute(node, "ResultCode", m_ResultCode.Value.ToString());
            }
            if (m_TimeStamp != null) {
                xmlSetAttribute(node, "TimeStamp", SetStringfromDT("yyyyMMdd'T'HHmmssZ", m_TimeStamp.Value));
            }
            return node;
        }
    }

    /// <summary>
    /// Purchase request: header attributes plus child elements for the amount, transaction data,
    /// merchant options, basket, language, banking information, tip and a numeric UsrId.
    /// </summary>
    public class Request_Purchase : Message {
        private string m_FunctionGroup = null;
        private string m_Function = null;
        /// <summary>
        /// The nested parts are objects with their own XmlNode and copy constructors. This class
        /// only decides whether each part is present and in what order it appears.
        /// </summary>
        private Amount m_Amount = null;
        private TransactionData m_TransactionData = null;
        private MerchantOptionList m_MerchantOptionList = null;
        private Basket m_Basket = null;
        private string m_Language = null;
        private BankingTransactionInformation m_BankingTransactionInformation = null;
        private AmountTip m_AmountTip = null;
        private long? m_SequenceNumber = null;
        private long? m_UsrId = null;

        /// <summary>
        /// Sets FinTransaction/Purchase through the properties. SequenceNumber and every child stay
        /// null, so a new request serializes to the header alone until parts are assigned.
        /// </summary>
        public Request_Purchase() {
            // simple constructor
            FunctionGroup = "FinTransaction";
            Function = "Purchase";
        }

        /// <summary>
        /// Each nested part is rebuilt through its own copy constructor instead of being shared, so
        /// the copy holds distinct Amount, Basket and other objects, and a null part stays null.
        /// Strings and nullable numbers are assigned directly.
        /// </summary>
        public Request_Purchase(Request_Purchase value): base(value){
            // copy constructor
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
            m_SequenceNumber = value.m_SequenceNumber;
            m_UsrId = value.m_UsrId;
            m_Amount = value.m_Amount != null ? new Amount(value.m_Amount) : null;
            m_TransactionData = value.m_TransactionData != null ? new TransactionData(value.m_TransactionData) : null;
            m_MerchantOptionList = value.m_MerchantOptionList != null ? new MerchantOptionList(value.m_MerchantOptionList) : null;
            m_Basket = value.m_Basket != null ? new Basket(value.m_Basket) : null;
            m_Language = value.m_Language;
            m_BankingTransactionInformation = value.m_BankingTransactionInformation != null ? new BankingTransactionInformation(value.m_BankingTransactionInformation) : null;
            m_AmountTip = value.m_AmountTip != null ? new AmountTip(value.m_AmountTip) : null;
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one presets nothing. FunctionGroup and
        /// Function come only from the node, so a node without them yields nulls that toXmlNode
        /// then leaves out.
        /// </summary>
        public Request_Purchase(XmlNode node) {
            // tree node constructor
            if (xmlHasAttribute(node, "FunctionGroup")) { // optional
                m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
            }
            if (xmlHasAttribute(node, "Function")) { // optional
                m_Function = xmlGetAttribute(node, "Function");
            }
            if (xmlHasAttribute(node, "SequenceNumber")) { // optional
                m_SequenceNumber = xmlGetAttribute(node, "SequenceNumber").Length>0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0;
            }
            // UsrId is read from the text of a child element, not from an attribute. Empty text
            // gives 0 and text that is not a number throws, as with SequenceNumber. For example,
            // an element with text 42 yields 42.
            if (xmlHasChild(node, "galtedex:UsrId")) { // optional
                m_UsrId = xmlGetChild(node, "galtedex:UsrId").getTextContent().Length>0 ? Convert.ToInt64(xmlGetChild(node, "galtedex:UsrId").getTextContent()) : 0;
            }
            // Amount and TransactionData are handled exactly like the optional parts: when the
            // child is missing the field stays null and no error is raised here.
            if (xmlHasChild(node, "galtedex:Amount")) {
                m_Amount = new Amount(xmlGetChild(node, "galtedex:Amount"));
            }
            if (xmlHasChild(node, "galtedex:TransactionData")) {
                m_TransactionData = new TransactionData(xmlGetChild(node, "galtedex:TransactionData"));
            }
            if (xmlHasChild(node, "galtedex:MerchantOptionList")) { // optional
                m_MerchantOptionList = new MerchantOptionList(xmlGetChild(node, "galtedex:MerchantOptionList"));
            }
            if (xmlHasChild(node, "galtedex:Basket")) { // optional
                m_Basket = new Basket(xmlGetChild(node, "galtedex:Basket"));
            }
            // Language keeps the raw text. An empty element gives an empty string, which toXmlNode
            // writes back because only null is skipped.
            if (xmlHasChild(node, "galtedex:Language")) { // optional
                m_Language = xmlGetChild(node, "galtedex:Language").getTextContent();
            }
            if (xmlHasChild(node, "galtedex:BankingTransactionInformation")) { // optional
                m_BankingTransactionInformation = new BankingTransactionInformation(xmlGetChild(node, "galtedex:BankingTransactionInformation"));
            }
            if (xmlHasChild(node, "galtedex:AmountTip")) { // optional
                m_AmountTip = new AmountTip(xmlGetChild(node, "galtedex:AmountTip"));
            }
        }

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

        public long? UsrId {
            get { return m_UsrId; }
            set { m_UsrId = value; }
        }

        public Amount Amount {
            get { return m_Amount; }
            set { m_Amount = value; }
        }

        public TransactionData TransactionData {
            get { return m_TransactionData; }
            set { m_TransactionData = value; }
        }

        public MerchantOptionList MerchantOptionList {
            get { return m_MerchantOptionList; }
            set { m_MerchantOptionList = value; }
        }

        public Basket Basket {
            get { return m_Basket; }
            set { m_Basket = value; }
        }

        public string Language {
            get { return m_Language; }
            set { m_Language = value; }
        }

        public BankingTransactionInformation BankingTransactionInformation {
            get { return m_BankingTransactionInformation; }
            set { m_BankingTransactionInformation = value; }
        }

        public AmountTip AmountTip {
            get { return m_AmountTip; }
            set { m_AmountTip = value; }
        }

        public override string getFunctionGroup() {
            return m_FunctionGroup;
        }

        public override string getFunction() {
            return m_Function;
        }

        public override long? getSequenceNumber() {
            return m_SequenceNumber;
        }

        /// <summary>
        /// Children are appended in a fixed order: UsrId, Amount, TransactionData,
        /// MerchantOptionList, Basket, Language, BankingTransactionInformation, AmountTip. Moving
        /// these blocks changes the element order of the output, even though the constructor reads
        /// the children by name.
        /// </summary>
        public override XmlNode toXmlNode() {
            // The root is galtedex:Request, as for every request type in this file. The element
            // name therefore does not tell the operations apart; the FunctionGroup and Function
            // attributes do.
            XmlNode node = new XmlNode("galtedex:Request");

            xmlSetAttribute(node, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");
            if (m_FunctionGroup != null) {
                xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup);
            }
            if (m_Function != null) {
                xmlSetAttribute(node, "Function", m_Function);
            }
            if (m_SequenceNumber != null) {
                xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.Value.ToString());
            }
            if (m_UsrId != null) {
                // UsrId goes out as element text, matching the constructor that reads it from a
                // child element.
                xmlAddChild(node, "galtedex:UsrId", m_UsrId.Value.ToString());
            }
            if (m_Amount != null) {
                // Nested parts are handed over as objects, and this xmlAddChild overload turns
                // them into subtrees. Plain strings such as Language go through the text overload.
                xmlAddChild(node, "galtedex:Amount", m_Amount);
            }
            if (m_TransactionData != null) {
                xmlAddChild(node, "galtedex:TransactionData", m_TransactionData);
            }
            if (m_MerchantOptionList != null) {
                xmlAddChild(node, "galtedex:MerchantOptionList", m_MerchantOptionList);
            }
            if (m_Basket != null) {
                xmlAddChild(node, "galtedex:Basket", m_Basket);
            }
            if (m_Language != null) {
                xmlAddChild(node, "galtedex:Language", m_Language);
            }
            if (m_BankingTransactionInformation != null) {
                xmlAddChild(node, "galtedex:BankingTransactionInformation", m_BankingTransactionInformation);
            }
            if (m_AmountTip != null) {
                xmlAddChild(node, "galtedex:AmountTip", m_AmountTip);
            }
            return node;
        }
    }

    /// <summary>
    /// Request that carries only the header: the operation pair and an optional sequence number,
    /// with no child elements.
    /// </summary>
    public class Request_OpenReader : Message {
        private string m_FunctionGroup = null;
        private string m_Function = null;
        private long? m_SequenceNumber = null;

        /// <summary>
        /// Admin/OpenReader is preset only here. The node constructor and the copy constructor take
        /// the pair from their source instead.
        /// </summary>
        public Request_OpenReader() {
            // simple constructor
            FunctionGroup = "Admin";
            Function = "OpenReader";
        }

        public Request_OpenReader(Request_OpenReader value): base(value){
            // copy constructor
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
            m_SequenceNumber = value.m_SequenceNumber;
        }

        /// <summary>
        /// An absent attribute leaves its field null. An empty SequenceNumber becomes 0, and text
        /// that is not a number throws from Convert.ToInt64.
        /// </summary>
        public Request_OpenReader(XmlNode node) {
            // tree node constructor
            if (xmlHasAttribute(node, "FunctionGroup")) { // optional
                m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
            }
            if (xmlHasAttribute(node, "Function")) { // optional
                m_Function = xmlGetAttribute(node, "Function");
            }
            if (xmlHasAttribute(node, "SequenceNumber")) { // optional
                m_SequenceNumber = xmlGetAttribute(node, "SequenceNumber").Length>0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0;
            }
        }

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

        public override string getFunctionGroup() {
            return m_FunctionGroup;
        }

        public override string getFunction() {
            return m_Function;
        }

        public override long? getSequenceNumber() {
            return m_SequenceNumber;
        }

        /// <summary>
        /// Produces a root with no children, holding just the namespace declaration and whichever
        /// of the three header attributes are not null.
        /// </summary>
        public override XmlNode toXmlNode() {
            XmlNode node = new XmlNode("galtedex:Request");

            xmlSetAttribute(node, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");
            if (m_FunctionGroup != null) {
                xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup);
            }
            if (m_Function != null) {
                xmlSetAttribute(node, "Function", m_Function);
            }
            if (m_SequenceNumber != null) {
                xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.Value.ToString());
            }
            return node;
        }
    }

    /// <summary>
    /// Header-only request with the same shape as Request_OpenReader. It differs only in the
    /// Function name preset by its parameterless constructor.
    /// </summary>
    public class Request_OpenMaintenanceWindow : Message {
        private string m_FunctionGroup = null;
        private string m_Function = null;
        private long? m_SequenceNumber = null;

        /// <summary>
        /// Presets Admin/OpenMaintenanceWindow. Instances built from a node or copied get their
        /// pair from that source instead.
        /// </summary>
        public Request_OpenMaintenanceWindow() {
            // simple constructor
            FunctionGroup = "Admin";
            Function = "OpenMaintenanceWindow";
        }

        public Request_OpenMaintenanceWindow(Request_OpenMaintenanceWindow value): base(value){
            // copy constructor
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
            m_SequenceNumber = value.m_SequenceNumber;
        }

        /// <summary>
        /// The operation pair is not checked against the expected names, so a node with any
        /// FunctionGroup or Function still yields this type with those values.
        /// </summary>
        public Request_OpenMaintenanceWindow(XmlNode node) {
            // tree node constructor
            if (xmlHasAttribute(node, "FunctionGroup")) { // optional
                m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
            }
            if (xmlHasAttribute(node, "Function")) { // optional
                m_Function = xmlGetAttribute(node, "Function");
            }
            if (xmlHasAttribute(node, "SequenceNumber")) { // optional
                // Empty text becomes 0, not null, and is written back as "0" by toXmlNode.
                m_SequenceNumber = xmlGetAttribute(node, "SequenceNumber").Length>0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0;
            }
        }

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

        public override string getFunctionGroup() {
            return m_FunctionGroup;
        }

        public override string getFunction() {
            return m_Function;
        }

        public override long? getSequenceNumber() {
            return m_SequenceNumber;
        }

        /// <summary>
        /// The root name is shared with the other requests, so only the Function attribute marks
        /// this node as a maintenance-window request.
        /// </summary>
        public override XmlNode toXmlNode() {
            XmlNode node = new XmlNode("galtedex:Request");

            xmlSetAttribute(node, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");
            if (m_FunctionGroup != null) {
                xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup);
            }
            if (m_Function != null) {
                xmlSetAttribute(node, "Function", m_Function);
            }
            if (m_SequenceNumber != null) {
                xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.Value.ToString());
            }
            return node;
        }
    }

    /// <summary>
    /// Request with an optional amount, a display flag and a language. The flag is the only boolean
    /// field in this file and is encoded as 1 or 0 text.
    /// </summary>
    public class Request_InitTransaction : Message {
        private string m_FunctionGroup = null;
        private string m_Function = null;
        private Amount m_Amount = null;
        private string m_Language = null;
        private long? m_SequenceNumber = null;
        private bool? m_DisplayAmountFlag = null;

        /// <summary>
        /// Presets NonFinTransaction/InitTransaction. DisplayAmountFlag stays null, so no flag
        /// element is written until it is set.
        /// </summary>
        public Request_InitTransaction() {
            // simple constructor
            FunctionGroup = "NonFinTransaction";
            Function = "InitTransaction";
        }

        /// <summary>
        /// Amount is rebuilt through its copy constructor. The nullable flag and the Language
        /// string are assigned directly.
        /// </summary>
        public Request_InitTransaction(Request_InitTransaction value): base(value){
            // copy constructor
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
            m_SequenceNumber = value.m_SequenceNumber;
            m_Amount = value.m_Amount != null ? new Amount(value.m_Amount) : null;
            m_DisplayAmountFlag = value.m_DisplayAmountFlag;
            m_Language = value.m_Language;
        }

        public Request_InitTransaction(XmlNode node) {
            // tree node constructor
            if (xmlHasAttribute(node, "FunctionGroup")) { // optional
                m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
            }
            if (xmlHasAttribute(node, "Function")) { // optional
                m_Function = xmlGetAttribute(node, "Function");
            }
            if (xmlHasAttribute(node, "SequenceNumber")) { // optional
                m_SequenceNumber = xmlGetAttribute(node, "SequenceNumber").Length>0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0;
            }
            if (xmlHasChild(node, "galtedex:Amount")) {
                m_Amount = new Amount(xmlGetChild(node, "galtedex:Amount"));
            }
            if (xmlHasChild(node, "galtedex:DisplayAmountFlag")) { // optional
                // Only the exact text "1" gives true. The text "0", "true", an empty element or
                // any other text gives false, and an absent element leaves null. Since output
                // writes "1" or "0", values read in any other spelling come back normalized.
                m_DisplayAmountFlag = xmlGetChild(node, "galtedex:DisplayAmountFlag").getTextContent() == "1";
            }
            if (xmlHasChild(node, "galtedex:Language")) { // optional
                m_Language = xmlGetChild(node, "galtedex:Language").getTextContent();
            }
        }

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

        public Amount Amount {
            get { return m_Amount; }
            set { m_Amount = value; }
        }

        public bool? DisplayAmountFlag {
            get { return m_DisplayAmountFlag; }
            set { m_DisplayAmountFlag = value; }
        }

        public string Language {
            get { return m_Language; }
            set { m_Language = value; }
        }

        public override string getFunctionGroup() {
            return m_FunctionGroup;
        }

        public override string getFunction() {
            return m_Function;
        }

        public override long? getSequenceNumber() {
            return m_SequenceNumber;
        }

        /// <summary>
        /// Children follow the order Amount, DisplayAmountFlag, Language after the header
        /// attributes.
        /// </summary>
        public override XmlNode toXmlNode() {
            XmlNode node = new XmlNode("galtedex:Request");

            xmlSetAttribute(node, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");
            if (m_FunctionGroup != null) {
                xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup);
            }
            if (m_Function != null) {
                xmlSetAttribute(node, "Function", m_Function);
            }
            if (m_SequenceNumber != null) {
                xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.Value.ToString());
            }
            if (m_Amount != null) {
                xmlAddChild(node, "galtedex:Amount", m_Amount);
            }
            if (m_DisplayAmountFlag != null) {
                // For a nullable bool, Equals(true) holds only when a value is present and true.
                // The null case is already excluded by the surrounding check, so this branch picks
                // between "1" and "0".
                xmlAddChild(node, "galtedex:DisplayAmountFlag", m_DisplayAmountFlag.Equals(true) ? "1" : "0");
            }
            if (m_Language != null) {
                xmlAddChild(node, "galtedex:Language", m_Language);
            }
            return node;
        }
    }

    /// <summary>
    /// Header-only request like Request_OpenReader, preset to Admin/Deactivate.
    /// </summary>
    public class Request_Deactivate : Message {
        private string m_FunctionGroup = null;
        private string m_Function = null;
        private long? m_SequenceNumber = null;

        public Request_Deactivate() {
            // simple constructor
            FunctionGroup = "Admin";
            Function = "Deactivate";
        }

        public Request_Deactivate(Request_Deactivate value): base(value){
            // copy constructor
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
            m_SequenceNumber = value.m_SequenceNumber;
        }

        /// <summary>
        /// Parses the header the same way as the other header-only requests. An empty
        /// SequenceNumber attribute becomes 0.
        /// </summary>
        public Request_Deactivate(XmlNode node) {
            // tree node constructor
            if (xmlHasAttribute(node, "FunctionGroup")) { // optional
                m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
            }
            if (xmlHasAttribute(node, "Function")) { // optional
                m_Function = xmlGetAttribute(node, "Function");
            }
            if (xmlHasAttribute(node, "SequenceNumber")) { // optional
                m_SequenceNumber = xmlGetAttribute(node, "SequenceNumber").Length>0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0;
            }
        }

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

        public override string getFunctionGroup() {
            return m_FunctionGroup;
        }

        public override string getFunction() {
            return m_Function;
        }

        public override long? getSequenceNumber() {
            return m_SequenceNumber;
        }

        /// <summary>
        /// Emits only the header attributes that are set. A request whose pair was nulled out still
        /// produces a galtedex:Request root with just the namespace declaration.
        /// </summary>
        public override XmlNode toXmlNode() {
            XmlNode node = new XmlNode("galtedex:Request");

            xmlSetAttribute(node, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");
            if (m_FunctionGroup != null) {
                xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup);
            }
            if (m_Function != null) {
                xmlSetAttribute(node, "Function", m_Function);
            }
            if (m_SequenceNumber != null) {
                xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.Value.ToString());
            }
            return node;
        }
    }

    /// <summary>
    /// Header-only request preset to Admin/DccRates, with no fields for the rates themselves.
    /// </summary>
    public class Request_DccRates : Message {
        private string m_FunctionGroup = null;
        private string m_Function = null;
        private long? m_SequenceNumber = null;

        public Request_DccRates() {
            // simple constructor
            FunctionGroup = "Admin";
            Function = "DccRates";
        }

        public Request_DccRates(Request_DccRates value): base(value){
            // copy constructor
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
            m_SequenceNumber = value.m_SequenceNumber;
        }

        /// <summary>
        /// Reads the same three attributes as every header-only request. Any child elements in node
        /// are ignored.
        /// </summary>
        public Request_DccRates(XmlNode node) {
            // tree node constructor
            if (xmlHasAttribute(node, "FunctionGroup")) { // optional
                m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
            }
            if (xmlHasAttribute(node, "Function")) { // optional
                m_Function = xmlGetAttribute(node, "Function");
            }
            if (xmlHasAttribute(node, "SequenceNumber")) { // optional
                m_SequenceNumber = xmlGetAttribute(node, "SequenceNumber").Length>0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0;
            }
        }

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

        public override string getFunctionGroup() {
            return m_FunctionGroup;
        }

        public override string getFunction() {
            return m_Function;
        }

        public override long? getSequenceNumber() {
            return m_SequenceNumber;
        }

        /// <summary>
        /// Serialization mirrors the node constructor, so parsing and writing back keeps the three
        /// attributes. The exception is an empty SequenceNumber, which comes back as "0".
        /// </summary>
        public override XmlNode toXmlNode() {
            XmlNode node = new XmlNode("galtedex:Request");

            xmlSetAttribute(node, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");
            if (m_FunctionGroup != null) {
                xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup);
            }
            if (m_Function != null) {
                xmlSetAttribute(node, "Function", m_Function);
            }
            if (m_SequenceNumber != null) {
                xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.Value.ToString());
            }
            return node;
        }
    }

    /// <summary>
    /// Header-only request preset to Status/ApplicationInformation. It is the only type here in the
    /// Status group.
    /// </summary>
    public class Request_ApplicationInformation : Message {
        private string m_FunctionGroup = null;
        private string m_Function = null;
        private long? m_SequenceNumber = null;

        public Request_ApplicationInformation() {
            // simple constructor
            FunctionGroup = "Status";
            Function = "ApplicationInformation";
        }

        public Request_ApplicationInformation(Request_ApplicationInformation value): base(value){
            // copy constructor
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
            m_SequenceNumber = value.m_SequenceNumber;
        }

        /// <summary>
        /// A missing Function attribute leaves it null, which differs from the
        /// "ApplicationInformation" value the parameterless constructor would give.
        /// </summary>
        public Request_ApplicationInformation(XmlNode node) {
            // tree node constructor
            if (xmlHasAttribute(node, "FunctionGroup")) { // optional
                m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
            }
            if (xmlHasAttribute(node, "Function")) { // optional
                m_Function = xmlGetAttribute(node, "Function");
            }
            if (xmlHasAttribute(node, "SequenceNumber")) { // optional
                m_SequenceNumber = xmlGetAttribute(node, "SequenceNumber").Length>0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0;
            }
        }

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

        public override string getFunctionGroup() {
            return m_FunctionGroup;
        }

        public override string getFunction() {
            return m_Function;
        }

        public override long? getSequenceNumber() {
            return m_SequenceNumber;
        }

        /// <summary>
        /// Same header-only serialization as the other Admin and Status requests, built under the
        /// shared galtedex:Request root.
        /// </summary>
        public override XmlNode toXmlNode() {
            XmlNode node = new XmlNode("galtedex:Request");

            xmlSetAttribute(node, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");
            if (m_FunctionGroup != null) {
                xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup);
            }
            if (m_Function != null) {
                xmlSetAttribute(node, "Function", m_Function);
            }
            if (m_SequenceNumber != null) {
                xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.Value.ToString());
            }
            return node;
        }
    }

    /// <summary>
    /// Admin request that adds one optional child element, UsrId, to the usual header.
    /// </summary>
    public class Request_Activate : Message {
        private string m_FunctionGroup = null;
        private string m_Function = null;
        private long? m_SequenceNumber = null;
        private long? m_UsrId = null;

        public Request_Activate() {
            // simple constructor
            FunctionGroup = "Admin";
            Function = "Activate";
        }

        /// <summary>
        /// All four fields are strings or nullable numbers, so assignment gives an independent copy
        /// of this class's own state.
        /// </summary>
        public Request_Activate(Request_Activate value): base(value){
            // copy constructor
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
            m_SequenceNumber = value.m_SequenceNumber;
            m_UsrId = value.m_UsrId;
        }

        public Request_Activate(XmlNode node) {
            // tree node constructor
            if (xmlHasAttribute(node, "FunctionGroup")) { // optional
                m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
            }
            if (xmlHasAttribute(node, "Function")) { // optional
                m_Function = xmlGetAttribute(node, "Function");
            }
            if (xmlHasAttribute(node, "SequenceNumber")) { // optional
                m_SequenceNumber = xmlGetAttribute(node, "SequenceNumber").Length>0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0;
            }
            if (xmlHasChild(node, "galtedex:UsrId")) { // optional
                // UsrId comes from element text. Empty text gives 0, and text that is not a number
                // or is out of range throws from Convert.ToInt64.
                m_UsrId = xmlGetChild(node, "galtedex:UsrId").getTextContent().Length>0 ? Convert.ToInt64(xmlGetChild(node, "galtedex:UsrId").getTextContent()) : 0;
            }
        }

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

        public long? UsrId {
            get { return m_UsrId; }
            set { m_UsrId = value; }
        }

        public override string getFunctionGroup() {
            return m_FunctionGroup;
        }

        public override string getFunction() {
            return m_Function;
        }

        public override long? getSequenceNumber() {
            return m_SequenceNumber;
        }

        /// <summary>
        /// The header attributes are set first, then UsrId is appended as the only child, as in
        /// Request_Purchase.
        /// </summary>
        public override XmlNode toXmlNode() {
            XmlNode node = new XmlNode("galtedex:Request");

            xmlSetAttribute(node, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");
            if (m_FunctionGroup != null) {
                xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup);
            }
            if (m_Function != null) {
                xmlSetAttribute(node, "Function", m_Function);
            }
            if (m_SequenceNumber != null) {
                xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.Value.ToString());
            }
            if (m_UsrId != null) {
                xmlAddChild(node, "galtedex:UsrId", m_UsrId.Value.ToString());
            }
            return node;
        }
    }

    /// <summary>
    /// Notification with only the operation pair. It has no sequence number field and does not
    /// override getSequenceNumber, so calls through Message get the base implementation.
    /// </summary>
    public class Notification_HoldCommit : Message {
        private string m_FunctionGroup = null;
        private string m_Function = null;

        /// <summary>
        /// Presets NonFinTransaction/HoldCommit. This is the same group as Request_InitTransaction
        /// but a different Function.
        /// </summary>
        public Notification_HoldCommit() {
            // simple constructor
            FunctionGroup = "NonFinTransaction";
            Function = "HoldCommit";
        }

        public Notification_HoldCommit(Notification_HoldCommit value): base(value){
            // copy constructor
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
        }

        /// <summary>
        /// Only the two header attributes are read. A SequenceNumber attribute on the node, if any,
        /// is ignored because this type has no field for it.
        /// </summary>
        public Notification_HoldCommit(XmlNode node) {
            // tree node constructor
            if (xmlHasAttribute(node, "FunctionGroup")) { // optional
                m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
            }
            if (xmlHasAttribute(node, "Function")) { // optional
                m_Function = xmlGetAttribute(node, "Function");
            }
        }

        public string FunctionGroup {
            get { return m_FunctionGroup; }
            set { m_FunctionGroup = value; }
        }

        public string Function {
            get { return m_Function; }
            set { m_Function = value; }
        }

        public override string getFunctionGroup() {
            return m_FunctionGroup;
        }

        public override string getFunction() {
            return m_Function;
        }

        /// <summary>
        /// The root element is galtedex:Notification, the only notification root built in this
        /// file. It carries at most the namespace declaration and the two operation attributes.
        /// </summary>
        public override XmlNode toXmlNode() {
            XmlNode node = new XmlNode("galtedex:Notification");

            xmlSetAttribute(node, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");
            if (m_FunctionGroup != null) {
                xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup);
            }
            if (m_Function != null) {
                xmlSetAttribute(node, "Function", m_Function);
            }
            return node;
        }
    }
}

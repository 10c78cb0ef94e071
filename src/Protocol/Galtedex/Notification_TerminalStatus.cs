/*
 * Represents a terminal status notification: a galtedex:Notification element with FunctionGroup
 * and Function as attributes and the status fields as optional child elements. The default
 * constructor presets the Status/TerminalStatus pair. The XML constructor takes both values from
 * the incoming attributes and leaves them null if they are absent. Status values stay as raw text,
 * the two flags are nullable booleans carried as "1" or "0", and DisplayContent and CardData are
 * nested containers that their own classes parse and write. Each optional member is written only
 * when it is non-null, so null means "not sent", not false or empty.
 */
using System.Xml;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class Notification_TerminalStatus : Message
    {
        private string m_FunctionGroup;
        private string m_Function;
        private DisplayContent m_DisplayContent;
        private string m_CardReaderStatus;
        private string m_TransactionStatus;
        private string m_ConnectionStatus;
        private string m_ManagementStatus;
        private string m_SleepModeStatus;
        private CardData m_CardData;
        /// <summary>
        /// Three states: null when the child element was absent, otherwise true or false.
        /// </summary>
        private bool? m_ReceiptInformation = null;
        private bool? m_SwUpdateAvailable = null;

        public Notification_TerminalStatus()
        {
            FunctionGroup = "Status";
            Function = "TerminalStatus";
        }

        /// <summary>
        /// The nested DisplayContent and CardData are cloned through their own copy constructors,
        /// so the copy shares no mutable objects with the source. Strings and nullable booleans can
        /// be assigned directly.
        /// </summary>
        public Notification_TerminalStatus(Notification_TerminalStatus value) : base(value)
        {
                this.m_FunctionGroup = value.m_FunctionGroup;
                this.m_Function = value.m_Function;
                this.m_DisplayContent = (value.m_DisplayContent != null) ? new DisplayContent(value.m_DisplayContent) : null;
                this.m_CardReaderStatus = value.m_CardReaderStatus;
                this.m_TransactionStatus = value.m_TransactionStatus;
                this.m_ConnectionStatus = value.m_ConnectionStatus;
                this.m_ManagementStatus = value.m_ManagementStatus;
                this.m_SleepModeStatus = value.m_SleepModeStatus;
                this.m_ReceiptInformation = value.m_ReceiptInformation;
                this.m_CardData = (value.m_CardData != null) ? new CardData(value.m_CardData) : null;
                this.m_SwUpdateAvailable = value.m_SwUpdateAvailable;
        }

        /// <summary>
        /// Each child is read only when present, so a missing element leaves its field null. Unlike
        /// the default constructor, no group or function is preset here.
        /// </summary>
        public Notification_TerminalStatus(XmlNode node)
        {
            if (xmlHasAttribute(node, "FunctionGroup")) m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
            if (xmlHasAttribute(node, "Function")) m_Function = xmlGetAttribute(node, "Function");
            if (xmlHasChild(node, "galtedex:DisplayContent")) m_DisplayContent = new DisplayContent(xmlGetChild(node, "galtedex:DisplayContent"));
            if (xmlHasChild(node, "galtedex:CardReaderStatus")) m_CardReaderStatus = xmlGetChild(node, "galtedex:CardReaderStatus").getTextContent();
            if (xmlHasChild(node, "galtedex:TransactionStatus")) m_TransactionStatus = xmlGetChild(node, "galtedex:TransactionStatus").getTextContent();
            if (xmlHasChild(node, "galtedex:ConnectionStatus")) m_ConnectionStatus = xmlGetChild(node, "galtedex:ConnectionStatus").getTextContent();
            if (xmlHasChild(node, "galtedex:ManagementStatus")) m_ManagementStatus = xmlGetChild(node, "galtedex:ManagementStatus").getTextContent();
            if (xmlHasChild(node, "galtedex:SleepModeStatus")) m_SleepModeStatus = xmlGetChild(node, "galtedex:SleepModeStatus").getTextContent();
            // Only the exact text "1" gives true. "0", "true" and an empty element all give false.
            if (xmlHasChild(node, "galtedex:ReceiptInformation")) m_ReceiptInformation=(xmlGetChild(node, "galtedex:ReceiptInformation").getTextContent() == "1");
            if (xmlHasChild(node, "galtedex:CardData")) m_CardData = new CardData(xmlGetChild(node, "galtedex:CardData"));
            // Parsed the same way as ReceiptInformation: "1" means true and any other text means
            // false.
            if (xmlHasChild(node, "galtedex:SwUpdateAvailable")) m_SwUpdateAvailable=(xmlGetChild(node, "galtedex:SwUpdateAvailable").getTextContent() == "1");
        }

        public string FunctionGroup
        {
            get { return this.m_FunctionGroup; }
            set { this.m_FunctionGroup = value; }
        }

        public string Function
        {
            get { return this.m_Function; }
            set { this.m_Function = value; }
        }

        public DisplayContent DisplayContent
        {
            get { return this.m_DisplayContent; }
            set { this.m_DisplayContent = value; }
        }

        public string CardReaderStatus
        {
            get { return this.m_CardReaderStatus; }
            set { this.m_CardReaderStatus = value; }
        }

        public string TransactionStatus
        {
            get { return this.m_TransactionStatus; }
            set { this.m_TransactionStatus = value; }
        }

        public string ConnectionStatus
        {
            get { return this.m_ConnectionStatus; }
            set { this.m_ConnectionStatus = value; }
        }

        public string ManagementStatus
        {
            get { return this.m_ManagementStatus; }
            set { this.m_ManagementStatus = value; }
        }

        public string SleepModeStatus
        {
            get { return this.m_SleepModeStatus; }
            set { this.m_SleepModeStatus = value; }
        }

        public bool? ReceiptInformation
        {
            get { return this.m_ReceiptInformation; }
            set { this.m_ReceiptInformation = value; }
        }

        public CardData CardData
        {
            get { return this.m_CardData; }
            set { this.m_CardData = value; }
        }

        public bool? SwUpdateAvailable
        {
            get { return this.m_SwUpdateAvailable; }
            set { this.m_SwUpdateAvailable = value; }
        }

        /// <summary>
        /// Returns the stored field, so a notification parsed without a FunctionGroup attribute
        /// reports null here.
        /// </summary>
        public override string getFunctionGroup()
        {
            return m_FunctionGroup;
        }

        public override string getFunction()
        {
            return m_Function;
        }

        /// <summary>
        /// The namespace declaration is set on every notification before any other attribute.
        /// Children are added in the order of the statements below, not in the order they had in
        /// any parsed input.
        /// </summary>
        public override XmlNode toXmlNode()
        {
            XmlNode node = new XmlNode("galtedex:Notification");
            xmlSetAttribute(node, "xmlns:galtedex", "http://www.terminal-protocol.example/");

            if (m_FunctionGroup != null) xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup);
            if (m_Function != null) xmlSetAttribute(node, "Function", m_Function);
            if (m_DisplayContent != null) xmlAddChild(node, "galtedex:DisplayContent", m_DisplayContent);
            if (m_CardReaderStatus != null) xmlAddChild(node, "galtedex:CardReaderStatus", m_CardReaderStatus);
            if (m_TransactionStatus != null) xmlAddChild(node, "galtedex:TransactionStatus", m_TransactionStatus);
            if (m_ConnectionStatus != null) xmlAddChild(node, "galtedex:ConnectionStatus", m_ConnectionStatus);
            if (m_ManagementStatus != null) xmlAddChild(node, "galtedex:ManagementStatus", m_ManagementStatus);
            if (m_SleepModeStatus != null) xmlAddChild(node, "galtedex:SleepModeStatus", m_SleepModeStatus);
            // Writes the flag as "1" or "0", the same encoding the XML constructor reads, so both
            // true and false survive a round trip.
            if (m_ReceiptInformation != null) xmlAddChild(node, "galtedex:ReceiptInformation", ((m_ReceiptInformation==true)?"1":"0") );
            if (m_CardData != null) xmlAddChild(node, "galtedex:CardData", m_CardData);
            if (m_SwUpdateAvailable != null) xmlAddChild(node, "galtedex:SwUpdateAvailable", ((m_SwUpdateAvailable==true)?"1":"0") );
            return node;
        }

    }
}

/*
 * Holds the terminal's answer to a status request and converts it to and from an XML element. The
 * XmlNode constructor reads the header attributes and the optional galtedex child elements into
 * fields that stay null when absent. toXmlNode writes back only the non-null fields, so members
 * missing on input stay missing on output. The copy constructor duplicates the nested
 * DisplayContent and CardData so the copy does not share them. The getFunctionGroup, getFunction
 * and getSequenceNumber overrides report the same fields that the matching properties set.
 */
using System;


namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    /// This message is sent by the payment terminal as response on the request TERMINAL_STATUS. It contains information about
    /// the status of the terminal.
    public class Response_TerminalStatus
        : Message
    {
        //--------------------------------------------------------------------
        //  data members
        //--------------------------------------------------------------------
        private string m_FunctionGroup;
        private string m_Function;
        /// <summary>
        /// Null means the attribute was not received. An empty attribute is read as 0, not null, so
        /// the two cases can be told apart only before the value is written out again.
        /// </summary>
        private Nullable<Int64> m_SequenceNumber = null;
        private Nullable<Int64> m_ResultCode = null;
        private Nullable<DateTime> m_TimeStamp = null;

        /// <summary>
        /// DisplayContent and CardData are reference types. The copy constructor clones them, but
        /// the property setters store whatever reference they are given.
        /// </summary>
        private DisplayContent m_DisplayContent;
        private string m_CardReaderStatus;
        private string m_TransactionStatus;
        private string m_ConnectionStatus;
        private string m_ManagementStatus;
        private string m_SleepModeStatus;
        /// <summary>
        /// Three states: null when the element was not received, otherwise true only for the text
        /// "1".
        /// </summary>
        private Nullable<bool> m_ReceiptInformation;
        private CardData m_CardData;
        private Nullable<bool> m_SwUpdateAvailable;


        //--------------------------------------------------------------------
        //  c'tors
        //--------------------------------------------------------------------
        public Response_TerminalStatus(): base()
        {
			//set 'default'-values.
			this.FunctionGroup = "Status";
			// Only this constructor presets these two values. The XmlNode constructor leaves them
			// null when the attributes are missing, and toXmlNode then omits them.
			this.Function = "TerminalStatus";
        }
        public Response_TerminalStatus(Response_TerminalStatus value): base( value )
        {
            // Strings and nullable value types are immutable or copied by value, so plain
            // assignment already gives an independent copy.
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
            m_SequenceNumber = value.m_SequenceNumber;
            m_ResultCode = value.m_ResultCode;
            m_TimeStamp = value.m_TimeStamp;

            // Cloning rather than sharing the reference means later edits to this copy's
            // DisplayContent do not reach the source message.
            m_DisplayContent = (value.m_DisplayContent != null) ? new DisplayContent(value.m_DisplayContent) : null; //can be null..
            m_CardReaderStatus = value.m_CardReaderStatus;
            m_TransactionStatus = value.m_TransactionStatus;
            m_ConnectionStatus = value.m_ConnectionStatus;
            m_ManagementStatus = value.m_ManagementStatus;
            m_SleepModeStatus = value.m_SleepModeStatus;
            m_ReceiptInformation = value.m_ReceiptInformation;
            m_CardData = (value.m_CardData != null) ? new CardData(value.m_CardData) : null; //can be null ..
			m_SwUpdateAvailable = value.m_SwUpdateAvailable;
        }
        public Response_TerminalStatus(XmlNode node): base()
        {
			// Each attribute is read only when present, so a missing one keeps the field's initial
			// null.
			if (xmlHasAttribute(node, "FunctionGroup")) {
	            m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
			}
			if (xmlHasAttribute(node, "Function")) {
	            m_Function = xmlGetAttribute(node, "Function");
			}
			if (xmlHasAttribute(node, "SequenceNumber")) {
				// An empty attribute becomes 0 rather than null; for example SequenceNumber=""
				// yields 0, and toXmlNode then writes "0". Convert.ToInt64 throws FormatException
				// on non-numeric text and OverflowException outside the Int64 range.
				m_SequenceNumber = ((xmlGetAttribute(node,"SequenceNumber").Length>0) 
					? Convert.ToInt64(xmlGetAttribute(node,"SequenceNumber")) : 0);
			}
			if (xmlHasAttribute(node, "ResultCode")) {
				m_ResultCode = ((xmlGetAttribute(node,"ResultCode").Length>0) 
					? Convert.ToInt64(xmlGetAttribute(node,"ResultCode")) : 0);
			}
			if (xmlHasAttribute(node, "TimeStamp")) {
				// toXmlNode uses the same format pattern, so a parsed time stamp is written back
				// in the same layout.
				m_TimeStamp = GetDTfromString("yyyyMMdd'T'HHmmssZ", 
					xmlGetAttribute(node,"TimeStamp"));
			}

			// Child names carry the galtedex prefix, which matches the prefix that toXmlNode
			// declares on the root element.
			if (xmlHasChild(node, "galtedex:DisplayContent")) {
				m_DisplayContent = new DisplayContent(xmlGetChild(node,"galtedex:DisplayContent"));
			}
			if (xmlHasChild(node, "galtedex:CardReaderStatus")) {
				// The status texts are stored exactly as received, with no check against a set of
				// allowed values.
				m_CardReaderStatus = xmlGetChild(node,"galtedex:CardReaderStatus").getTextContent();
			}
			if (xmlHasChild(node, "galtedex:TransactionStatus")) {
				m_TransactionStatus = xmlGetChild(node,"galtedex:TransactionStatus").getTextContent();
			}
			if (xmlHasChild(node, "galtedex:ConnectionStatus")) {
				m_ConnectionStatus = xmlGetChild(node,"galtedex:ConnectionStatus").getTextContent();
			}
			if (xmlHasChild(node, "galtedex:ManagementStatus")) {
				m_ManagementStatus = xmlGetChild(node,"galtedex:ManagementStatus").getTextContent();
			}
			if (xmlHasChild(node, "galtedex:SleepModeStatus")) {
				m_SleepModeStatus = xmlGetChild(node,"galtedex:SleepModeStatus").getTextContent();
			}
			if (xmlHasChild(node, "galtedex:ReceiptInformation")) {
				// Only the exact text "1" gives true. "0", "true" or "1 " with a trailing space
				// all give false.
				m_ReceiptInformation = (xmlGetChild(node,"galtedex:ReceiptInformation").getTextContent() == "1");
			}
			if (xmlHasChild(node, "galtedex:CardData")) {
				m_CardData = new CardData(xmlGetChild(node,"galtedex:CardData"));
			}
			if (xmlHasChild(node, "galtedex:SwUpdateAvailable")) {
				m_SwUpdateAvailable = (xmlGetChild(node,"galtedex:SwUpdateAvailable").getTextContent() == "1");
			}
        }

        //--------------------------------------------------------------------
        //  data members' properties
        //--------------------------------------------------------------------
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
        public Nullable<Int64> SequenceNumber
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
        public Nullable<Int64> ResultCode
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
        public DisplayContent DisplayContent
        {
            get
            {
                return m_DisplayContent;
            }
            set
            {
                m_DisplayContent = value;
			}
        }
        public string CardReaderStatus
        {
            get
            {
                return m_CardReaderStatus;
            }
            set
            {
                m_CardReaderStatus = value;
			}
        }
        public string TransactionStatus
        {
            get
            {
                return m_TransactionStatus;
            }
            set
            {
                m_TransactionStatus = value;
			}
        }
        public string ConnectionStatus
        {
            get
            {
                return m_ConnectionStatus;
            }
            set
            {
                m_ConnectionStatus = value;
			}
        }
        public string ManagementStatus
        {
            get
            {
                return m_ManagementStatus;
            }
            set
            {
                m_ManagementStatus = value;
			}
        }
        public string SleepModeStatus
        {
            get
            {
                return m_SleepModeStatus;
            }
            set
            {
                m_SleepModeStatus = value;
			}
        }
        public Nullable<bool> ReceiptInformation
        {
            get
            {
                return m_ReceiptInformation;
            }
            set
            {
                m_ReceiptInformation = value;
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
        public Nullable<bool> SwUpdateAvailable
        {
            get
            {
                return m_SwUpdateAvailable;
            }
            set
            {
                m_SwUpdateAvailable = value;
			}
        }


        //--------------------------------------------------------------------
        //  methods
        //--------------------------------------------------------------------
        public override string getFunctionGroup ()
		{
			// These base-type accessors read the same fields as the FunctionGroup, Function and
			// SequenceNumber properties, so setting a property changes what they return.
			return m_FunctionGroup;
		}
		public override string getFunction ()
		{
			return m_Function;
		}
		public override Nullable<Int64> getSequenceNumber()
		{
			return m_SequenceNumber;
		}
        public override XmlNode toXmlNode()
        {
			// The root element is always galtedex:Response, and it declares the galtedex prefix
			// for itself and for every child added below.
			XmlNode node = new XmlNode("galtedex:Response");
			xmlSetAttribute (node, "xmlns:galtedex", "http://www.terminal-vendor.example/");

			// Each member is emitted only when non-null, so an object built by the XmlNode
			// constructor gains no extra attributes or elements on the way out. Output order is
			// fixed by this method, not by the order of the input.
			if (m_FunctionGroup != null) {
				xmlSetAttribute (node, "FunctionGroup", m_FunctionGroup);
			}
			if (m_Function != null) {
				xmlSetAttribute (node, "Function", m_Function);
			}
			if (m_SequenceNumber != null) {
				xmlSetAttribute (node, "SequenceNumber", m_SequenceNumber.Value.ToString());
			}
			if (m_ResultCode != null) {
				xmlSetAttribute (node, "ResultCode", m_ResultCode.Value.ToString());
			}
			if (m_TimeStamp != null) {
				xmlSetAttribute (node, "TimeStamp", SetStringfromDT("yyyyMMdd'T'HHmmssZ", m_TimeStamp.Value));
			}

			if (m_DisplayContent != null) {
				// Nested containers are passed to xmlAddChild as objects, while the status members
				// below are passed as text.
				xmlAddChild (node, "galtedex:DisplayContent", m_DisplayContent);
			}
			if (m_CardReaderStatus != null) {
				xmlAddChild (node, "galtedex:CardReaderStatus", m_CardReaderStatus);
			}
			if (m_TransactionStatus != null) {
				xmlAddChild (node, "galtedex:TransactionStatus", m_TransactionStatus);
			}
			if (m_ConnectionStatus != null) {
				xmlAddChild (node, "galtedex:ConnectionStatus", m_ConnectionStatus);
			}
			if (m_ManagementStatus != null) {
				xmlAddChild (node, "galtedex:ManagementStatus", m_ManagementStatus);
			}
			if (m_SleepModeStatus != null) {
				xmlAddChild (node, "galtedex:SleepModeStatus", m_SleepModeStatus);
			}
			if (m_ReceiptInformation != null) {
				// Booleans are written as "1" or "0", the form the XmlNode constructor parses
				// back, so both true and false survive a round trip.
				xmlAddChild (node, "galtedex:ReceiptInformation", m_ReceiptInformation.Value ? "1" : "0");
			}
			if (m_CardData != null) {
				xmlAddChild (node, "galtedex:CardData", m_CardData);
			}
			if (m_SwUpdateAvailable != null) {
				xmlAddChild (node, "galtedex:SwUpdateAvailable", m_SwUpdateAvailable.Value ? "1" : "0");
			}

            return node;
        }

    }
}

namespace SOLVEFEN.TimApi.Protocol.Galtedex {
	/// <summary>
	/// Response_Activate
	/// </summary>
	public class Response_Activate : Message
	{
		/// <summary>
		/// Reply to Activate. It is written as galtedex:Response, not galtedex:Request. Every field
		/// starts null and is written only when set.
		/// </summary>
		private string m_FunctionGroup = null;
		private string m_Function = null;
		private PrintData m_PrintData = null;
		private long? m_SequenceNumber = null;
		private long? m_ResultCode = null;
		private System.DateTime? m_TimeStamp = null;
		private long? m_ActSeqCounter = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public Response_Activate() {

			// Set static properties
			this.FunctionGroup = "Admin";
			this.Function = "Activate";

		}

		/// <summary>
		/// Copy Constructor
		/// </summary>
		public Response_Activate(Response_Activate value)  : base(value)  {

			// Copy primitives.
			this.m_FunctionGroup = value.m_FunctionGroup;
			this.m_Function = value.m_Function;
			this.m_SequenceNumber = value.m_SequenceNumber;
			this.m_ResultCode = value.m_ResultCode;
			this.m_TimeStamp = value.m_TimeStamp;
            // Nullable value types and the DateTime are copied by assignment. Only PrintData needs
            // a clone.
            this.m_ActSeqCounter = value.m_ActSeqCounter;

			// Create child copies.
			this.m_PrintData = value.m_PrintData != null ? new PrintData(value.m_PrintData) : null;

		}

		/// <summary>
		/// Constructor reading the object from an XmlNode.
		/// </summary>
		public Response_Activate(XmlNode node) {

			// Read attributes
			if (this.xmlHasAttribute(node, "FunctionGroup")) {
				this.m_FunctionGroup = this.xmlGetAttribute(node, "FunctionGroup");
			}
			if (this.xmlHasAttribute(node, "Function")) {
				this.m_Function = this.xmlGetAttribute(node, "Function");
			}
			if (this.xmlHasAttribute(node, "SequenceNumber")) {
				string sequenceNumber = this.xmlGetAttribute(node, "SequenceNumber");
				this.m_SequenceNumber = sequenceNumber.Length > 0 ? System.Convert.ToInt64(sequenceNumber) : 0L;
			}
			if (this.xmlHasAttribute(node, "ResultCode")) {
				string resultCode = this.xmlGetAttribute(node, "ResultCode");
				// Same rule as SequenceNumber: an empty attribute reads as result code 0, not as
				// absent. Non-numeric text throws.
				this.m_ResultCode = resultCode.Length > 0 ? System.Convert.ToInt64(resultCode) : 0L;
			}
			if (this.xmlHasAttribute(node, "TimeStamp")) {
				// The pattern must match the one used in toXmlNode so that a timestamp written
				// here parses back.
				this.m_TimeStamp = GetDTfromString("yyyyMMdd'T'HHmmssZ", this.xmlGetAttribute(node, "TimeStamp"));
			}

			// Read child containers
			if (this.xmlHasChild(node, "galtedex:PrintData")) {
				this.m_PrintData = new PrintData(this.xmlGetChild(node, "galtedex:PrintData"));
			}
			if (this.xmlHasChild(node, "galtedex:ActSeqCounter")) {
				// ActSeqCounter is read from element text, not from an attribute. Empty text gives
				// 0 and an absent element leaves null.
				string actSeqCounter = this.xmlGetChild(node, "galtedex:ActSeqCounter").getTextContent();
				this.m_ActSeqCounter = actSeqCounter.Length > 0 ? System.Convert.ToInt64(actSeqCounter) : 0L;
			}

		}

		#region Properties
		/// <summary>
		/// FunctionGroup
		/// </summary>
		public string FunctionGroup {
			get { return this.m_FunctionGroup; }
			set { this.m_FunctionGroup = value; }
		}

		/// <summary>
		/// Function
		/// </summary>
		public string Function {
			get { return this.m_Function; }
			set { this.m_Function = value; }
		}

		/// <summary>
		/// SequenceNumber
		/// </summary>
		public long? SequenceNumber {
			get { return this.m_SequenceNumber; }
			set { this.m_SequenceNumber = value; }
		}

		/// <summary>
		/// ResultCode
		/// </summary>
		public long? ResultCode
		{
			get { return this.m_ResultCode; }
			set { this.m_ResultCode = value; }
		}

		/// <summary>
		/// TimeStamp
		/// </summary>
		public System.DateTime? TimeStamp
		{
			get { return this.m_TimeStamp; }
			set { this.m_TimeStamp = value; }
		}

		/// <summary>
		/// PrintData
		/// </summary>
		public PrintData PrintData {
			get { return this.m_PrintData; }
			set { this.m_PrintData = value; }
		}

		/// <summary>
		/// ActSeqCounter
		/// </summary>
		public long? ActSeqCounter
		{
			get { return this.m_ActSeqCounter; }
			set { this.m_ActSeqCounter = value; }
		}

		#endregion

		/// <summary>
		/// Get the functionGroup of the message.
		/// </summary>
		/// <returns>The current value</returns>
		public override string getFunctionGroup() { return this.m_FunctionGroup; }

		/// <summary>
		/// Get the function of the message.
		/// </summary>
		/// <returns>The current value</returns>
		public override string getFunction() { return this.m_Function; }

		/// <summary>
		/// Get the sequence number of the message.
		/// </summary>
		/// <returns>The current value</returns>
		public override long? getSequenceNumber() { return this.m_SequenceNumber; }

		/// <summary>
		/// Serialize the object into an XmlNode representation.
		/// </summary>
		/// <returns>Contents of this object as an XmlNode</returns>
		public override XmlNode toXmlNode() {

			// Build node
			XmlNode node = new XmlNode("galtedex:Response");
			// The prefix is declared on the root so that it resolves for the root and for the
			// PrintData and ActSeqCounter children.
			this.xmlSetAttribute(node, "xmlns:galtedex", "http://www.terminal-protocol.example/");
			// Add attributes
			if (this.m_FunctionGroup != null) {
				this.xmlSetAttribute(node, "FunctionGroup", this.m_FunctionGroup);
			}
			if (this.m_Function != null) {
				this.xmlSetAttribute(node, "Function", this.m_Function);
			}
			if (this.m_SequenceNumber.HasValue) {
				this.xmlSetAttribute(node, "SequenceNumber", this.m_SequenceNumber.Value.ToString());
			}
			if (this.m_ResultCode.HasValue) {
				this.xmlSetAttribute(node, "ResultCode", this.m_ResultCode.Value.ToString());
			}
			if (this.m_TimeStamp.HasValue) {
				// Keep this pattern identical to the one in the XML constructor, or round trips of
				// TimeStamp break.
				this.xmlSetAttribute(node, "TimeStamp",  SetStringfromDT("yyyyMMdd'T'HHmmssZ", this.m_TimeStamp.Value));
			}

			// Add child containers
			if (this.m_PrintData != null) {
				this.xmlAddChild(node, "galtedex:PrintData", this.m_PrintData);
			}
			if (this.m_ActSeqCounter.HasValue) {
				// Written as a text child, matching how the XML constructor reads ActSeqCounter.
				this.xmlAddChild(node, "galtedex:ActSeqCounter", this.m_ActSeqCounter.Value.ToString());
			}

			return node;

		}
	}
}

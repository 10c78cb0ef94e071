namespace SOLVEFEN.TimApi.Protocol.Galtedex {
	/// <summary>
	/// Request_ReceiptRequest
	/// </summary>
	public class Request_ReceiptRequest : Message
	{
		private string m_FunctionGroup = null;
		private string m_Function = null;
		private string m_ReceiptRequestType = null;
		private long? m_SequenceNumber = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public Request_ReceiptRequest() {

			// Set static properties
			this.FunctionGroup = "Admin";
			// Only this constructor fixes the group and function. The copy and XmlNode
			// constructors take whatever the source holds, leaving both null when the attributes
			// are absent, and then toXmlNode omits them.
			this.Function = "ReceiptRequest";

		}

		/// <summary>
		/// Copy Constructor
		/// </summary>
		public Request_ReceiptRequest(Request_ReceiptRequest value)  : base(value)  {

			// Copy primitives.
			this.m_FunctionGroup = value.m_FunctionGroup;
			this.m_Function = value.m_Function;
			this.m_SequenceNumber = value.m_SequenceNumber;
			this.m_ReceiptRequestType = value.m_ReceiptRequestType;

		}

		/// <summary>
		/// Constructor reading the object from an XmlNode.
		/// </summary>
		public Request_ReceiptRequest(XmlNode node) {

			// Read attributes
			if (this.xmlHasAttribute(node, "FunctionGroup")) {
				this.m_FunctionGroup = this.xmlGetAttribute(node, "FunctionGroup");
			}
			if (this.xmlHasAttribute(node, "Function")) {
				this.m_Function = this.xmlGetAttribute(node, "Function");
			}
			if (this.xmlHasAttribute(node, "SequenceNumber")) {
				string sequenceNumber = this.xmlGetAttribute(node, "SequenceNumber");
				// An empty SequenceNumber reads as 0 rather than null, so it is written back as
				// "0". Non-numeric text makes Convert.ToInt64 throw FormatException.
				this.m_SequenceNumber = sequenceNumber.Length > 0 ? System.Convert.ToInt64(sequenceNumber) : 0L;
			}

			// Read simple value nodes
			if (this.xmlHasChild(node, "galtedex:ReceiptRequestType")) {
				// ReceiptRequestType is carried as a child element's text, not as an attribute.
				// toXmlNode writes it back the same way.
				this.m_ReceiptRequestType = this.xmlGetChild(node, "galtedex:ReceiptRequestType").getTextContent();
			}

		}

		#region Properties
		/// <summary>
		/// FunctionGroup
		/// </summary>
		public string FunctionGroup {
			// getFunctionGroup returns this same field, so assigning here also changes what the
			// message reports.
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
		/// ReceiptRequestType
		/// </summary>
		public string ReceiptRequestType {
			get { return this.m_ReceiptRequestType; }
			set { this.m_ReceiptRequestType = value; }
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
			XmlNode node = new XmlNode("galtedex:Request");
			// Declares the galtedex prefix on each serialised request, because the element and its
			// ReceiptRequestType child are named with that prefix.
			this.xmlSetAttribute(node, "xmlns:galtedex", "http://www.terminal-protocol.example/");
			// Add attributes
			if (this.m_FunctionGroup != null) {
				this.xmlSetAttribute(node, "FunctionGroup", this.m_FunctionGroup);
			}
			if (this.m_Function != null) {
				this.xmlSetAttribute(node, "Function", this.m_Function);
			}
			// A null SequenceNumber leaves the attribute out entirely rather than writing 0.
			if (this.m_SequenceNumber.HasValue) {
				this.xmlSetAttribute(node, "SequenceNumber", this.m_SequenceNumber.Value.ToString());
			}

			// Add simple value nodes
			if (this.m_ReceiptRequestType != null) {
				this.xmlAddChild(node, "galtedex:ReceiptRequestType", this.m_ReceiptRequestType);
			}

			return node;

		}
	}
}

namespace SOLVEFEN.TimApi.Protocol.Galtedex {
	/// <summary>
	/// Request_ShowDialog
	/// </summary>
	public class Request_ShowDialog : Message
	{
		/// <summary>
		/// Every field starts null and is written only when set. A default-constructed dialog
		/// therefore sends just its group and function.
		/// </summary>
		private string m_FunctionGroup = null;
		private string m_Function = null;
		private ResourceParameterList m_ResourceParameterList = null;
		private ResourceData m_ResourceData = null;
		private BrandBar m_BrandBar = null;
		private long? m_SequenceNumber = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public Request_ShowDialog() {

			// Set static properties
			this.FunctionGroup = "Dialog";
			// The XML constructor skips these defaults, so a parsed node keeps only what its XML
			// held.
			this.Function = "ShowDialog";

		}

		/// <summary>
		/// Copy Constructor
		/// </summary>
		public Request_ShowDialog(Request_ShowDialog value)  : base(value)  {

			// Copy primitives.
			this.m_FunctionGroup = value.m_FunctionGroup;
			this.m_Function = value.m_Function;
			this.m_SequenceNumber = value.m_SequenceNumber;

			// Create child copies.
			this.m_ResourceParameterList = value.m_ResourceParameterList != null ? new ResourceParameterList(value.m_ResourceParameterList) : null;
			// Each child is cloned through its own copy constructor. Sharing the instance would
			// let changes to the copy alter the original.
			this.m_ResourceData = value.m_ResourceData != null ? new ResourceData(value.m_ResourceData) : null;
			this.m_BrandBar = value.m_BrandBar != null ? new BrandBar(value.m_BrandBar) : null;

		}

		/// <summary>
		/// Constructor reading the object from an XmlNode.
		/// </summary>
		public Request_ShowDialog(XmlNode node) {

			// Read attributes
			if (this.xmlHasAttribute(node, "FunctionGroup")) {
				this.m_FunctionGroup = this.xmlGetAttribute(node, "FunctionGroup");
			}
			if (this.xmlHasAttribute(node, "Function")) {
				this.m_Function = this.xmlGetAttribute(node, "Function");
			}
			if (this.xmlHasAttribute(node, "SequenceNumber")) {
				// The attribute is read once into a local so the lookup is not repeated.
				string sequenceNumber = this.xmlGetAttribute(node, "SequenceNumber");
				// An empty string becomes 0L and an absent attribute leaves null. Text like "12a",
				// or a value beyond the Int64 range, makes Convert.ToInt64 throw and aborts
				// construction.
				this.m_SequenceNumber = sequenceNumber.Length > 0 ? System.Convert.ToInt64(sequenceNumber) : 0L;
			}

			// Read child containers
			if (this.xmlHasChild(node, "galtedex:ResourceParameterList")) {
				this.m_ResourceParameterList = new ResourceParameterList(this.xmlGetChild(node, "galtedex:ResourceParameterList"));
			}
			if (this.xmlHasChild(node, "galtedex:ResourceData")) {
				this.m_ResourceData = new ResourceData(this.xmlGetChild(node, "galtedex:ResourceData"));
			}
			if (this.xmlHasChild(node, "galtedex:BrandBar")) {
				this.m_BrandBar = new BrandBar(this.xmlGetChild(node, "galtedex:BrandBar"));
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
		/// ResourceParameterList
		/// </summary>
		public ResourceParameterList ResourceParameterList {
			get { return this.m_ResourceParameterList; }
			set { this.m_ResourceParameterList = value; }
		}

		/// <summary>
		/// ResourceData
		/// </summary>
		public ResourceData ResourceData {
			get { return this.m_ResourceData; }
			set { this.m_ResourceData = value; }
		}

		/// <summary>
		/// BrandBar
		/// </summary>
		public BrandBar BrandBar {
			get { return this.m_BrandBar; }
			set { this.m_BrandBar = value; }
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
			this.xmlSetAttribute(node, "xmlns:galtedex", "http://www.terminal-protocol.example/");
			// Add attributes
			if (this.m_FunctionGroup != null) {
				this.xmlSetAttribute(node, "FunctionGroup", this.m_FunctionGroup);
			}
			if (this.m_Function != null) {
				this.xmlSetAttribute(node, "Function", this.m_Function);
			}
			// A null sequence number omits the attribute. Writing empty text would make the reader
			// turn it into 0.
			if (this.m_SequenceNumber.HasValue) {
				this.xmlSetAttribute(node, "SequenceNumber", this.m_SequenceNumber.Value.ToString());
			}

			// Add child containers
			if (this.m_ResourceParameterList != null) {
				// The constructor finds children by name, so parsing does not depend on the order
				// in which they are appended here.
				this.xmlAddChild(node, "galtedex:ResourceParameterList", this.m_ResourceParameterList);
			}
			if (this.m_ResourceData != null) {
				this.xmlAddChild(node, "galtedex:ResourceData", this.m_ResourceData);
			}
			if (this.m_BrandBar != null) {
				this.xmlAddChild(node, "galtedex:BrandBar", this.m_BrandBar);
			}

			return node;

		}
	}
}

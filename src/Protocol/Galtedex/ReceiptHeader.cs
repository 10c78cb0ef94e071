namespace SOLVEFEN.TimApi.Protocol.Galtedex {
	/// <summary>
	/// ReceiptHeader
	/// </summary>
	public class ReceiptHeader : Container
	{
		/// <summary>
		/// Text defaults to empty, so the element always carries text content when written.
		/// </summary>
		private string m_value = "";
        /// <summary>
        /// Null means no LineNum attribute, and toXmlNode omits it.
        /// </summary>
        private long? m_LineNum = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public ReceiptHeader() {

		}

		/// <summary>
		/// Copy Constructor
		/// </summary>
		public ReceiptHeader(ReceiptHeader value)  : base(value)  {

			// Copy primitives.
			this.m_value = value.m_value;
			this.m_LineNum = value.m_LineNum;

		}

		/// <summary>
		/// Constructor reading the object from an XmlNode.
		/// </summary>
		public ReceiptHeader(XmlNode node) {

			// Read text value
			this.m_value = node.getTextContent();
			// Read attributes
			if (this.xmlHasAttribute(node, "LineNum")) {
				string lineNum = this.xmlGetAttribute(node, "LineNum");
				// An empty LineNum attribute reads as 0 rather than null, so it round-trips as
				// "0". Non-numeric text throws FormatException.
				this.m_LineNum = lineNum.Length > 0 ? System.Convert.ToInt64(lineNum) : 0L;
			}

		}

		#region Properties
		/// <summary>
		/// Text value
		/// </summary>
		public string Value {
			get { return this.m_value; }
			set { this.m_value = value; }
		}

		/// <summary>
		/// LineNum
		/// </summary>
		public long? LineNum
		{
			get { return this.m_LineNum; }
			set { this.m_LineNum = value; }
		}

		#endregion

		/// <summary>
		/// Serialize the object into an XmlNode representation.
		/// </summary>
		/// <returns>Contents of this object as an XmlNode</returns>
		public override XmlNode toXmlNode() {

			// Build node
			XmlNode node = new XmlNode("galtedex:ReceiptHeader");
			node.setTextContent(this.m_value);
			// Add attributes
			if (this.m_LineNum.HasValue) {
				this.xmlSetAttribute(node, "LineNum", this.m_LineNum.Value.ToString());
			}

			return node;

		}
	}
}

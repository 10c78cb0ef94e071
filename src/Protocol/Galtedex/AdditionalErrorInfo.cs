namespace SOLVEFEN.TimApi.Protocol.Galtedex {
	/// <summary>
	/// AdditionalErrorInfo
	/// </summary>
	public class AdditionalErrorInfo : Container
	{
		/// <summary>
		/// Both fields stay null unless read or set; a null type leaves the attribute out on
		/// output.
		/// </summary>
		private string m_AdditionalErrorInfoType = null;
		private string m_Value = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public AdditionalErrorInfo() {

		}

		/// <summary>
		/// Copy Constructor
		/// </summary>
		public AdditionalErrorInfo(AdditionalErrorInfo value)  : base(value)  {

			// Copy primitives.
			this.m_AdditionalErrorInfoType = value.m_AdditionalErrorInfoType;
			// Strings are immutable, so sharing the references is a full copy.
			this.m_Value = value.m_Value;

		}

		/// <summary>
		/// Constructor reading the object from an XmlNode.
		/// </summary>
		public AdditionalErrorInfo(XmlNode node) {

			// Read attributes
			if (this.xmlHasAttribute(node, "AdditionalErrorInfoType")) {
				// Without the attribute the field stays null, so a round trip does not invent an
				// empty attribute.
				this.m_AdditionalErrorInfoType = this.xmlGetAttribute(node, "AdditionalErrorInfoType");
			}

			// Read content
			this.m_Value = node.getTextContent();

		}

		#region Properties
		/// <summary>
		/// AdditionalErrorInfoType
		/// </summary>
		public string AdditionalErrorInfoType {
			get { return this.m_AdditionalErrorInfoType; }
			set { this.m_AdditionalErrorInfoType = value; }
		}

		/// <summary>
		/// Value
		/// </summary>
		public string Value {
			get { return this.m_Value; }
			set { this.m_Value = value; }
		}

		#endregion

		/// <summary>
		/// Serialize the object into an XmlNode representation.
		/// </summary>
		/// <returns>Contents of this object as an XmlNode</returns>
		public override XmlNode toXmlNode() {

			// Build node
			XmlNode node = new XmlNode("galtedex:AdditionalErrorInfo");
			// Add attributes
			if (this.m_AdditionalErrorInfoType != null) {
				// Written only when set, matching the read side, where a missing attribute stays
				// null.
				this.xmlSetAttribute(node, "AdditionalErrorInfoType", this.m_AdditionalErrorInfoType);
			}
			node.setTextContent(this.m_Value);

			return node;

		}
	}
}

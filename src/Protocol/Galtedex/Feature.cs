namespace SOLVEFEN.TimApi.Protocol.Galtedex {
	/// <summary>
	/// Feature
	/// </summary>
	public class Feature : Container
	{
		/// <summary>
		/// Null means no FeatureType attribute; toXmlNode writes it only when set.
		/// </summary>
		private string m_FeatureType = null;
		/// <summary>
		/// Text defaults to empty, not null, so every Feature element is written with text content
		/// even when none was set.
		/// </summary>
		private string m_value = "";

		/// <summary>
		/// Constructor
		/// </summary>
		public Feature() {

		}

		/// <summary>
		/// Copy Constructor
		/// </summary>
		public Feature(Feature value)  : base(value)  {

			// Copy primitives.
			this.m_value = value.m_value;
			this.m_FeatureType = value.m_FeatureType;

		}

		/// <summary>
		/// Constructor reading the object from an XmlNode.
		/// </summary>
		public Feature(XmlNode node) {

			// Read text value
			this.m_value = node.getTextContent();
			// Read attributes
			if (this.xmlHasAttribute(node, "FeatureType")) {
				this.m_FeatureType = this.xmlGetAttribute(node, "FeatureType");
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
		/// FeatureType
		/// </summary>
		public string FeatureType {
			get { return this.m_FeatureType; }
			set { this.m_FeatureType = value; }
		}

		#endregion

		/// <summary>
		/// Serialize the object into an XmlNode representation.
		/// </summary>
		/// <returns>Contents of this object as an XmlNode</returns>
		public override XmlNode toXmlNode() {

			// Build node
			XmlNode node = new XmlNode("galtedex:Feature");
			node.setTextContent(this.m_value);
			// Add attributes
			if (this.m_FeatureType != null) {
				this.xmlSetAttribute(node, "FeatureType", this.m_FeatureType);
			}

			return node;

		}
	}
}

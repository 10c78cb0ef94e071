/*
 * Holds one numeric protocol option: the element text is the value, and the OptionType attribute
 * names it. Parsing, copying and toXmlNode mirror each other.
 */
namespace SOLVEFEN.TimApi.Protocol.Galtedex {
	using System;

	using Constants = SOLVEFEN.TimApi.Protocol.Constants;

	public class ProtocolOption : Container {
		private string m_OptionType;
		private long? m_value = 0;
		public ProtocolOption() : base() {
		}

		public ProtocolOption(ProtocolOption value) : base(value) {
			this.m_value = value.m_value;
			this.m_OptionType = value.m_OptionType;
		}

		public ProtocolOption(XmlNode node) : base() {
			// Empty text gives 0; non-numeric text throws FormatException. Value also defaults to
			// 0, so a new option serializes as "0".
			this.m_value = node.getTextContent().Length > 0 ? Convert.ToInt64(node.getTextContent()) : 0;
			if (xmlHasAttribute(node, "OptionType")) {
				this.m_OptionType = xmlGetAttribute(node, "OptionType");
			}
		}

		public long? Value {
			get {
				return this.m_value;
			}
			set {
				this.m_value = value;
			}
		}

		public string OptionType {
			get {
				return this.m_OptionType;
			}
			set {
				this.m_OptionType = value;
			}
		}

		public override XmlNode toXmlNode() {
			var node = new XmlNode("galtedex:ProtocolOption");
			node.setTextContent(this.m_value.Value.ToString());
			// OptionType is omitted when null, which leaves an element with only its numeric text.
			if (this.m_OptionType != null) {
				xmlSetAttribute(node, "OptionType", this.m_OptionType);
			}
			return node;
		}


	}
}

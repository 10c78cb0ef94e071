/*
 * Holds a monetary amount as an element whose text is the integer value, with optional Currency
 * and Exponent attributes. The XML constructor and toXmlNode read and write the same shape, and
 * the copy constructor duplicates it field by field.
 */
namespace SOLVEFEN.TimApi.Protocol.Galtedex {
	using System;

	using Constants = SOLVEFEN.TimApi.Protocol.Constants;

	public class Amount : Container {
		/// <summary>
		/// Defaults to 0, so a fresh Amount serializes its text as "0".
		/// </summary>
		private long? m_value = 0;
		private string m_Currency;
		private long? m_Exponent;
		public Amount() : base() {
		}

		public Amount(Amount value) : base(value) {
			this.m_value = value.m_value;
			this.m_Currency = value.m_Currency;
			this.m_Exponent = value.m_Exponent;
		}

		public Amount(XmlNode node) : base() {
			// Empty text becomes 0; non-numeric text makes Convert.ToInt64 throw FormatException.
			this.m_value = node.getTextContent().Length > 0 ? Convert.ToInt64(node.getTextContent()) : 0;
			if (xmlHasAttribute(node, "Currency")) {
				this.m_Currency = xmlGetAttribute(node, "Currency");
			}
			// An absent Exponent stays null and is omitted on output, but a present empty one
			// becomes 0 and is then written back as "0".
			if (xmlHasAttribute(node, "Exponent")) {
				this.m_Exponent = xmlGetAttribute(node, "Exponent").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "Exponent")) : 0;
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

		public string Currency {
			get {
				return this.m_Currency;
			}
			set {
				this.m_Currency = value;
			}
		}

		public long? Exponent {
			get {
				return this.m_Exponent;
			}
			set {
				this.m_Exponent = value;
			}
		}

		public override XmlNode toXmlNode() {
			var node = new XmlNode("galtedex:Amount");
			node.setTextContent(this.m_value.Value.ToString());
			if (this.m_Currency != null) {
				xmlSetAttribute(node, "Currency", this.m_Currency);
			}
			if (this.m_Exponent != null) {
				xmlSetAttribute(node, "Exponent", this.m_Exponent.Value.ToString());
			}
			return node;
		}


	}
}

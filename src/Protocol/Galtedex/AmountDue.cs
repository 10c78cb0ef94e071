/*
 * Wraps an amount due as element text plus optional Currency and Exponent attributes, and reads
 * and writes that element for protocol messages.
 */
using System; using System.Collections.Generic;using System.Xml;using System.Collections; namespace SOLVEFEN.TimApi.Protocol.Galtedex {
public class AmountDue : Container {
	/// <summary>
	/// Starts at 0 rather than null, so a new instance writes "0" as its text until Value is set.
	/// </summary>
	private long? m_value = 0;
	private string m_Currency;
	private long? m_Exponent = null;
	public AmountDue() {
	}
	public AmountDue(AmountDue value): base(value) {
		m_value = value.m_value;
		m_Currency = value.m_Currency;
		m_Exponent = value.m_Exponent;
	}
	public AmountDue(XmlNode node) {
		// Empty text becomes 0 instead of null, and text that is not a whole number makes
		// Convert.ToInt64 throw FormatException.
		m_value = node.getTextContent().Length > 0 ? Convert.ToInt64(node.getTextContent()) : 0;
		if (xmlHasAttribute(node, "Currency")) {
			m_Currency = xmlGetAttribute(node, "Currency");
		}
		if (xmlHasAttribute(node, "Exponent")) {
			m_Exponent = xmlGetAttribute(node, "Exponent").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "Exponent")) : 0;
		}
	}
	public long? Value {
		get { return m_value; } 
		set { m_value = value; }
	}
	public string Currency {
		get { return m_Currency; } 
		set { m_Currency = value; }
	}
	public long? Exponent {
		get { return m_Exponent; } 
		set { m_Exponent = value; }
	}
	public override XmlNode toXmlNode() {
		XmlNode node = new XmlNode("galtedex:AmountDue");
		node.setTextContent(m_value.Value.ToString());
		// Currency and Exponent are written only when set, so a value read without them is written
		// back without them.
		if (m_Currency != null) {
			xmlSetAttribute(node, "Currency", m_Currency);
		}
		if (m_Exponent != null) {
			xmlSetAttribute(node, "Exponent", m_Exponent.Value.ToString());
		}
		return node;
	}
}
} // end namespace

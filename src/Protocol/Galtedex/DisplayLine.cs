/*
 * Represents one display text line with an optional LineNum attribute, read from and written to an
 * XML element; the copy constructor copies both fields.
 */
using System; using System.Collections.Generic;using System.Xml;using System.Collections; namespace SOLVEFEN.TimApi.Protocol.Galtedex {
public class DisplayLine : Container {
	private string m_value = "";
	private long? m_LineNum = null;
	public DisplayLine() {
	}
	public DisplayLine(DisplayLine value): base(value) {
		m_value = value.m_value;
		m_LineNum = value.m_LineNum;
	}
	public DisplayLine(XmlNode node) {
		m_value = node.getTextContent();
		if (xmlHasAttribute(node, "LineNum")) {
			// An empty LineNum attribute reads as 0, whereas a missing one leaves LineNum null,
			// and toXmlNode then does not write it back.
			m_LineNum = xmlGetAttribute(node, "LineNum").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "LineNum")) : 0;
		}
	}
	public string Value {
		get { return m_value; } 
		set { m_value = value; }
	}
	public long? LineNum {
		get { return m_LineNum; } 
		set { m_LineNum = value; }
	}
	public override XmlNode toXmlNode() {
		XmlNode node = new XmlNode("galtedex:DisplayLine");
		node.setTextContent(m_value);
		if (m_LineNum != null) {
			xmlSetAttribute(node, "LineNum", m_LineNum.Value.ToString());
		}
		return node;
	}
}
} // end namespace

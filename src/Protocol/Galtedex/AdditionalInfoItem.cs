/*
 * Holds one text value with an optional numeric ItemTextcode and converts it to and from an XML
 * element, writing the text as element content and the code as an attribute.
 */
using System; using System.Collections.Generic;using System.Xml;using System.Collections; namespace SOLVEFEN.TimApi.Protocol.Galtedex {
public class AdditionalInfoItem : Container {
	private string m_value = "";
	private long? m_ItemTextcode = null;
	public AdditionalInfoItem() {
	}
	public AdditionalInfoItem(AdditionalInfoItem value): base(value) {
		m_value = value.m_value;
		m_ItemTextcode = value.m_ItemTextcode;
	}
	public AdditionalInfoItem(XmlNode node) {
		m_value = node.getTextContent();
		// A present but empty attribute reads as 0, while a missing one stays null and is left out
		// again by toXmlNode; non-numeric text makes Convert.ToInt64 throw FormatException.
		if (xmlHasAttribute(node, "ItemTextcode")) {
			m_ItemTextcode = xmlGetAttribute(node, "ItemTextcode").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "ItemTextcode")) : 0;
		}
	}
	public string Value {
		get { return m_value; } 
		set { m_value = value; }
	}
	public long? ItemTextcode {
		get { return m_ItemTextcode; } 
		set { m_ItemTextcode = value; }
	}
	public override XmlNode toXmlNode() {
		XmlNode node = new XmlNode("galtedex:AdditionalInfoItem");
		node.setTextContent(m_value);
		if (m_ItemTextcode != null) {
			xmlSetAttribute(node, "ItemTextcode", m_ItemTextcode.Value.ToString());
		}
		return node;
	}
}
} // end namespace

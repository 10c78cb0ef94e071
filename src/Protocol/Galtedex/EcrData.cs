/*
 * Holds a list of EcrInfo entries and maps it to one element with an EcrInfo child per entry,
 * written in list order.
 */
using System; using System.Collections.Generic;using System.Xml;using System.Collections; namespace SOLVEFEN.TimApi.Protocol.Galtedex {
public class EcrData : Container {
	private List<EcrInfo> m_EcrInfo = new List<EcrInfo>();
	public EcrData() {
	}
	public EcrData(EcrData value): base(value) {
		// Passes each entry through its own copy constructor, so the copy's list holds new EcrInfo
		// objects rather than the source's.
		foreach (EcrInfo cr in value.m_EcrInfo) {
			m_EcrInfo.Add(new EcrInfo(cr));
		}
	}
	public EcrData(XmlNode node) {
		foreach (XmlNode ch in xmlGetChildren(node, "galtedex:EcrInfo")) {
			m_EcrInfo.Add(new EcrInfo(ch));
		}
	}
	public List<EcrInfo> EcrInfo {
		get { return m_EcrInfo; }
	}
	public override XmlNode toXmlNode() {
		XmlNode node = new XmlNode("galtedex:EcrData");
		foreach (var cr in m_EcrInfo) {
			xmlAddChild(node, "galtedex:EcrInfo", cr);
		}
		return node;
	}
}
} // end namespace

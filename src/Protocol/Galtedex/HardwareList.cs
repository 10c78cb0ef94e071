/*
 * Holds a list of Hardware entries and maps it to one element with a Hardware child per entry,
 * written in list order.
 */
using System; using System.Collections.Generic;using System.Xml;using System.Collections; namespace SOLVEFEN.TimApi.Protocol.Galtedex {
public class HardwareList : Container {
	private List<Hardware> m_Hardware = new List<Hardware>();
	public HardwareList() {
	}
	public HardwareList(HardwareList value): base(value) {
		foreach (Hardware cr in value.m_Hardware) {
			m_Hardware.Add(new Hardware(cr));
		}
	}
	public HardwareList(XmlNode node) {
		foreach (XmlNode ch in xmlGetChildren(node, "galtedex:Hardware")) {
			m_Hardware.Add(new Hardware(ch));
		}
	}
	/// <summary>
	/// Returns the internal list itself and has no setter, so callers add or remove entries on it
	/// directly, and toXmlNode writes whatever it holds.
	/// </summary>
	public List<Hardware> Hardware {
		get { return m_Hardware; }
	}
	public override XmlNode toXmlNode() {
		XmlNode node = new XmlNode("galtedex:HardwareList");
		foreach (var cr in m_Hardware) {
			xmlAddChild(node, "galtedex:Hardware", cr);
		}
		return node;
	}
}
} // end namespace

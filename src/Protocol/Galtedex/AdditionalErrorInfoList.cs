using System.Collections.Generic;
namespace SOLVEFEN.TimApi.Protocol.Galtedex {
	/// <summary>
	/// AdditionalErrorInfoList
	/// </summary>
	public class AdditionalErrorInfoList : Container
	{
		private List<AdditionalErrorInfo> m_AdditionalErrorInfo = new List<AdditionalErrorInfo>();

		/// <summary>
		/// Constructor
		/// </summary>
		public AdditionalErrorInfoList() {

		}

		/// <summary>
		/// Copy Constructor
		/// </summary>
		public AdditionalErrorInfoList(AdditionalErrorInfoList value)  : base(value)  {

			// Copy primitives.
			foreach(AdditionalErrorInfo m_AdditionalErrorInfoOne in value.m_AdditionalErrorInfo) {
				// Each entry goes through its own copy constructor, so editing the copy's entries
				// leaves the source list's entries untouched.
				this.m_AdditionalErrorInfo.Add(new AdditionalErrorInfo(m_AdditionalErrorInfoOne));
			}

		}

		/// <summary>
		/// Constructor reading the object from an XmlNode.
		/// </summary>
		public AdditionalErrorInfoList(XmlNode node) {

			// Read child containers
			foreach(XmlNode childNode in this.xmlGetChildren(node, "galtedex:AdditionalErrorInfo")) {
				// Only children requested under the name galtedex:AdditionalErrorInfo become
				// entries.
				this.m_AdditionalErrorInfo.Add(new AdditionalErrorInfo(childNode));
			}

		}

		#region Properties
		/// <summary>
		/// AdditionalErrorInfo
		/// </summary>
		public List<AdditionalErrorInfo> AdditionalErrorInfo {
			// There is no setter, but this returns the live backing list, so callers add and
			// remove entries through it.
			get { return this.m_AdditionalErrorInfo; }
		}

		#endregion

		/// <summary>
		/// Serialize the object into an XmlNode representation.
		/// </summary>
		/// <returns>Contents of this object as an XmlNode</returns>
		public override XmlNode toXmlNode() {

			// Build node
			XmlNode node = new XmlNode("galtedex:AdditionalErrorInfoList");

			// Add child containers
			foreach(AdditionalErrorInfo m_AdditionalErrorInfoOne in this.m_AdditionalErrorInfo) {
				// Entries are written in list order. An empty list yields an element with no
				// children.
				this.xmlAddChild(node, "galtedex:AdditionalErrorInfo", m_AdditionalErrorInfoOne);
			}

			return node;

		}
	}
}

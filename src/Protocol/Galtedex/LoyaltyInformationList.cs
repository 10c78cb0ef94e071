/*
 * Wraps a list of LoyaltyInformation entries as one list element with a child per entry. Parsing,
 * deep copying and serializing each iterate the same list, and an empty list yields an element
 * with no children.
 */
namespace SOLVEFEN.TimApi.Protocol.Galtedex {
	using System.Collections.Generic;

	using Constants = SOLVEFEN.TimApi.Protocol.Constants;

	public class LoyaltyInformationList : Container {
		private List<LoyaltyInformation> m_LoyaltyInformation = new List<LoyaltyInformation>();
		public LoyaltyInformationList() : base() {
		}

		public LoyaltyInformationList(LoyaltyInformationList value) : base(value) {
			foreach (var item in value.m_LoyaltyInformation) {
				this.m_LoyaltyInformation.Add(new LoyaltyInformation(item));
			}
		}

		public LoyaltyInformationList(XmlNode node) : base() {
			foreach (var item in xmlGetChildren(node, "galtedex:LoyaltyInformation")) {
				this.m_LoyaltyInformation.Add(new LoyaltyInformation(item));
			}
		}

		/// <summary>
		/// The list has no setter and is initialized on declaration, so it is never null; callers
		/// add entries to it directly.
		/// </summary>
		public List<LoyaltyInformation> LoyaltyInformation {
			get {
				return this.m_LoyaltyInformation;
			}
		}

		public override XmlNode toXmlNode() {
			var node = new XmlNode("galtedex:LoyaltyInformationList");
			foreach (var item in this.m_LoyaltyInformation) {
				xmlAddChild(node, "galtedex:LoyaltyInformation", item);
			}
			return node;
		}


	}
}

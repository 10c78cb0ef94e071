/*
 * Gives MerchantOption entries the same list-wrapper shape. The XML constructor wraps each
 * galtedex:MerchantOption child, the copy constructor clones every entry, and toXmlNode writes one
 * child per entry.
 */
namespace SOLVEFEN.TimApi.Protocol.Galtedex {
	using System.Collections.Generic;

	using Constants = SOLVEFEN.TimApi.Protocol.Constants;

	public class MerchantOptionList : Container {
		private List<MerchantOption> m_MerchantOption = new List<MerchantOption>();
		public MerchantOptionList() : base() {
		}

		public MerchantOptionList(MerchantOptionList value) : base(value) {
			foreach (var item in value.m_MerchantOption) {
				this.m_MerchantOption.Add(new MerchantOption(item));
			}
		}

		public MerchantOptionList(XmlNode node) : base() {
			foreach (var item in xmlGetChildren(node, "galtedex:MerchantOption")) {
				this.m_MerchantOption.Add(new MerchantOption(item));
			}
		}

		/// <summary>
		/// Never null; an empty list still serializes as an empty MerchantOptionList element.
		/// </summary>
		public List<MerchantOption> MerchantOption {
			get {
				return this.m_MerchantOption;
			}
		}

		public override XmlNode toXmlNode() {
			var node = new XmlNode("galtedex:MerchantOptionList");
			foreach (var item in this.m_MerchantOption) {
				xmlAddChild(node, "galtedex:MerchantOption", item);
			}
			return node;
		}


	}
}

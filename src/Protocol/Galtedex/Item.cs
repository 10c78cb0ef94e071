/*
 * Describes one line item as a galtedex:Item element: identifying text and result codes are
 * attributes, and the amounts and quantity are nested child elements, each handled by its own
 * container class. Parsing, copying and serializing walk the same ten fields. Each nested object
 * is created only when its child element exists and written only when it is non-null.
 */
namespace SOLVEFEN.TimApi.Protocol.Galtedex {
	using System;

	using Constants = SOLVEFEN.TimApi.Protocol.Constants;

	public class Item : Container {
		/// <summary>
		/// Null means the attribute was absent; only non-null result codes are written back.
		/// </summary>
		private long? m_ItemAuthResult = null;
		private string m_ItemId;
		private string m_ProdDescription;
		private string m_LoyaltyId;
		private long? m_LoyaltyAuthResult = null;
		/// <summary>
		/// Null means the child element is absent; setting a property to null removes that element
		/// from the output.
		/// </summary>
		private Amount m_Amount;
		private AmountTotal m_AmountTotal;
		private AmountDiscount m_AmountDiscount;
		private AmountTax m_AmountTax;
		private ItemQuantity m_ItemQuantity;
		public Item() : base() {
		}

		/// <summary>
		/// Strings are immutable and the nullable numbers are values, so assigning them is enough.
		/// Each nested amount and the quantity are cloned through their own copy constructors, so
		/// the copy can be edited without touching the source item.
		/// </summary>
		public Item(Item value) : base(value) {
			this.m_ItemAuthResult = value.m_ItemAuthResult;
			this.m_ItemId = value.m_ItemId;
			this.m_ProdDescription = value.m_ProdDescription;
			this.m_LoyaltyId = value.m_LoyaltyId;
			this.m_LoyaltyAuthResult = value.m_LoyaltyAuthResult;
			this.m_Amount = value.m_Amount != null ? new Amount(value.m_Amount) : null;
			this.m_AmountTotal = value.m_AmountTotal != null ? new AmountTotal(value.m_AmountTotal) : null;
			this.m_AmountDiscount = value.m_AmountDiscount != null ? new AmountDiscount(value.m_AmountDiscount) : null;
			this.m_AmountTax = value.m_AmountTax != null ? new AmountTax(value.m_AmountTax) : null;
			this.m_ItemQuantity = value.m_ItemQuantity != null ? new ItemQuantity(value.m_ItemQuantity) : null;
		}

		public Item(XmlNode node) : base() {
			if (xmlHasAttribute(node, "ItemAuthResult")) {
				// A present but empty attribute becomes 0, not null, and is then written back as
				// "0"; non-numeric text makes Convert.ToInt64 throw FormatException.
				this.m_ItemAuthResult = xmlGetAttribute(node, "ItemAuthResult").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "ItemAuthResult")) : 0;
			}
			if (xmlHasAttribute(node, "ItemId")) {
				this.m_ItemId = xmlGetAttribute(node, "ItemId");
			}
			if (xmlHasAttribute(node, "ProdDescription")) {
				this.m_ProdDescription = xmlGetAttribute(node, "ProdDescription");
			}
			if (xmlHasAttribute(node, "LoyaltyId")) {
				this.m_LoyaltyId = xmlGetAttribute(node, "LoyaltyId");
			}
			if (xmlHasAttribute(node, "LoyaltyAuthResult")) {
				// Same empty-to-0 rule as ItemAuthResult.
				this.m_LoyaltyAuthResult = xmlGetAttribute(node, "LoyaltyAuthResult").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "LoyaltyAuthResult")) : 0;
			}
			// Each nested element goes to its class's XML constructor, which reads its own text
			// and attributes; for Amount, empty text gives a value of 0.
			if (xmlHasChild(node, "galtedex:Amount")) {
				this.m_Amount  = new Amount(xmlGetChild(node, "galtedex:Amount"));
			}
			if (xmlHasChild(node, "galtedex:AmountTotal")) {
				this.m_AmountTotal  = new AmountTotal(xmlGetChild(node, "galtedex:AmountTotal"));
			}
			if (xmlHasChild(node, "galtedex:AmountDiscount")) {
				this.m_AmountDiscount  = new AmountDiscount(xmlGetChild(node, "galtedex:AmountDiscount"));
			}
			if (xmlHasChild(node, "galtedex:AmountTax")) {
				this.m_AmountTax  = new AmountTax(xmlGetChild(node, "galtedex:AmountTax"));
			}
			if (xmlHasChild(node, "galtedex:ItemQuantity")) {
				this.m_ItemQuantity  = new ItemQuantity(xmlGetChild(node, "galtedex:ItemQuantity"));
			}
		}

		public long? ItemAuthResult {
			get {
				return this.m_ItemAuthResult;
			}
			set {
				this.m_ItemAuthResult = value;
			}
		}

		public string ItemId {
			get {
				return this.m_ItemId;
			}
			set {
				this.m_ItemId = value;
			}
		}

		public string ProdDescription {
			get {
				return this.m_ProdDescription;
			}
			set {
				this.m_ProdDescription = value;
			}
		}

		public string LoyaltyId {
			get {
				return this.m_LoyaltyId;
			}
			set {
				this.m_LoyaltyId = value;
			}
		}

		public long? LoyaltyAuthResult {
			get {
				return this.m_LoyaltyAuthResult;
			}
			set {
				this.m_LoyaltyAuthResult = value;
			}
		}

		public Amount Amount {
			get {
				return this.m_Amount;
			}
			set {
				this.m_Amount = value;
			}
		}

		public AmountTotal AmountTotal {
			get {
				return this.m_AmountTotal;
			}
			set {
				this.m_AmountTotal = value;
			}
		}

		public AmountDiscount AmountDiscount {
			get {
				return this.m_AmountDiscount;
			}
			set {
				this.m_AmountDiscount = value;
			}
		}

		public AmountTax AmountTax {
			get {
				return this.m_AmountTax;
			}
			set {
				this.m_AmountTax = value;
			}
		}

		public ItemQuantity ItemQuantity {
			get {
				return this.m_ItemQuantity;
			}
			set {
				this.m_ItemQuantity = value;
			}
		}

		/// <summary>
		/// Writes attributes first, then child elements in a fixed order: Amount, AmountTotal,
		/// AmountDiscount, AmountTax, ItemQuantity. Every field is optional, so an Item with
		/// nothing set serializes as a bare element.
		/// </summary>
		public override XmlNode toXmlNode() {
			var node = new XmlNode("galtedex:Item");
			if (this.m_ItemAuthResult != null) {
				xmlSetAttribute(node, "ItemAuthResult", this.m_ItemAuthResult.Value.ToString());
			}
			if (this.m_ItemId != null) {
				xmlSetAttribute(node, "ItemId", this.m_ItemId);
			}
			if (this.m_ProdDescription != null) {
				xmlSetAttribute(node, "ProdDescription", this.m_ProdDescription);
			}
			if (this.m_LoyaltyId != null) {
				xmlSetAttribute(node, "LoyaltyId", this.m_LoyaltyId);
			}
			if (this.m_LoyaltyAuthResult != null) {
				xmlSetAttribute(node, "LoyaltyAuthResult", this.m_LoyaltyAuthResult.Value.ToString());
			}
			// Nested containers go to xmlAddChild under the same element names that the XML
			// constructor looks for, which keeps parse and serialize symmetric.
			if (this.m_Amount != null) {
				xmlAddChild(node, "galtedex:Amount", this.m_Amount);
			}
			if (this.m_AmountTotal != null) {
				xmlAddChild(node, "galtedex:AmountTotal", this.m_AmountTotal);
			}
			if (this.m_AmountDiscount != null) {
				xmlAddChild(node, "galtedex:AmountDiscount", this.m_AmountDiscount);
			}
			if (this.m_AmountTax != null) {
				xmlAddChild(node, "galtedex:AmountTax", this.m_AmountTax);
			}
			if (this.m_ItemQuantity != null) {
				xmlAddChild(node, "galtedex:ItemQuantity", this.m_ItemQuantity);
			}
			return node;
		}


	}
}

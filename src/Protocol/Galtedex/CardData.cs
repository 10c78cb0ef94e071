/*
 * Carries the card details of a message and maps them to and from one galtedex:CardData element.
 * Most scalar fields travel as attributes, while card track data, the loyalty list and the
 * language travel as child elements; the XML constructor and toXmlNode must agree on every name.
 * Each optional field stays null until it is set or parsed, and toXmlNode writes only non-null
 * ones, so absence survives a round trip. The copy constructor deep-copies the nested containers
 * and assigns the remaining fields directly.
 */
namespace SOLVEFEN.TimApi.Protocol.Galtedex {
	using System;
	using System.Collections.Generic;

	using Constants = SOLVEFEN.TimApi.Protocol.Constants;

	public class CardData : Container {
		/// <summary>
		/// Nullable so that "not present" differs from 0; only a value that was set or parsed is
		/// emitted.
		/// </summary>
		private int? m_PosEntryMode = null;
		private string m_Aid;
		private string m_Acc;
		private string m_CardNumber;
		private string m_CardNumberPrintable;
		private string m_CardNumberPrintableCardholder;
		/// <summary>
		/// Raw bytes that travel as a hex string, converted by ConversionHelper on both parse and
		/// serialize.
		/// </summary>
		private byte[] m_CardNumberEnc;
		private long? m_CardNumberEncKeyIndex = null;
		private DateTime? m_CardExpiryDate;
		private string m_BrandName;
		private string m_TenderName;
		private string m_CardRef;
		/// <summary>
		/// Never null: it is initialized here and exposed without a setter, so callers add tracks
		/// through the returned list.
		/// </summary>
		private List<CardTrackData> m_CardTrackData = new List<CardTrackData>();
		private LoyaltyInformationList m_LoyaltyInformationList;
		private string m_ProcessingDisposition;
		private string m_Language;
		public CardData() : base() {
		}

		public CardData(CardData value) : base(value) {
			this.m_PosEntryMode = value.m_PosEntryMode;
			this.m_Aid = value.m_Aid;
			this.m_Acc = value.m_Acc;
			this.m_CardNumber = value.m_CardNumber;
			this.m_CardNumberPrintable = value.m_CardNumberPrintable;
			this.m_CardNumberPrintableCardholder = value.m_CardNumberPrintableCardholder;
			// Assigns the array reference, so the copy and the original share one byte array;
			// changing its bytes through either object shows in both.
			this.m_CardNumberEnc = value.m_CardNumberEnc;
			this.m_CardNumberEncKeyIndex = value.m_CardNumberEncKeyIndex;
			this.m_CardExpiryDate = value.m_CardExpiryDate;
			this.m_BrandName = value.m_BrandName;
			this.m_TenderName = value.m_TenderName;
			this.m_CardRef = value.m_CardRef;
			// Each track is cloned, so editing the copy's tracks leaves the original's intact.
			foreach (var item in value.m_CardTrackData) {
				this.m_CardTrackData.Add(new CardTrackData(item));
			}
			// Null stays null rather than becoming an empty list, which keeps the element absent
			// on output.
			this.m_LoyaltyInformationList = value.m_LoyaltyInformationList != null ? new LoyaltyInformationList(value.m_LoyaltyInformationList) : null;
			this.m_ProcessingDisposition = value.m_ProcessingDisposition;
			this.m_Language = value.m_Language;
		}

		public CardData(XmlNode node) : base() {
			if (xmlHasAttribute(node, "PosEntryMode")) {
				// An empty attribute yields 0 rather than null; non-numeric text makes
				// Convert.ToInt32 throw FormatException.
				this.m_PosEntryMode = xmlGetAttribute(node, "PosEntryMode").Length > 0 ? Convert.ToInt32(xmlGetAttribute(node, "PosEntryMode")) : 0;
			}
			if (xmlHasAttribute(node, "Aid")) {
				this.m_Aid = xmlGetAttribute(node, "Aid");
			}
			if (xmlHasAttribute(node, "Acc")) {
				this.m_Acc = xmlGetAttribute(node, "Acc");
			}
			if (xmlHasAttribute(node, "CardNumber")) {
				this.m_CardNumber = xmlGetAttribute(node, "CardNumber");
			}
			if (xmlHasAttribute(node, "CardNumberPrintable")) {
				this.m_CardNumberPrintable = xmlGetAttribute(node, "CardNumberPrintable");
			}
			if (xmlHasAttribute(node, "CardNumberPrintableCardholder")) {
				this.m_CardNumberPrintableCardholder = xmlGetAttribute(node, "CardNumberPrintableCardholder");
			}
			if (xmlHasAttribute(node, "CardNumberEnc")) {
				this.m_CardNumberEnc = ConversionHelper.hexStringToByte(xmlGetAttribute(node, "CardNumberEnc"));
			}
			if (xmlHasAttribute(node, "CardNumberEncKeyIndex")) {
				// Same empty-to-0 rule as PosEntryMode, widened to a 64-bit value.
				this.m_CardNumberEncKeyIndex = xmlGetAttribute(node, "CardNumberEncKeyIndex").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "CardNumberEncKeyIndex")) : 0;
			}
			if (xmlHasAttribute(node, "CardExpiryDate")) {
				// Parsed with the two-digit month and year pattern "MMyy", the same pattern
				// toXmlNode passes to SetStringfromDT when writing it back.
				this.m_CardExpiryDate = GetDTfromString("MMyy", xmlGetAttribute(node, "CardExpiryDate"));
			}
			if (xmlHasAttribute(node, "BrandName")) {
				this.m_BrandName = xmlGetAttribute(node, "BrandName");
			}
			if (xmlHasAttribute(node, "TenderName")) {
				this.m_TenderName = xmlGetAttribute(node, "TenderName");
			}
			if (xmlHasAttribute(node, "CardRef")) {
				this.m_CardRef = xmlGetAttribute(node, "CardRef");
			}
			// Each child that xmlGetChildren returns is wrapped in a new CardTrackData; with no
			// such children the list stays empty.
			foreach (var item in xmlGetChildren(node, "galtedex:CardTrackData")) {
				this.m_CardTrackData.Add(new CardTrackData(item));
			}
			if (xmlHasChild(node, "galtedex:LoyaltyInformationList")) {
				// Parsed only when the child exists, so a missing list stays null instead of
				// becoming an empty object.
				this.m_LoyaltyInformationList  = new LoyaltyInformationList(xmlGetChild(node, "galtedex:LoyaltyInformationList"));
			}
			if (xmlHasAttribute(node, "ProcessingDisposition")) {
				this.m_ProcessingDisposition = xmlGetAttribute(node, "ProcessingDisposition");
			}
			// Unlike the other strings, Language is read from a child element's text, not from an
			// attribute; toXmlNode writes it back the same way.
			if (xmlHasChild(node, "galtedex:Language")) {
				this.m_Language =xmlGetChild(node, "galtedex:Language").getTextContent();
			}
		}

		public int? PosEntryMode {
			get {
				return this.m_PosEntryMode;
			}
			set {
				this.m_PosEntryMode = value;
			}
		}

		public string Aid {
			get {
				return this.m_Aid;
			}
			set {
				this.m_Aid = value;
			}
		}

		public string Acc {
			get {
				return this.m_Acc;
			}
			set {
				this.m_Acc = value;
			}
		}

		public string CardNumber {
			get {
				return this.m_CardNumber;
			}
			set {
				this.m_CardNumber = value;
			}
		}

		public string CardNumberPrintable {
			get {
				return this.m_CardNumberPrintable;
			}
			set {
				this.m_CardNumberPrintable = value;
			}
		}

		public string CardNumberPrintableCardholder {
			get {
				return this.m_CardNumberPrintableCardholder;
			}
			set {
				this.m_CardNumberPrintableCardholder = value;
			}
		}

		public byte[] CardNumberEnc {
			get {
				return this.m_CardNumberEnc;
			}
			set {
				this.m_CardNumberEnc = value;
			}
		}

		public long? CardNumberEncKeyIndex {
			get {
				return this.m_CardNumberEncKeyIndex;
			}
			set {
				this.m_CardNumberEncKeyIndex = value;
			}
		}

		public DateTime? CardExpiryDate {
			get {
				return this.m_CardExpiryDate;
			}
			set {
				this.m_CardExpiryDate = value;
			}
		}

		public string BrandName {
			get {
				return this.m_BrandName;
			}
			set {
				this.m_BrandName = value;
			}
		}

		public string TenderName {
			get {
				return this.m_TenderName;
			}
			set {
				this.m_TenderName = value;
			}
		}

		public string CardRef {
			get {
				return this.m_CardRef;
			}
			set {
				this.m_CardRef = value;
			}
		}

		public List<CardTrackData> CardTrackData {
			get {
				return this.m_CardTrackData;
			}
		}

		public LoyaltyInformationList LoyaltyInformationList {
			get {
				return this.m_LoyaltyInformationList;
			}
			set {
				this.m_LoyaltyInformationList = value;
			}
		}

		public string ProcessingDisposition {
			get {
				return this.m_ProcessingDisposition;
			}
			set {
				this.m_ProcessingDisposition = value;
			}
		}

		public string Language {
			get {
				return this.m_Language;
			}
			set {
				this.m_Language = value;
			}
		}

		/// <summary>
		/// Builds attributes and children in one pass. A new field needs matching branches here, in
		/// the XML constructor and in the copy constructor; otherwise it is lost on a round trip or
		/// a copy.
		/// </summary>
		public override XmlNode toXmlNode() {
			var node = new XmlNode("galtedex:CardData");
			if (this.m_PosEntryMode != null) {
				xmlSetAttribute(node, "PosEntryMode", this.m_PosEntryMode.Value.ToString());
			}
			if (this.m_Aid != null) {
				xmlSetAttribute(node, "Aid", this.m_Aid);
			}
			if (this.m_Acc != null) {
				xmlSetAttribute(node, "Acc", this.m_Acc);
			}
			if (this.m_CardNumber != null) {
				xmlSetAttribute(node, "CardNumber", this.m_CardNumber);
			}
			if (this.m_CardNumberPrintable != null) {
				xmlSetAttribute(node, "CardNumberPrintable", this.m_CardNumberPrintable);
			}
			if (this.m_CardNumberPrintableCardholder != null) {
				xmlSetAttribute(node, "CardNumberPrintableCardholder", this.m_CardNumberPrintableCardholder);
			}
			if (this.m_CardNumberEnc != null) {
				xmlSetAttribute(node, "CardNumberEnc", ConversionHelper.byteToHexString(this.m_CardNumberEnc));
			}
			if (this.m_CardNumberEncKeyIndex != null) {
				xmlSetAttribute(node, "CardNumberEncKeyIndex", this.m_CardNumberEncKeyIndex.Value.ToString());
			}
			if (this.m_CardExpiryDate != null) {
				xmlSetAttribute(node, "CardExpiryDate", SetStringfromDT("MMyy", this.m_CardExpiryDate.Value));
			}
			if (this.m_BrandName != null) {
				xmlSetAttribute(node, "BrandName", this.m_BrandName);
			}
			if (this.m_TenderName != null) {
				xmlSetAttribute(node, "TenderName", this.m_TenderName);
			}
			if (this.m_CardRef != null) {
				xmlSetAttribute(node, "CardRef", this.m_CardRef);
			}
			// Writes one child element per track; an empty list writes none, which parses back as
			// an empty list.
			foreach (var item in this.m_CardTrackData) {
				xmlAddChild(node, "galtedex:CardTrackData", item);
			}
			if (this.m_LoyaltyInformationList != null) {
				xmlAddChild(node, "galtedex:LoyaltyInformationList", this.m_LoyaltyInformationList);
			}
			if (this.m_ProcessingDisposition != null) {
				xmlSetAttribute(node, "ProcessingDisposition", this.m_ProcessingDisposition);
			}
			if (this.m_Language != null) {
				xmlAddChild(node, "galtedex:Language", this.m_Language);
			}
			return node;
		}


	}
}

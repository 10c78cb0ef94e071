/*
 * Represents a request message with function group FinTransaction and function AuthorizeDeposit,
 * and converts it to and from an XML node. The default constructor presets those two names. The
 * copy constructor copies each child container. The XmlNode constructor reads attributes and
 * optional children under the same element names that toXmlNode writes back. Fields left null are
 * omitted on output, so a read-then-write round trip reproduces only what was present.
 */
namespace SOLVEFEN.TimApi.Protocol.Galtedex {
	/// <summary>
	/// Request_AuthorizeDeposit
	/// </summary>
	public class Request_AuthorizeDeposit : Message
	{
		/// <summary>
		/// FunctionGroup and Function identify the message type. Only the default constructor
		/// presets them; otherwise they hold whatever was read or assigned.
		/// </summary>
		private string m_FunctionGroup = null;
		private string m_Function = null;
		private Amount m_Amount = null;
		private AmountDue m_AmountDue = null;
		private BankingTransactionInformation m_BankingTransactionInformation = null;
		private TransactionData m_TransactionData = null;
		private MerchantOptionList m_MerchantOptionList = null;
		/// <summary>
		/// Null means no SequenceNumber attribute is written. An attribute that is present but
		/// empty reads back as 0, not null.
		/// </summary>
		private long? m_SequenceNumber = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public Request_AuthorizeDeposit() {

			// Set static properties
			this.FunctionGroup = "FinTransaction";
			this.Function = "AuthorizeDeposit";

		}

		/// <summary>
		/// Copy Constructor
		/// </summary>
		public Request_AuthorizeDeposit(Request_AuthorizeDeposit value)  : base(value)  {

			// Copy primitives.
			this.m_FunctionGroup = value.m_FunctionGroup;
			this.m_Function = value.m_Function;
			this.m_SequenceNumber = value.m_SequenceNumber;

			// Create child copies.
			this.m_Amount = value.m_Amount != null ? new Amount(value.m_Amount) : null;
			// Each non-null child is rebuilt through its own copy constructor rather than sharing
			// the source's reference; a null child stays null.
			this.m_AmountDue = value.m_AmountDue != null ? new AmountDue(value.m_AmountDue) : null;
			this.m_BankingTransactionInformation = value.m_BankingTransactionInformation != null ? new BankingTransactionInformation(value.m_BankingTransactionInformation) : null;
			this.m_TransactionData = value.m_TransactionData != null ? new TransactionData(value.m_TransactionData) : null;
			this.m_MerchantOptionList = value.m_MerchantOptionList != null ? new MerchantOptionList(value.m_MerchantOptionList) : null;

		}

		/// <summary>
		/// Constructor reading the object from an XmlNode.
		/// </summary>
		public Request_AuthorizeDeposit(XmlNode node) {

			// Read attributes
			if (this.xmlHasAttribute(node, "FunctionGroup")) {
				// A missing attribute leaves its field null. This constructor does not apply the
				// FinTransaction/AuthorizeDeposit defaults.
				this.m_FunctionGroup = this.xmlGetAttribute(node, "FunctionGroup");
			}
			if (this.xmlHasAttribute(node, "Function")) {
				this.m_Function = this.xmlGetAttribute(node, "Function");
			}
			if (this.xmlHasAttribute(node, "SequenceNumber")) {
				string sequenceNumber = this.xmlGetAttribute(node, "SequenceNumber");
				// "42" becomes 42 and an empty string becomes 0. Convert.ToInt64 throws
				// FormatException on non-numeric text and OverflowException beyond the long range.
				this.m_SequenceNumber = sequenceNumber.Length > 0 ? System.Convert.ToInt64(sequenceNumber) : 0L;
			}

			// Read child containers
			if (this.xmlHasChild(node, "galtedex:Amount")) {
				// Each absent child stays null and is later skipped by toXmlNode.
				this.m_Amount = new Amount(this.xmlGetChild(node, "galtedex:Amount"));
			}
			if (this.xmlHasChild(node, "galtedex:AmountDue")) {
				this.m_AmountDue = new AmountDue(this.xmlGetChild(node, "galtedex:AmountDue"));
			}
			if (this.xmlHasChild(node, "galtedex:BankingTransactionInformation")) {
				this.m_BankingTransactionInformation = new BankingTransactionInformation(this.xmlGetChild(node, "galtedex:BankingTransactionInformation"));
			}
			if (this.xmlHasChild(node, "galtedex:TransactionData")) {
				this.m_TransactionData = new TransactionData(this.xmlGetChild(node, "galtedex:TransactionData"));
			}
			if (this.xmlHasChild(node, "galtedex:MerchantOptionList")) {
				this.m_MerchantOptionList = new MerchantOptionList(this.xmlGetChild(node, "galtedex:MerchantOptionList"));
			}

		}

		#region Properties
		/// <summary>
		/// FunctionGroup
		/// </summary>
		public string FunctionGroup {
			get { return this.m_FunctionGroup; }
			set { this.m_FunctionGroup = value; }
		}

		/// <summary>
		/// Function
		/// </summary>
		public string Function {
			get { return this.m_Function; }
			set { this.m_Function = value; }
		}

		/// <summary>
		/// SequenceNumber
		/// </summary>
		public long? SequenceNumber {
			get { return this.m_SequenceNumber; }
			set { this.m_SequenceNumber = value; }
		}

		/// <summary>
		/// Amount
		/// </summary>
		public Amount Amount {
			// Property setters store the given reference as is, unlike the copy constructor, which
			// builds new child objects.
			get { return this.m_Amount; }
			set { this.m_Amount = value; }
		}

		/// <summary>
		/// AmountDue
		/// </summary>
		public AmountDue AmountDue {
			get { return this.m_AmountDue; }
			set { this.m_AmountDue = value; }
		}

		/// <summary>
		/// BankingTransactionInformation
		/// </summary>
		public BankingTransactionInformation BankingTransactionInformation {
			get { return this.m_BankingTransactionInformation; }
			set { this.m_BankingTransactionInformation = value; }
		}

		/// <summary>
		/// TransactionData
		/// </summary>
		public TransactionData TransactionData {
			get { return this.m_TransactionData; }
			set { this.m_TransactionData = value; }
		}

		/// <summary>
		/// MerchantOptionList
		/// </summary>
		public MerchantOptionList MerchantOptionList {
			get { return this.m_MerchantOptionList; }
			set { this.m_MerchantOptionList = value; }
		}

		#endregion

		/// <summary>
		/// Get the functionGroup of the message.
		/// </summary>
		/// <returns>The current value</returns>
		public override string getFunctionGroup() { return this.m_FunctionGroup; }

		/// <summary>
		/// Get the function of the message.
		/// </summary>
		/// <returns>The current value</returns>
		public override string getFunction() { return this.m_Function; }

		/// <summary>
		/// Get the sequence number of the message.
		/// </summary>
		/// <returns>The current value</returns>
		public override long? getSequenceNumber() { return this.m_SequenceNumber; }

		/// <summary>
		/// Serialize the object into an XmlNode representation.
		/// </summary>
		/// <returns>Contents of this object as an XmlNode</returns>
		public override XmlNode toXmlNode() {

			// Build node
			XmlNode node = new XmlNode("galtedex:Request");
			// Declares on the root node the galtedex prefix that this element and all its child
			// element names use.
			this.xmlSetAttribute(node, "xmlns:galtedex", "http://www.terminal-protocol.example/");
			// Add attributes
			if (this.m_FunctionGroup != null) {
				this.xmlSetAttribute(node, "FunctionGroup", this.m_FunctionGroup);
			}
			if (this.m_Function != null) {
				this.xmlSetAttribute(node, "Function", this.m_Function);
			}
			// A SequenceNumber of 0 is still written as "0"; only null suppresses the attribute.
			if (this.m_SequenceNumber.HasValue) {
				this.xmlSetAttribute(node, "SequenceNumber", this.m_SequenceNumber.Value.ToString());
			}

			// Add child containers
			if (this.m_Amount != null) {
				// Children are appended in this fixed order, the same order in which the XmlNode
				// constructor checks for them.
				this.xmlAddChild(node, "galtedex:Amount", this.m_Amount);
			}
			if (this.m_AmountDue != null) {
				this.xmlAddChild(node, "galtedex:AmountDue", this.m_AmountDue);
			}
			if (this.m_BankingTransactionInformation != null) {
				this.xmlAddChild(node, "galtedex:BankingTransactionInformation", this.m_BankingTransactionInformation);
			}
			if (this.m_TransactionData != null) {
				this.xmlAddChild(node, "galtedex:TransactionData", this.m_TransactionData);
			}
			if (this.m_MerchantOptionList != null) {
				this.xmlAddChild(node, "galtedex:MerchantOptionList", this.m_MerchantOptionList);
			}

			return node;

		}
	}
}

/*
 * Models a FinTransaction/PurchasePhoneAuthorized request that can be built, copied, parsed from
 * an XML node and serialised back. Amount, TransactionData and MerchantOptionList are nested
 * objects handled by their own types. UsrId is a plain number carried as the text of its element.
 * Null fields mark absent attributes or elements, both on read and on write.
 */
using System;
using System.Xml;
using SOLVEFEN.TimApi.Protocol.Galtedex;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
	public class Request_PurchasePhoneAuthorized : Message
	{
		// <Request 
		//          FunctionGroup="FinTransaction" 
		//          Function="PurchasePhoneAuthorized">
//			<galtedex:Amount/>            <!-- mandatory, amount of the payment transaction -->
//			<galtedex:UsrId/>             <!-- mandatory, see UsrId -->
//			<galtedex:TransactionData/>   <!-- mandatory, transaction processing data, host system and POS terminal related -->
//			<galtedex:MerchantOptionList/>   	<!-- mandatory, see MerchantOptionList -->
		// </Request>

		private string m_FunctionGroup;
		private string m_Function;
		private long? m_SequenceNumber;

		private Amount m_Amount;
		/// <summary>
		/// Stored as a nullable number, not as an object; it is read from and written as element
		/// text.
		/// </summary>
		private long? m_UsrId;
		private TransactionData m_TransactionData;
		private MerchantOptionList m_MerchantOptionList;

		/// <summary>
		/// Sets the function group and function that getFunctionGroup and getFunction report.
		/// SequenceNumber, UsrId and the children start null.
		/// </summary>
		public Request_PurchasePhoneAuthorized()
		{
			this.FunctionGroup = "FinTransaction";
			this.Function = "PurchasePhoneAuthorized";
		}

		/// <summary>
		/// UsrId is copied by value like the attributes; the three nested objects get fresh copies,
		/// and nulls are kept.
		/// </summary>
		public Request_PurchasePhoneAuthorized(Request_PurchasePhoneAuthorized value) : base(value)
		{
			this.m_FunctionGroup = value.m_FunctionGroup;
			this.m_Function = value.m_Function;
			this.m_SequenceNumber = value.m_SequenceNumber;
			this.m_UsrId = value.m_UsrId;
			this.m_Amount = (value.m_Amount != null) ? new Amount(value.m_Amount) : null;
			this.m_TransactionData = (value.m_TransactionData != null) ? new TransactionData(value.m_TransactionData) : null;
			this.m_MerchantOptionList = (value.m_MerchantOptionList != null) ? new MerchantOptionList(value.m_MerchantOptionList) : null;
		}

		/// <summary>
		/// Only what the node contains is set, so FunctionGroup and Function stay null when their
		/// attributes are missing.
		/// </summary>
		public Request_PurchasePhoneAuthorized(XmlNode node)
		{
			// Attributes
			if (this.xmlHasAttribute(node, "FunctionGroup"))
			{
				this.m_FunctionGroup = this.xmlGetAttribute(node, "FunctionGroup");
			}
			if (this.xmlHasAttribute(node, "Function"))
			{
				this.m_Function = this.xmlGetAttribute(node, "Function");
			}
			if (this.xmlHasAttribute(node, "SequenceNumber"))
			{
				// An empty attribute gives 0 and an absent one leaves null; "7" gives 7, and
				// non-numeric text throws from Convert.ToInt64.
				this.m_SequenceNumber = (this.xmlGetAttribute(node, "SequenceNumber").Length > 0) ? Convert.ToInt64(this.xmlGetAttribute(node, "SequenceNumber")) : default(long);
			}

			// Nodes
			if (this.xmlHasChild(node, "galtedex:UsrId"))
			{
				// The same rule applies to the UsrId element's text: an empty element such as
				// <galtedex:UsrId/> yields 0, not null, and a later write emits "0".
				this.m_UsrId = (this.xmlGetChild(node, "galtedex:UsrId").getTextContent().Length > 0) ? Convert.ToInt64(this.xmlGetChild(node, "galtedex:UsrId").getTextContent()) : default(long);
			}
			if (this.xmlHasChild(node, "galtedex:Amount"))
			{
				this.m_Amount = new Amount(this.xmlGetChild(node, "galtedex:Amount"));
			}
			if (this.xmlHasChild(node, "galtedex:TransactionData"))
			{
				this.m_TransactionData = new TransactionData(this.xmlGetChild(node, "galtedex:TransactionData"));
			}
			if (this.xmlHasChild(node, "galtedex:MerchantOptionList"))
			{
				this.m_MerchantOptionList = new MerchantOptionList(this.xmlGetChild(node, "galtedex:MerchantOptionList"));
			}
		}

		public string FunctionGroup
		{
			get
			{
				return this.m_FunctionGroup;
			}
			set
			{
				this.m_FunctionGroup = value;
			}
		}

		public string Function
		{
			get
			{
				return this.m_Function;
			}
			set
			{
				this.m_Function = value;
			}
		}

		public long? SequenceNumber
		{
			get
			{
				return this.m_SequenceNumber;
			}
			set
			{
				this.m_SequenceNumber = value;
			}
		}

		/// <summary>
		/// A null UsrId leaves the element out of the output entirely.
		/// </summary>
		public long? UsrId
		{
			get
			{
				return this.m_UsrId;
			}
			set
			{
				this.m_UsrId = value;
			}
		}

		/// <summary>
		/// Returns the held Amount itself, so edits made through it show up in the next toXmlNode
		/// call.
		/// </summary>
		public Amount Amount
		{
			get
			{
				return this.m_Amount;
			}
			set
			{
				this.m_Amount = value;
			}
		}

		public TransactionData TransactionData
		{
			get
			{
				return this.m_TransactionData;
			}
			set
			{
				this.m_TransactionData = value;
			}
		}

		public MerchantOptionList MerchantOptionList
		{
			get
			{
				return this.m_MerchantOptionList;
			}
			set
			{
				this.m_MerchantOptionList = value;
			}
		}

		/// <summary>
		/// Returns the Function Group of this message according to the
		/// galtedex request.
		/// </summary>
		public override string getFunctionGroup()
		{
			return this.m_FunctionGroup;
		}

		/// <summary>
		/// Returns the Function of this message according to the
		/// galtedex request.
		/// </summary>
		public override string getFunction()
		{
			return this.m_Function;
		}

		/// <summary>
		/// Returns the sequence number of this message according to the
		/// galtedex request.
		/// </summary>
		public override long? getSequenceNumber()
		{
			// Returns null until a sequence number is set or parsed.
			return this.m_SequenceNumber;
		}

		/// <summary>
		/// Return XmlNode representation of this object
		/// </summary>
		public override XmlNode toXmlNode()
		{
			// message content wrapper
			XmlNode msgNode = new XmlNode("galtedex:Request");

			// Namespace galtedex
			this.xmlSetAttribute(msgNode, "xmlns:galtedex", "http://www.payment-services.example/");

			// Set Attributes
			if (this.m_FunctionGroup != null)
			{
				this.xmlSetAttribute(msgNode, "FunctionGroup", this.m_FunctionGroup);
			}

			if (this.m_Function != null)
			{
				this.xmlSetAttribute(msgNode, "Function", this.m_Function);
			}

			if (this.m_SequenceNumber != null)
			{
				this.xmlSetAttribute(msgNode, "SequenceNumber", this.m_SequenceNumber.Value.ToString());
			}

			// Add Child Nodes
			if (this.m_UsrId != null)
			{
				// UsrId is written as text via ToString and comes first. The output order is
				// therefore UsrId, Amount, TransactionData, MerchantOptionList, whatever the order
				// in the source node.
				this.xmlAddChild(msgNode, "galtedex:UsrId", this.m_UsrId.Value.ToString());
			}
			if (this.m_Amount != null)
			{
				this.xmlAddChild(msgNode, "galtedex:Amount", this.m_Amount);
			}
			if (this.m_TransactionData != null)
			{
				this.xmlAddChild(msgNode, "galtedex:TransactionData", this.m_TransactionData);
			}
			if (this.m_MerchantOptionList != null)
			{
				this.xmlAddChild(msgNode, "galtedex:MerchantOptionList", this.m_MerchantOptionList);
			}

			// Each call builds a new node from the current fields, so it reflects changes made
			// through the setters.
			return msgNode;
		}
	}
}

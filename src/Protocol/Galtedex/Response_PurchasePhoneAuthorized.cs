/*
 * Models the reply to a phone-authorized purchase. Header values travel as root attributes, while
 * transaction information, several amounts, two disclaimer texts, card data and print data travel
 * as child elements. An instance comes from the default constructor with fixed identifying values,
 * from a copy constructor that rebuilds each nested object, or from an XML node where each field
 * is filled only if present. toXmlNode writes back exactly the non-null fields, in the same order
 * the XML constructor reads them.
 */
using System;
using SOLVEFEN.TimApi.Protocol;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
	public  class Response_PurchasePhoneAuthorized : Message
	{
		#region Constructors
		/// <summary>
		/// Sets the function group and function for this reply. The XML path sets no defaults.
		/// </summary>
		public Response_PurchasePhoneAuthorized()
		{
			this.FunctionGroup = "FinTransaction";
			this.Function = "PurchasePhoneAuthorized";
		}
		/// <summary>
		/// constructor for a deep copy
		/// </summary>
		/// <param name="value">original to copy from</param>
		public Response_PurchasePhoneAuthorized(Response_PurchasePhoneAuthorized value) :
				base(value)
		{
			// Identifying and header values are immutable strings or value types, so they are
			// assigned straight across.
			m_FunctionGroup = value.m_FunctionGroup;
			m_Function = value.m_Function;
			m_SequenceNumber = value.m_SequenceNumber;
			m_ResultCode = value.m_ResultCode;
			m_TimeStamp = value.m_TimeStamp;
			// Each nested object gets a fresh instance from its own copy constructor, so edits to
			// the copy's nested objects do not reach the source. Null stays null.
			m_TransactionInformation = value.m_TransactionInformation != null ? new TransactionInformation(value.m_TransactionInformation) : null;
			m_Amount = value.m_Amount != null ? new Amount(value.m_Amount) : null;
			m_AmountDue = value.m_AmountDue != null ? new AmountDue(value.m_AmountDue) : null;
			m_AmountDcc = value.m_AmountDcc != null ? new AmountDcc(value.m_AmountDcc) : null;
			m_AmountSaldo = value.m_AmountSaldo != null ? new AmountSaldo(value.m_AmountSaldo) : null;
			m_DccDisclaimer = value.m_DccDisclaimer;
			m_Disclaimer = value.m_Disclaimer;
			m_CardData = value.m_CardData != null ? new CardData(value.m_CardData) : null;
			m_PrintData = value.m_PrintData != null ? new PrintData(value.m_PrintData) : null;
		}
		/// <summary>
		/// for internal use
		/// </summary>
		/// <param name="node">XML node to construct from</param>
		public Response_PurchasePhoneAuthorized(XmlNode node)
		{
			// Each read is guarded by a presence check, so a partial node leaves the missing
			// fields null instead of failing.
			if (xmlHasAttribute(node, "FunctionGroup"))
			{
				m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
			}
			if (xmlHasAttribute(node, "Function"))
			{
				m_Function = xmlGetAttribute(node, "Function");
			}
			if (xmlHasAttribute(node, "SequenceNumber"))
			{
				// For example, SequenceNumber="7" gives 7, an empty attribute gives 0, and a
				// missing one leaves null. Any non-integer text throws from Convert.ToInt64.
				m_SequenceNumber = (xmlGetAttribute(node, "SequenceNumber").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0);
			}
			if (xmlHasAttribute(node, "ResultCode"))
			{
				m_ResultCode = (xmlGetAttribute(node, "ResultCode").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "ResultCode")) : 0);
			}
			if (xmlHasAttribute(node, "TimeStamp"))
			{
				// Parsed with the same pattern toXmlNode writes with, which keeps the round trip
				// symmetric.
				m_TimeStamp = GetDTfromString("yyyyMMdd'T'HHmmssZ", xmlGetAttribute(node, "TimeStamp"));
			}
			if (xmlHasChild(node, "galtedex:TransactionInformation"))
			{
				m_TransactionInformation = new TransactionInformation(xmlGetChild(node, "galtedex:TransactionInformation"));
			}
			if (xmlHasChild(node, "galtedex:Amount"))
			{
				m_Amount = new Amount(xmlGetChild(node, "galtedex:Amount"));
			}
			if (xmlHasChild(node, "galtedex:AmountDue"))
			{
				m_AmountDue = new AmountDue(xmlGetChild(node, "galtedex:AmountDue"));
			}
			if (xmlHasChild(node, "galtedex:AmountDcc"))
			{
				m_AmountDcc = new AmountDcc(xmlGetChild(node, "galtedex:AmountDcc"));
			}
			if (xmlHasChild(node, "galtedex:AmountSaldo"))
			{
				m_AmountSaldo = new AmountSaldo(xmlGetChild(node, "galtedex:AmountSaldo"));
			}
			if (xmlHasChild(node, "galtedex:DccDisclaimer"))
			{
				// Both disclaimers are kept as raw element text.
				m_DccDisclaimer = xmlGetChild(node, "galtedex:DccDisclaimer").getTextContent();
			}
			if (xmlHasChild(node, "galtedex:Disclaimer"))
			{
				m_Disclaimer = xmlGetChild(node, "galtedex:Disclaimer").getTextContent();
			}
			if (xmlHasChild(node, "galtedex:CardData"))
			{
				m_CardData = new CardData(xmlGetChild(node, "galtedex:CardData"));
			}
			if (xmlHasChild(node, "galtedex:PrintData"))
			{
				m_PrintData = new PrintData(xmlGetChild(node, "galtedex:PrintData"));
			}
		}
		#endregion
		#region Member

		private string m_FunctionGroup;
		private string m_Function;
		private long? m_SequenceNumber = null;
		private long? m_ResultCode = null;
		private DateTime? m_TimeStamp = null;
		/// <summary>
		/// Reference fields hold the instances that were set or parsed. The property setters store
		/// these references without copying.
		/// </summary>
		private TransactionInformation m_TransactionInformation;
		private Amount m_Amount;
		private AmountDue m_AmountDue;
		private AmountDcc m_AmountDcc;
		private AmountSaldo m_AmountSaldo;
		private string m_DccDisclaimer;
		private string m_Disclaimer;
		private CardData m_CardData;
		private PrintData m_PrintData;

		#endregion
		#region Accessors

		public string FunctionGroup
		{
			get
			{
				return m_FunctionGroup;
			}
			set
			{
				m_FunctionGroup = value;
			}
		}

		public  string Function
		{
			get
			{
				return m_Function;
			}
			set
			{
				m_Function = value;
			}
		}

		public  long? SequenceNumber
		{
			get
			{
				return m_SequenceNumber;
			}
			set
			{
				m_SequenceNumber = value;
			}
		}

		public  long? ResultCode
		{
			get
			{
				return m_ResultCode;
			}
			set
			{
				m_ResultCode = value;
			}
		}

		public  DateTime? TimeStamp
		{
			get
			{
				return m_TimeStamp;
			}
			set
			{
				m_TimeStamp = value;
			}
		}

		public  TransactionInformation TransactionInformation
		{
			get
			{
				return m_TransactionInformation;
			}
			set
			{
				m_TransactionInformation = value;
			}
		}

		public  Amount Amount
		{
			get
			{
				return m_Amount;
			}
			set
			{
				m_Amount = value;
			}
		}

		public  AmountDue AmountDue
		{
			get
			{
				return m_AmountDue;
			}
			set
			{
				m_AmountDue = value;
			}
		}

		public  AmountDcc AmountDcc
		{
			get
			{
				return m_AmountDcc;
			}
			set
			{
				m_AmountDcc = value;
			}
		}

		public  AmountSaldo AmountSaldo
		{
			get
			{
				return m_AmountSaldo;
			}
			set
			{
				m_AmountSaldo = value;
			}
		}

		public  string DccDisclaimer
		{
			get
			{
				return m_DccDisclaimer;
			}
			set
			{
				m_DccDisclaimer = value;
			}
		}

		public  string Disclaimer
		{
			get
			{
				return m_Disclaimer;
			}
			set
			{
				m_Disclaimer = value;
			}
		}

		public  CardData CardData
		{
			get
			{
				return m_CardData;
			}
			set
			{
				m_CardData = value;
			}
		}

		public  PrintData PrintData
		{
			get
			{
				return m_PrintData;
			}
			set
			{
				m_PrintData = value;
			}
		}

		#endregion
		#region Functions

		public override string getFunctionGroup()
		{
			return m_FunctionGroup;
		}

		public override string getFunction()
		{
			return m_Function;
		}

		/// <summary>
		/// Null when the node had no SequenceNumber attribute and none was set.
		/// </summary>
		public override Nullable<long> getSequenceNumber()
		{
			return m_SequenceNumber;
		}

		public override XmlNode toXmlNode()
		{
			// The root is always Response with the galtedex prefix declared on it, whatever the
			// function.
			XmlNode node = new XmlNode("galtedex:Response");

			xmlSetAttribute(node, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");

			if (m_FunctionGroup != null)
			{
				xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup);
			}
			if (m_Function != null)
			{
				xmlSetAttribute(node, "Function", m_Function);
			}
			// Nullable values are read through .Value only after the null check. A sequence number
			// parsed from an empty attribute is written back as "0".
			if (m_SequenceNumber != null)
			{
				xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.Value.ToString());
			}
			if (m_ResultCode != null)
			{
				xmlSetAttribute(node, "ResultCode", m_ResultCode.Value.ToString());
			}
			if (m_TimeStamp != null)
			{
				xmlSetAttribute(node, "TimeStamp", SetStringfromDT("yyyyMMdd'T'HHmmssZ", m_TimeStamp.Value));
			}
			if (m_TransactionInformation != null)
			{
				xmlAddChild(node, "galtedex:TransactionInformation", m_TransactionInformation);
			}
			if (m_Amount != null)
			{
				xmlAddChild(node, "galtedex:Amount", m_Amount);
			}
			if (m_AmountDue != null)
			{
				xmlAddChild(node, "galtedex:AmountDue", m_AmountDue);
			}
			if (m_AmountDcc != null)
			{
				xmlAddChild(node, "galtedex:AmountDcc", m_AmountDcc);
			}
			if (m_AmountSaldo != null)
			{
				xmlAddChild(node, "galtedex:AmountSaldo", m_AmountSaldo);
			}
			// DccDisclaimer is emitted before Disclaimer, matching the order the constructor reads
			// them here; Response_Combined uses the reverse order.
			if (m_DccDisclaimer != null)
			{
				xmlAddChild(node, "galtedex:DccDisclaimer", m_DccDisclaimer);
			}
			if (m_Disclaimer != null)
			{
				xmlAddChild(node, "galtedex:Disclaimer", m_Disclaimer);
			}
			if (m_CardData != null)
			{
				xmlAddChild(node, "galtedex:CardData", m_CardData);
			}
			if (m_PrintData != null)
			{
				xmlAddChild(node, "galtedex:PrintData", m_PrintData);
			}

			return node;
		}

		#endregion
	}
}

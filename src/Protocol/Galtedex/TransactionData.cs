/*
 * Holds the transaction details nested inside a reservation request as attributes of one
 * galtedex:TransactionData element. Callers build it empty and set properties, copy it, or parse
 * it from a child element. toXmlNode writes only the fields that are set. Three kinds of
 * conversion apply: flags become "1" or "0", whole numbers use Convert.ToInt64, and one date field
 * uses a pattern string. The remaining references are kept as plain text.
 */
using System;
namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
	public class TransactionData : Container
	{
		public TransactionData()
		{
		}
		public TransactionData(TransactionData value)
			: base(value)
		{
			// All fields are strings or nullable values, so copying them one by one leaves the
			// copy independent of the source.
			m_DccAllowed = value.m_DccAllowed;
			m_PartialApprovalAllowed = value.m_PartialApprovalAllowed;
			m_TrxOriginalDate = value.m_TrxOriginalDate;
			m_EcrSeqCounter = value.m_EcrSeqCounter;
			m_TransRef = value.m_TransRef;
			m_TransSeq = value.m_TransSeq;
			m_CardRef = value.m_CardRef;
			m_TrmTransRef = value.m_TrmTransRef;
			m_AcqTransRef = value.m_AcqTransRef;
			m_AcqId = value.m_AcqId;
			m_PhoneAuthCode = value.m_PhoneAuthCode;
			m_TipAllowed = value.m_TipAllowed;
		}
		/// <summary>
		/// Every field stays null unless its attribute is present, so a parse and write keeps
		/// absent attributes absent.
		/// </summary>
		public TransactionData(XmlNode node)
		{
			if (xmlHasAttribute(node, "DccAllowed"))
			{
				// Only the exact text "1" reads as true. "0", "true", "yes" and an empty value all
				// read as false rather than null.
				m_DccAllowed = xmlGetAttribute(node, "DccAllowed") == "1" ? true as bool? : false as bool?;
			}
			if (xmlHasAttribute(node, "PartialApprovalAllowed"))
			{
				m_PartialApprovalAllowed = xmlGetAttribute(node, "PartialApprovalAllowed") == "1" ? true as bool? : false as bool?;
			}
			if (xmlHasAttribute(node, "TrxOriginalDate"))
			{
				// The same pattern string is used by SetStringfromDT in toXmlNode, keeping the
				// date format the same in both directions.
				m_TrxOriginalDate = GetDTfromString("yyyyMMdd'T'HHmmssZ", xmlGetAttribute(node, "TrxOriginalDate"));
			}
			if (xmlHasAttribute(node, "EcrSeqCounter"))
			{
				// An empty counter attribute gives 0 while "12" gives 12. TransRef, TransSeq and
				// AcqId are read the same way, and non-numeric text in any of them throws.
				m_EcrSeqCounter = xmlGetAttribute(node, "EcrSeqCounter").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "EcrSeqCounter")) : 0;
			}
			if (xmlHasAttribute(node, "TransRef"))
			{
				m_TransRef = xmlGetAttribute(node, "TransRef").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "TransRef")) : 0;
			}
			if (xmlHasAttribute(node, "TransSeq"))
			{
				m_TransSeq = xmlGetAttribute(node, "TransSeq").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "TransSeq")) : 0;
			}
			if (xmlHasAttribute(node, "CardRef"))
			{
				// CardRef, TrmTransRef, AcqTransRef and PhoneAuthCode are kept verbatim as text,
				// so leading zeros or letters in them survive a round trip.
				m_CardRef = xmlGetAttribute(node, "CardRef");
			}
			if (xmlHasAttribute(node, "TrmTransRef"))
			{
				m_TrmTransRef = xmlGetAttribute(node, "TrmTransRef");
			}
			if (xmlHasAttribute(node, "AcqTransRef"))
			{
				m_AcqTransRef = xmlGetAttribute(node, "AcqTransRef");
			}
			if (xmlHasAttribute(node, "AcqId"))
			{
				m_AcqId = xmlGetAttribute(node, "AcqId").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "AcqId")) : 0;
			}
			if (xmlHasAttribute(node, "PhoneAuthCode"))
			{
				m_PhoneAuthCode = xmlGetAttribute(node, "PhoneAuthCode");
			}
			if (xmlHasAttribute(node, "TipAllowed"))
			{
				// TipAllowed is read like the other flags, so any value other than "1" is false.
				m_TipAllowed = xmlGetAttribute(node, "TipAllowed") == "1" ? true as bool? : false as bool?;
			}
		}
		public bool? DccAllowed
		{
			get
			{
				return m_DccAllowed;
			}
			set
			{
				m_DccAllowed = value;
			}
		}
		public bool? PartialApprovalAllowed
		{
			get
			{
				return m_PartialApprovalAllowed;
			}
			set
			{
				m_PartialApprovalAllowed = value;
			}
		}
		public DateTime? TrxOriginalDate
		{
			get
			{
				return m_TrxOriginalDate;
			}
			set
			{
				m_TrxOriginalDate = value;
			}
		}
		public long? EcrSeqCounter
		{
			get
			{
				return m_EcrSeqCounter;
			}
			set
			{
				m_EcrSeqCounter = value;
			}
		}
		public long? TransRef
		{
			get
			{
				return m_TransRef;
			}
			set
			{
				m_TransRef = value;
			}
		}
		public long? TransSeq
		{
			get
			{
				return m_TransSeq;
			}
			set
			{
				m_TransSeq = value;
			}
		}
		public string CardRef
		{
			get
			{
				return m_CardRef;
			}
			set
			{
				m_CardRef = value;
			}
		}
		public string TrmTransRef
		{
			get
			{
				return m_TrmTransRef;
			}
			set
			{
				m_TrmTransRef = value;
			}
		}
		public string AcqTransRef
		{
			get
			{
				return m_AcqTransRef;
			}
			set
			{
				m_AcqTransRef = value;
			}
		}
		public long? AcqId
		{
			get
			{
				return m_AcqId;
			}
			set
			{
				m_AcqId = value;
			}
		}
		public string PhoneAuthCode
		{
			get
			{
				return m_PhoneAuthCode;
			}
			set
			{
				m_PhoneAuthCode = value;
			}
		}
		public bool? TipAllowed
		{
			get
			{
				return m_TipAllowed;
			}
			set
			{
				m_TipAllowed = value;
			}
		}
		public override XmlNode toXmlNode()
		{
			var node = new XmlNode("galtedex:TransactionData");
			// Flags are written as "1" or "0", which the constructor reads back to the same value.
			if (m_DccAllowed != null)
				xmlSetAttribute(node, "DccAllowed", m_DccAllowed.Value ? "1" : "0");

			if (m_PartialApprovalAllowed != null)
				xmlSetAttribute(node, "PartialApprovalAllowed", m_PartialApprovalAllowed.Value ? "1" : "0");

			if (m_TrxOriginalDate != null)
				xmlSetAttribute(node, "TrxOriginalDate", SetStringfromDT("yyyyMMdd'T'HHmmssZ", m_TrxOriginalDate.Value));

			// Numbers are written in their plain decimal form, so a counter parsed from an empty
			// attribute comes back as "0".
			if (m_EcrSeqCounter != null)
				xmlSetAttribute(node, "EcrSeqCounter", m_EcrSeqCounter.Value.ToString());

			if (m_TransRef != null)
				xmlSetAttribute(node, "TransRef", m_TransRef.Value.ToString());

			if (m_TransSeq != null)
				xmlSetAttribute(node, "TransSeq", m_TransSeq.Value.ToString());

			if (m_CardRef != null)
				xmlSetAttribute(node, "CardRef", m_CardRef);

			if (m_TrmTransRef != null)
				xmlSetAttribute(node, "TrmTransRef", m_TrmTransRef);

			if (m_AcqTransRef != null)
				xmlSetAttribute(node, "AcqTransRef", m_AcqTransRef);

			if (m_AcqId != null)
				xmlSetAttribute(node, "AcqId", m_AcqId.Value.ToString());

			if (m_PhoneAuthCode != null)
				xmlSetAttribute(node, "PhoneAuthCode", m_PhoneAuthCode);

			// Attributes are written in a fixed order that ends with TipAllowed, whatever order
			// they had in the parsed element.
			if (m_TipAllowed != null)
				xmlSetAttribute(node, "TipAllowed", m_TipAllowed.Value ? "1" : "0");

			return node;
		}
		private string m_CardRef;
		private string m_TrmTransRef;
		private string m_AcqTransRef;
		private string m_PhoneAuthCode;
		private bool? m_DccAllowed = null;
		private bool? m_PartialApprovalAllowed = null;
		private DateTime? m_TrxOriginalDate = null;
		private long? m_EcrSeqCounter = null;
		private long? m_TransRef = null;
		private long? m_TransSeq = null;
		private long? m_AcqId = null;
		private bool? m_TipAllowed = null;
	}
}

/*
 * Holds card and account details of a banking transaction and moves them between object fields and
 * the attributes of a galtedex:BankingTransactionInformation element. The XML constructor reads
 * whichever attributes are present, and toXmlNode writes back only fields that are not null, so a
 * field left null is simply absent on the wire.
 */
using System;
using System.Xml;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
	public class BankingTransactionInformation : Container
	{

		private string m_CardNumber;
		private string m_CardholderName;
		private string m_ClientIdentifier;
		private string m_CardId;
		/// <summary>
		/// Nullable so that a missing attribute stays null and is omitted when serialised; an empty
		/// attribute, by contrast, is read as 0.
		/// </summary>
		private long? m_AccountNumber = null;
		private long? m_PersonOid = null;

		public BankingTransactionInformation()
		{
		}

		/// <summary>
		/// Copies all six fields after the base copy. Strings and long? values need no deeper copy.
		/// </summary>
		public BankingTransactionInformation(BankingTransactionInformation value) : base(value)
		{
			m_CardNumber = value.m_CardNumber;
			m_CardholderName = value.m_CardholderName;
			m_ClientIdentifier = value.m_ClientIdentifier;
			m_AccountNumber = value.m_AccountNumber;
			m_PersonOid = value.m_PersonOid;
			m_CardId = value.m_CardId;
		}

		public BankingTransactionInformation(XmlNode node)
		{
			if (xmlHasAttribute(node, "CardNumber"))
			{
				m_CardNumber = xmlGetAttribute(node, "CardNumber");
			}
			if (xmlHasAttribute(node, "CardholderName"))
			{
				m_CardholderName = xmlGetAttribute(node, "CardholderName");
			}
			if (xmlHasAttribute(node, "ClientIdentifier"))
			{
				m_ClientIdentifier = xmlGetAttribute(node, "ClientIdentifier");
			}
			if (xmlHasAttribute(node, "AccountNumber"))
			{
				// An empty attribute becomes 0 instead of null, so AccountNumber="" serialises
				// back as "0". A non-numeric value such as "12a" makes Convert.ToInt64 throw
				// FormatException and aborts the constructor.
				m_AccountNumber = xmlGetAttribute(node, "AccountNumber").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "AccountNumber")) : 0L;
			}
			if (xmlHasAttribute(node, "PersonOid"))
			{
				m_PersonOid = xmlGetAttribute(node, "PersonOid").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "PersonOid")) : 0L;
			}
			if (xmlHasAttribute(node, "CardId"))
			{
				m_CardId = xmlGetAttribute(node, "CardId");
			}

		}

		public string CardNumber
		{
			get
			{
				return m_CardNumber;
			}
			set
			{
				m_CardNumber = value;
			}
		}
		public string CardholderName
		{
			get
			{
				return m_CardholderName;
			}
			set
			{
				m_CardholderName = value;
			}
		}
		public string ClientIdentifier
		{
			get
			{
				return m_ClientIdentifier;
			}
			set
			{
				m_ClientIdentifier = value;
			}
		}
		public long? AccountNumber
		{
			get
			{
				return m_AccountNumber;
			}
			set
			{
				m_AccountNumber = value;
			}
		}
		public long? PersonOid
		{
			get
			{
				return m_PersonOid;
			}
			set
			{
				m_PersonOid = value;
			}
		}
		public string CardId
		{
			get
			{
				return m_CardId;
			}
			set
			{
				m_CardId = value;
			}
		}

		/// <summary>
		/// Declares no namespace of its own, unlike the message classes that set xmlns:galtedex on
		/// their root element.
		/// </summary>
		public override XmlNode toXmlNode()
		{
			XmlNode node = new XmlNode("galtedex:BankingTransactionInformation");

			if (m_CardNumber != null)
			{
				xmlSetAttribute(node, "CardNumber", m_CardNumber);
			}
			if (m_CardholderName != null)
			{
				xmlSetAttribute(node, "CardholderName", m_CardholderName);
			}
			if (m_ClientIdentifier != null)
			{
				xmlSetAttribute(node, "ClientIdentifier", m_ClientIdentifier);
			}
			if (m_AccountNumber != null)
			{
				xmlSetAttribute(node, "AccountNumber", m_AccountNumber.ToString());
			}
			if (m_PersonOid != null)
			{
				xmlSetAttribute(node, "PersonOid", m_PersonOid.ToString());
			}
			if (m_CardId != null)
			{
				xmlSetAttribute(node, "CardId", m_CardId);
			}


			return node;
		}

	}

}

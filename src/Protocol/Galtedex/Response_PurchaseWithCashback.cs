/*
 * Models the PurchaseWithCashback response of the FinTransaction function group and converts it to
 * and from an XML element. An instance is filled in one of three ways: the parameterless
 * constructor presets the function group and function names, the XmlNode constructor reads
 * attributes and prefixed child elements, and the copy constructor duplicates another instance.
 * The properties then expose each part. toXmlNode writes the same attribute and child names that
 * the XmlNode constructor reads, so an element it produces can be parsed back. Every part is
 * optional: absent input leaves a field null, and null fields are left out of the output.
 */
using System;
using System.Xml;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
	/// <summary>
	/// Response
	///
	/// Extends Message
	/// </summary>
	public class Response_PurchaseWithCashback : Message
	{
	
		/// <summary>
		/// Strings and nested objects stay null, and the three nullable values stay without a
		/// value, until they are set; toXmlNode skips any member left in that state.
		/// </summary>
		private System.String m_FunctionGroup;
		private System.String m_Function;
		private System.Nullable<long> m_SequenceNumber = null;
		private System.Nullable<long> m_ResultCode = null;
		private System.Nullable<DateTime> m_TimeStamp = null;
		private TransactionInformation m_TransactionInformation;
		private Amount m_Amount;
		private AmountOther m_AmountOther;
		private AmountDue m_AmountDue;
		private AmountDcc m_AmountDcc;
		private AmountSaldo m_AmountSaldo;
		private System.String m_DccDisclaimer;
		private System.String m_Disclaimer;
		private CardData m_CardData;
		private PrintData m_PrintData;
	
		/// <summary>
		/// Presets the function group and function names that toXmlNode writes as attributes; all
		/// other parts start unset.
		/// </summary>
		public Response_PurchaseWithCashback()
		{
			FunctionGroup = "FinTransaction";
			Function = "PurchaseWithCashback";
		}
	
		/// <summary>
		/// Deep copy: each nested object is cloned through its own copy constructor and a null
		/// stays null, so changing a nested object of the copy leaves the source untouched. Strings
		/// and nullable values are assigned directly.
		/// </summary>
		public Response_PurchaseWithCashback(Response_PurchaseWithCashback value) : base(value)
		{
			m_FunctionGroup = value.m_FunctionGroup;
			m_Function = value.m_Function;
			m_SequenceNumber = value.m_SequenceNumber;
			m_ResultCode = value.m_ResultCode;
			m_TimeStamp = value.m_TimeStamp;
			m_TransactionInformation = (value.m_TransactionInformation != null) ? new TransactionInformation(value.m_TransactionInformation) : null;
			m_Amount = (value.m_Amount != null) ? new Amount(value.m_Amount) : null;
			m_AmountOther = (value.m_AmountOther != null) ? new AmountOther(value.m_AmountOther) : null;
			m_AmountDue = (value.m_AmountDue != null) ? new AmountDue(value.m_AmountDue) : null;
			m_AmountDcc = (value.m_AmountDcc != null) ? new AmountDcc(value.m_AmountDcc) : null;
			m_AmountSaldo = (value.m_AmountSaldo != null) ? new AmountSaldo(value.m_AmountSaldo) : null;
			m_DccDisclaimer = value.m_DccDisclaimer;
			m_Disclaimer = value.m_Disclaimer;
			m_CardData = (value.m_CardData != null) ? new CardData(value.m_CardData) : null;
			m_PrintData = (value.m_PrintData != null) ? new PrintData(value.m_PrintData) : null;
		}
	
		/// <summary>
		/// Unlike the parameterless constructor, this presets nothing, so a missing FunctionGroup
		/// or Function attribute leaves that property null.
		/// </summary>
		public Response_PurchaseWithCashback(XmlNode node)
		{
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
				// An attribute that is present but empty gives 0, while an absent one leaves null.
				// Non-numeric text makes Convert.ToInt64 throw FormatException, and a number
				// beyond the long range throws OverflowException; ResultCode below follows the
				// same rule.
				m_SequenceNumber = (xmlGetAttribute(node, "SequenceNumber").Length > (0))?Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")):0;
            }
			if (xmlHasAttribute(node, "ResultCode"))
			{
				m_ResultCode = (xmlGetAttribute(node, "ResultCode").Length > (0))?Convert.ToInt64(xmlGetAttribute(node, "ResultCode")):0;
            }
			if (xmlHasAttribute(node, "TimeStamp"))
			{
				// Parsed with the same pattern string that toXmlNode uses when writing, so a time
				// stamp keeps one textual form in both directions.
				m_TimeStamp = GetDTfromString("yyyyMMdd'T'HHmmssZ", xmlGetAttribute(node, "TimeStamp"));
            }
			// Child elements are looked up by their galtedex-prefixed names, which are the same
			// names toXmlNode emits.
			if (xmlHasChild(node, "galtedex:TransactionInformation"))
			{
				m_TransactionInformation = new TransactionInformation(xmlGetChild(node, "galtedex:TransactionInformation"));
            }
			if (xmlHasChild(node, "galtedex:Amount"))
			{
				m_Amount = new Amount(xmlGetChild(node, "galtedex:Amount"));
            }
			if (xmlHasChild(node, "galtedex:AmountOther"))
			{
				m_AmountOther = new AmountOther(xmlGetChild(node, "galtedex:AmountOther"));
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
				// The two disclaimers are kept as the plain text content of their elements, not as
				// nested objects.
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
	
		public System.String FunctionGroup
		{
			get{return m_FunctionGroup;}
			set{m_FunctionGroup = value;}
		}
	
		public System.String Function
		{
			get{return m_Function;}
			set{m_Function = value;}
		}
	
		public System.Nullable<long> SequenceNumber
		{
			get{return m_SequenceNumber;}
			set{m_SequenceNumber = value;}
		}
	
		public System.Nullable<long> ResultCode
		{
			get{return m_ResultCode;}
			set{m_ResultCode = value;}
		}
	
		public System.Nullable<DateTime> TimeStamp
		{
			get{return m_TimeStamp;}
			set{m_TimeStamp = value;}
		}
	
		/// <summary>
		/// The setters here and below store the given reference as is; only the copy constructor
		/// duplicates nested objects.
		/// </summary>
		public TransactionInformation TransactionInformation
		{
			get{return m_TransactionInformation;}
			set{m_TransactionInformation = value;}
		}
	
		public Amount Amount
		{
			get{return m_Amount;}
			set{m_Amount = value;}
		}
	
		public AmountOther AmountOther
		{
			get{return m_AmountOther;}
			set{m_AmountOther = value;}
		}
	
		public AmountDue AmountDue
		{
			get{return m_AmountDue;}
			set{m_AmountDue = value;}
		}
	
		public AmountDcc AmountDcc
		{
			get{return m_AmountDcc;}
			set{m_AmountDcc = value;}
		}
	
		public AmountSaldo AmountSaldo
		{
			get{return m_AmountSaldo;}
			set{m_AmountSaldo = value;}
		}
	
		public System.String DccDisclaimer
		{
			get{return m_DccDisclaimer;}
			set{m_DccDisclaimer = value;}
		}
	
		public System.String Disclaimer
		{
			get{return m_Disclaimer;}
			set{m_Disclaimer = value;}
		}
	
		public CardData CardData
		{
			get{return m_CardData;}
			set{m_CardData = value;}
		}
	
		public PrintData PrintData
		{
			get{return m_PrintData;}
			set{m_PrintData = value;}
		}

		/// <summary>
		/// These three overrides expose header values to Message; ResultCode and TimeStamp have no
		/// such override.
		/// </summary>
		public override System.String getFunctionGroup()
		{
			return m_FunctionGroup;
		}
		
		public override System.String getFunction()
		{
			return m_Function;
		}
		
		public override System.Nullable<long> getSequenceNumber()
		{
			return m_SequenceNumber;
		}
	
		public override XmlNode toXmlNode()
		{
			// The root is always named galtedex:Response whatever Function holds, and it declares
			// the namespace for that prefix so that the prefixed children are bound.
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
			// Unset nullable values are omitted rather than written as empty attributes, so
			// reading the output back yields null again, not the 0 an empty attribute would give.
			if (m_SequenceNumber.HasValue)
			{
				xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.Value.ToString());
            }
			if (m_ResultCode.HasValue)
			{
				xmlSetAttribute(node, "ResultCode", m_ResultCode.Value.ToString());
            }
			if (m_TimeStamp.HasValue)
			{
				xmlSetAttribute(node, "TimeStamp", SetStringfromDT("yyyyMMdd'T'HHmmssZ", m_TimeStamp.Value));
            }
			// Children are appended in a fixed order: transaction information, the amounts, the
			// disclaimers, card data, then print data; that is their order in the produced
			// element.
			if (m_TransactionInformation != null)
			{
				xmlAddChild(node, "galtedex:TransactionInformation", m_TransactionInformation);
            }
			if (m_Amount != null)
			{
				xmlAddChild(node, "galtedex:Amount", m_Amount);
            }
			if (m_AmountOther != null)
			{
				xmlAddChild(node, "galtedex:AmountOther", m_AmountOther);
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
	}
}

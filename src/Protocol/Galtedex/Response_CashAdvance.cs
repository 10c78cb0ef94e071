/*
 * Maps a CashAdvance response in the FinTransaction group between an object and a galtedex
 * Response element. Header values travel as attributes. Transaction data travels as optional
 * children, including an AmountSaldo element next to the plain, due and DCC amounts. Parsing fills
 * only the fields it finds, copying builds new nested instances, and toXmlNode writes only fields
 * that are not null, putting TransactionInformation first among the children. An empty
 * SequenceNumber or ResultCode attribute reads as 0, while a missing one stays null.
 */
using System;
using System.Xml;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
	/// <summary>
	/// Generated class for Response.CashAdvance
	/// </summary>
	public class Response_CashAdvance : Message 
	{
		private string m_FunctionGroup;
		private string m_Function;
		private long? m_SequenceNumber = null; 
		/// <summary>
		/// A ResultCode parsed from an empty attribute is 0 and cannot afterwards be told apart
		/// from an explicit 0.
		/// </summary>
		private long? m_ResultCode = null; 
		/// <summary>
		/// Formatted and parsed with a single shared pattern string, so reading and writing use the
		/// same layout.
		/// </summary>
		private DateTime? m_TimeStamp = null; 
		private TransactionInformation m_TransactionInformation = null;
		private Amount m_Amount = null;
		private AmountDue m_AmountDue = null;
		private AmountDcc m_AmountDcc = null;
		/// <summary>
		/// AmountSaldo is carried only by this response among the types shown. It follows the same
		/// rule as the other nested objects: null means the element is absent.
		/// </summary>
		private AmountSaldo m_AmountSaldo = null;
		private string m_DccDisclaimer;
		private string m_Disclaimer;
		private CardData m_CardData = null;
		private PrintData m_PrintData = null;

		public Response_CashAdvance()
        {
            // These defaults are set only here. The XML and copy constructors take FunctionGroup
            // and Function from their source instead.
            this.FunctionGroup = "FinTransaction";
            this.Function = "CashAdvance";
        }

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="value">instance to copy</param>
		public Response_CashAdvance(Response_CashAdvance value) : base(value)
		{
			this.m_FunctionGroup = value.m_FunctionGroup;
			this.m_Function = value.m_Function;
			this.m_SequenceNumber = value.m_SequenceNumber;
			this.m_ResultCode = value.m_ResultCode;
			this.m_TimeStamp = value.m_TimeStamp;
			// Each non-null nested object is rebuilt from the source rather than shared, in the
			// same order as the field declarations, and null stays null. The disclaimer strings
			// are assigned directly.
			this.m_TransactionInformation = value.m_TransactionInformation != null ? new TransactionInformation(value.m_TransactionInformation) : null;
			this.m_Amount = value.m_Amount != null ? new Amount(value.m_Amount) : null;
			this.m_AmountDue = value.m_AmountDue != null ? new AmountDue(value.m_AmountDue) : null;
			this.m_AmountDcc = value.m_AmountDcc != null ? new AmountDcc(value.m_AmountDcc) : null;
			this.m_AmountSaldo = value.m_AmountSaldo != null ? new AmountSaldo(value.m_AmountSaldo) : null;
			this.m_DccDisclaimer = value.m_DccDisclaimer;
			this.m_Disclaimer = value.m_Disclaimer;
			this.m_CardData = value.m_CardData != null ? new CardData(value.m_CardData) : null;
			this.m_PrintData = value.m_PrintData != null ? new PrintData(value.m_PrintData) : null;
		}
		
		/// <summary>
		/// create instance from XML node
		/// </summary>
		/// <param name="node">xml node structure</param>
		public Response_CashAdvance(XmlNode node)
		{
			// Each lookup names the attribute or child it wants, so this constructor does not
			// depend on the order of the children. A field whose source is missing keeps its null
			// initializer.
			if (xmlHasAttribute(node, "FunctionGroup"))
			{
				this.m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
			}
			if(xmlHasAttribute(node, "Function"))
			{
				this.m_Function = xmlGetAttribute(node, "Function");
			}
			if(xmlHasAttribute(node, "SequenceNumber"))
			{
				// The attribute is read twice. Empty text gives 0 and "123" gives 123, while text
				// outside the range of long makes Convert.ToInt64 throw OverflowException.
				this.m_SequenceNumber = xmlGetAttribute(node, "SequenceNumber").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0;
			}
			if(xmlHasAttribute(node, "ResultCode"))
			{
				// Same rule as SequenceNumber: a present but empty ResultCode becomes 0.
				this.m_ResultCode = xmlGetAttribute(node, "ResultCode").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "ResultCode")) : 0;
			}
			if(xmlHasAttribute(node, "TimeStamp"))
			{
				// The attribute text is converted with the pattern that toXmlNode also writes.
				this.m_TimeStamp = GetDTfromString("yyyyMMdd'T'HHmmssZ", xmlGetAttribute(node, "TimeStamp"));
			}
			if(xmlHasChild(node, "galtedex:TransactionInformation"))
			{
				this.m_TransactionInformation = new TransactionInformation(xmlGetChild(node, "galtedex:TransactionInformation"));
			};
			
			if(xmlHasChild(node, "galtedex:Amount"))
			{
				this.m_Amount = new Amount(xmlGetChild(node, "galtedex:Amount"));
			};
			
			if(xmlHasChild(node, "galtedex:AmountDue"))
			{
				this.m_AmountDue = new AmountDue(xmlGetChild(node, "galtedex:AmountDue"));
			};
			
			if(xmlHasChild(node, "galtedex:AmountDcc"))
			{
				this.m_AmountDcc = new AmountDcc(xmlGetChild(node, "galtedex:AmountDcc"));
			};
			
			if(xmlHasChild(node, "galtedex:AmountSaldo"))
			{
				// The AmountSaldo child is handed whole to that type's XmlNode constructor, like
				// the other amounts.
				this.m_AmountSaldo = new AmountSaldo(xmlGetChild(node, "galtedex:AmountSaldo"));
			};
			
			if(xmlHasChild(node, "galtedex:DccDisclaimer"))
			{
				// The text content is stored as returned, with no trimming or conversion at this
				// level.
				this.m_DccDisclaimer = xmlGetChild(node, "galtedex:DccDisclaimer").getTextContent();
			};
			
			if(xmlHasChild(node, "galtedex:Disclaimer"))
			{
				this.m_Disclaimer = xmlGetChild(node, "galtedex:Disclaimer").getTextContent();
			};
			
			if(xmlHasChild(node, "galtedex:CardData"))
			{
				this.m_CardData = new CardData(xmlGetChild(node, "galtedex:CardData"));
			};
			
			if(xmlHasChild(node, "galtedex:PrintData"))
			{
				this.m_PrintData = new PrintData(xmlGetChild(node, "galtedex:PrintData"));
			};
		}

		/// <summary>
		/// Galtedex function group
		/// </summary>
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

		/// <summary>
		/// Galtedex function
		/// </summary>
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

		/// <summary>
		/// sequence number as obtained by request
		/// </summary>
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
		/// transaction result
		/// </summary>
		public long? ResultCode
		{
			get
			{
				return this.m_ResultCode;
			}
			set
			{
				this.m_ResultCode = value;
			}
		}

		/// <summary>
		/// timestamp of message creation
		/// </summary>
		public DateTime? TimeStamp
		{
			get
			{
				return this.m_TimeStamp;
			}
			set
			{
				this.m_TimeStamp = value;
			}
		}

		/// <summary>
		/// optional transaction information; shall be used for all response messages which contain transaction data.
		/// </summary>
		public TransactionInformation TransactionInformation
		{
			get
			{
				return this.m_TransactionInformation;
			}
			set
			{
				this.m_TransactionInformation = value;
			}
		}

		/// <summary>
		/// The Amount, AmountDue and AmountDcc setters accept null, which removes the matching
		/// element from the next toXmlNode output.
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

		public AmountDue AmountDue
		{
			get
			{
				return this.m_AmountDue;
			}
			set
			{
				this.m_AmountDue = value;
			}
		}

		public AmountDcc AmountDcc
		{
			get
			{
				return this.m_AmountDcc;
			}
			set
			{
				this.m_AmountDcc = value;
			}
		}

		public AmountSaldo AmountSaldo
		{
			get
			{
				return this.m_AmountSaldo;
			}
			set
			{
				this.m_AmountSaldo = value;
			}
		}

		/// <summary>
		/// currency exchange confirmation field to be displayed to the costumer
		/// </summary>
		public string DccDisclaimer
		{
			get
			{
				return this.m_DccDisclaimer;
			}
			set
			{
				this.m_DccDisclaimer = value;
			}
		}

		/// <summary>
		/// A null Disclaimer drops the element, while an empty string still emits it.
		/// </summary>
		public string Disclaimer
		{
			get
			{
				return this.m_Disclaimer;
			}
			set
			{
				this.m_Disclaimer = value;
			}
		}

		/// <summary>
		/// Card data information resp_over logic layer
		/// </summary>
		public CardData CardData
		{
			get
			{
				return this.m_CardData;
			}
			set
			{
				this.m_CardData = value;
			}
		}

		/// <summary>
		/// Printdata over logic layer
		/// </summary>
		public PrintData PrintData
		{
			get
			{
				return this.m_PrintData;
			}
			set
			{
				this.m_PrintData = value;
			}
		}

        /// <summary>
        /// indicates the correct message type when processing generic messages
        /// </summary>
		public override string getFunctionGroup()
        {
            // Returns the field directly, so it reflects any later change made through the
            // FunctionGroup property, including null.
            return m_FunctionGroup;
        }

        /// <summary>
        /// indicates the correct message type when processing generic messages
        /// </summary>
        public override string getFunction()
        {
            return m_Function;
        }

        /// <summary>
        /// indicates the correct message type when processing generic messages
        /// </summary>
        public override long? getSequenceNumber()
        {
            return m_SequenceNumber;
        }

        /// <summary>
        /// Serializes class instance to a galtedex xml node structure
        /// </summary>
        public override XmlNode toXmlNode()
		{
			// The root name Response matches the other response types, so the Function attribute
			// is what tells a CashAdvance response apart.
			XmlNode node = new XmlNode("galtedex:Response");
			
			xmlSetAttribute(node, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");
			
			// Each header attribute is written on its own, so a null Function omits only that
			// attribute and leaves the rest.
			if(this.m_FunctionGroup != null)
			{
				xmlSetAttribute(node, "FunctionGroup", this.m_FunctionGroup);
			}
			if(this.m_Function != null)
			{
				xmlSetAttribute(node, "Function", this.m_Function);
			}
			if(this.m_SequenceNumber.HasValue)
			{
				xmlSetAttribute(node, "SequenceNumber", this.m_SequenceNumber.Value.ToString());
			}
			if(this.m_ResultCode.HasValue)
			{
				xmlSetAttribute(node, "ResultCode", this.m_ResultCode.Value.ToString());
			}
			if(this.m_TimeStamp.HasValue)
			{
				xmlSetAttribute(node, "TimeStamp", SetStringfromDT("yyyyMMdd'T'HHmmssZ", this.m_TimeStamp.Value));
			}
			
			// TransactionInformation is emitted before the amounts here, unlike the
			// AdjustReservation response, which writes Amount first.
			if(this.m_TransactionInformation != null)
			{
				xmlAddChild(node, "galtedex:TransactionInformation", this.m_TransactionInformation);
			}
		
			if(this.m_Amount != null)
			{
				xmlAddChild(node, "galtedex:Amount", this.m_Amount);
			}
		
			if(this.m_AmountDue != null)
			{
				xmlAddChild(node, "galtedex:AmountDue", this.m_AmountDue);
			}
		
			if(this.m_AmountDcc != null)
			{
				xmlAddChild(node, "galtedex:AmountDcc", this.m_AmountDcc);
			}
		
			// AmountSaldo comes after the DCC amount and before the disclaimers.
			if(this.m_AmountSaldo != null)
			{
				xmlAddChild(node, "galtedex:AmountSaldo", this.m_AmountSaldo);
			}
		
			// Only null is skipped, so an empty DccDisclaimer still produces an element.
			if(this.m_DccDisclaimer != null)
			{
				xmlAddChild(node, "galtedex:DccDisclaimer", this.m_DccDisclaimer);
			}
		
			if(this.m_Disclaimer != null)
			{
				xmlAddChild(node, "galtedex:Disclaimer", this.m_Disclaimer);
			}
		
			if(this.m_CardData != null)
			{
				xmlAddChild(node, "galtedex:CardData", this.m_CardData);
			}
		
			if(this.m_PrintData != null)
			{
				// PrintData is the last child appended, after CardData.
				xmlAddChild(node, "galtedex:PrintData", this.m_PrintData);
			}
		
			return node;
		}
	}
}

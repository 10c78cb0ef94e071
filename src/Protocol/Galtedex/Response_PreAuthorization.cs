/*
 * Holds the terminal's reply to a pre-authorization request and converts it to and from an XML
 * element. There are three ways to build one: the default constructor fills in the two function
 * names, the copy constructor clones another reply, and the XmlNode constructor reads whatever
 * attributes and child elements are present. Each optional value stays null until it is set or
 * parsed. toXmlNode later writes only the values that are not null, so a value that was absent on
 * input is also absent on output. The get overrides at the end hand the same fields to the Message
 * base class.
 */
using System;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class Response_PreAuthorization : Message
    {
        private string	m_FunctionGroup;
        private string	m_Function;
        private Amount	m_Amount;
        private AmountDcc	m_AmountDcc;
        private Basket	m_Basket;
        private AdditionalInfoList	m_AdditionalInfoList;
        private PrintData	m_PrintData;
        private string	m_DccDisclaimer;
        private string	m_Disclaimer;
        private AmountSaldo	m_AmountSaldo;
        private CardData	m_CardData;
        private TransactionInformation	m_TransactionInformation;
        /// <summary>
        /// A null here means the attribute was absent. An empty attribute parses to 0 instead, so
        /// null and 0 must not be treated as the same thing.
        /// </summary>
        private long? m_SequenceNumber = null;
        private long? m_ResultCode = null;
        private DateTime? m_TimeStamp = null;

        /// <summary>
        /// Sets the names through the properties. The XmlNode constructor does not do this, so a
        /// parsed reply without these attributes keeps both names null.
        /// </summary>
        public Response_PreAuthorization()
        {
            FunctionGroup = "FinTransaction";
            Function = "PreAuthorization";
        }

        /// <summary>
        /// Strings cannot be changed in place, and the nullable long and DateTime fields are value
        /// types, so assigning them directly gives the copy its own values.
        /// </summary>
        public Response_PreAuthorization(Response_PreAuthorization value)
            : base(value)
        {
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
            m_SequenceNumber = value.m_SequenceNumber;
            m_ResultCode = value.m_ResultCode;
            m_TimeStamp = value.m_TimeStamp;
            // Each non-null child is rebuilt through that child type's own copy constructor, so
            // the copy holds different child instances from the source; a null child stays null.
            m_Amount = value.m_Amount != null ? new Amount(value.m_Amount) : null;
            m_AmountDcc = value.m_AmountDcc != null ? new AmountDcc(value.m_AmountDcc) : null;
            m_Basket = value.m_Basket != null ? new Basket(value.m_Basket) : null;
            m_AdditionalInfoList = value.m_AdditionalInfoList != null ? new AdditionalInfoList(value.m_AdditionalInfoList) : null;
            m_PrintData = value.m_PrintData != null ? new PrintData(value.m_PrintData) : null;
            m_DccDisclaimer = value.m_DccDisclaimer;
            m_Disclaimer = value.m_Disclaimer;
            m_AmountSaldo = value.m_AmountSaldo != null ? new AmountSaldo(value.m_AmountSaldo) : null;
            m_CardData = value.m_CardData != null ? new CardData(value.m_CardData) : null;
            m_TransactionInformation = value.m_TransactionInformation != null ? new TransactionInformation(value.m_TransactionInformation) : null;
        }

         /// <summary>
         /// Each attribute and child element is read only if the node has it; anything missing
         /// leaves its field null. The base class is built with its parameterless constructor.
         /// </summary>
         public Response_PreAuthorization(XmlNode node)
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
                // An empty attribute becomes 0 rather than null: SequenceNumber="42" gives 42,
                // SequenceNumber="" gives 0, and a missing attribute gives null. Convert.ToInt64
                // throws FormatException on non-numeric text and OverflowException beyond the long
                // range, and either exception leaves this constructor.
                m_SequenceNumber = (xmlGetAttribute(node, "SequenceNumber").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0);
            }

            if (xmlHasAttribute(node, "ResultCode"))
            {
                // ResultCode follows the same rule as SequenceNumber: empty text gives 0,
                // non-numeric text throws, and a missing attribute stays null.
                m_ResultCode = (xmlGetAttribute(node, "ResultCode").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "ResultCode")) : 0);
            }

            if (xmlHasAttribute(node, "TimeStamp"))
            {
                // Parsed with the same pattern string that toXmlNode passes to SetStringfromDT, so
                // reading and writing agree on one layout.
                m_TimeStamp = GetDTfromString("yyyyMMdd'T'HHmmssZ", xmlGetAttribute(node, "TimeStamp"));
            }
            // Child elements are looked up by their galtedex-prefixed names, and each child type
            // parses its own node.
            if (xmlHasChild(node, "galtedex:Amount"))
            {
                m_Amount = new Amount(xmlGetChild(node, "galtedex:Amount"));
            }
            if (xmlHasChild(node, "galtedex:AmountDcc"))
            {
                m_AmountDcc = new AmountDcc(xmlGetChild(node, "galtedex:AmountDcc"));
            }
            if (xmlHasChild(node, "galtedex:Basket"))
            {
                m_Basket = new Basket(xmlGetChild(node, "galtedex:Basket"));
            }
            if (xmlHasChild(node, "galtedex:AdditionalInfoList"))
            {
                m_AdditionalInfoList = new AdditionalInfoList(xmlGetChild(node, "galtedex:AdditionalInfoList"));
            }
            if (xmlHasChild(node, "galtedex:PrintData"))
            {
                m_PrintData = new PrintData(xmlGetChild(node, "galtedex:PrintData"));
            }
            if (xmlHasChild(node, "galtedex:DccDisclaimer"))
            {
                // The two disclaimers are kept as the element's plain text content, not as child
                // objects.
                m_DccDisclaimer = xmlGetChild(node, "galtedex:DccDisclaimer").getTextContent();
            }
            if (xmlHasChild(node, "galtedex:Disclaimer"))
            {
                m_Disclaimer = xmlGetChild(node, "galtedex:Disclaimer").getTextContent();
            }
            if (xmlHasChild(node, "galtedex:AmountSaldo"))
            {
                m_AmountSaldo = new AmountSaldo(xmlGetChild(node, "galtedex:AmountSaldo"));
            }
            if (xmlHasChild(node, "galtedex:CardData"))
            {
                m_CardData = new CardData(xmlGetChild(node, "galtedex:CardData"));
            }
            if (xmlHasChild(node, "galtedex:TransactionInformation"))
            {
                m_TransactionInformation = new TransactionInformation(xmlGetChild(node, "galtedex:TransactionInformation"));
            }
        }

        ///<summary>
        /// The SOLVEFEN function group
        ///</summary>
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

        ///<summary>
        /// The SOLVEFEN function name
        ///</summary>
        public string Function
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

        public long? SequenceNumber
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

        public long? ResultCode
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

        public DateTime? TimeStamp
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
        /// <summary>
        /// The setter stores the given instance itself and the getter returns the stored instance,
        /// so any change made through a reference is seen by this reply. Only the copy constructor
        /// creates new child instances.
        /// </summary>
        public Amount Amount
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
        public AmountDcc AmountDcc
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
        public Basket Basket
        {
            get
            {
                return m_Basket;
            }

            set
            {
                m_Basket = value;
            }
        }
        public AdditionalInfoList AdditionalInfoList
        {
            get
            {
                return m_AdditionalInfoList;
            }

            set
            {
                m_AdditionalInfoList = value;
            }
        }
        public PrintData PrintData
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
        public string DccDisclaimer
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
        public string Disclaimer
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
        public AmountSaldo AmountSaldo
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
        public CardData CardData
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
        public TransactionInformation TransactionInformation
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
         /// <summary>
         /// These overrides return the same fields as the properties, so a value set through
         /// FunctionGroup, Function or SequenceNumber is what the base class sees.
         /// </summary>
         public override string getFunctionGroup()
        {
            return m_FunctionGroup;
        }

        public override string getFunction()
        {
            return m_Function;
        }

        public override long? getSequenceNumber()
        {
            return m_SequenceNumber;
        }

		/// <summary>
		/// The root element is always galtedex:Response, whatever Function holds. The namespace
		/// declaration is written first so that the galtedex prefix on every child name resolves.
		/// Attributes come before children, and the children follow the same order in which the
		/// XmlNode constructor reads them.
		/// </summary>
		public override XmlNode toXmlNode()
		{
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
                // Uses the same pattern string as the parser, so a reply that is written and then
                // read back keeps the same TimeStamp text layout.
                xmlSetAttribute(node, "TimeStamp", SetStringfromDT("yyyyMMdd'T'HHmmssZ", m_TimeStamp.Value));
            }
            if ( m_Amount != null )
            {
                xmlAddChild(node, "galtedex:Amount", m_Amount);
            }
            if ( m_AmountDcc != null )
            {
                xmlAddChild(node, "galtedex:AmountDcc", m_AmountDcc);
            }
            if ( m_Basket != null )
            {
                xmlAddChild(node, "galtedex:Basket", m_Basket);
            }
            if ( m_AdditionalInfoList != null )
            {
                xmlAddChild(node, "galtedex:AdditionalInfoList", m_AdditionalInfoList);
            }
            if ( m_PrintData != null )
            {
                xmlAddChild(node, "galtedex:PrintData", m_PrintData);
            }
            // The disclaimers go to xmlAddChild as strings, while the other children are passed as
            // objects.
            if ( m_DccDisclaimer != null )
            {
                xmlAddChild(node, "galtedex:DccDisclaimer", m_DccDisclaimer);
            }
            if ( m_Disclaimer != null )
            {
                xmlAddChild(node, "galtedex:Disclaimer", m_Disclaimer);
            }
            if ( m_AmountSaldo != null )
            {
                xmlAddChild(node, "galtedex:AmountSaldo", m_AmountSaldo);
            }
            if ( m_CardData != null )
            {
                xmlAddChild(node, "galtedex:CardData", m_CardData);
            }
            if ( m_TransactionInformation != null )
            {
                xmlAddChild(node, "galtedex:TransactionInformation", m_TransactionInformation);
            }
			// The returned node holds only the fields that were non-null at the time of the call.
			// Later changes to this object are not reflected in it.
			return node;
		}
	}
}

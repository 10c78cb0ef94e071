/*
 * Purchase-with-cashback request. It carries the header attributes, a UsrId number, and optional
 * Amount, AmountOther, TransactionData and MerchantOptionList child objects. The default
 * constructor presets "FinTransaction" and "PurchaseWithCashback". The copy constructor clones
 * every non-null child object. The XML constructor reads attributes first and then child elements
 * by name. toXmlNode writes a galtedex:Request element whose attributes are followed by the UsrId
 * text child and the four object children in a fixed order, each omitted when null.
 */
using System;
using System.Xml;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class Request_PurchaseWithCashback : Message	// not abstract
    {
        #region private variables
        private string m_FunctionGroup;
        private string m_Function;
        private long? m_SequenceNumber = null;
        /// <summary>
        /// UsrId is stored as the text of a galtedex:UsrId child element, not as an attribute like
        /// SequenceNumber; null leaves that element out.
        /// </summary>
        private long? m_UsrId = null;
		private Amount m_Amount;
		private AmountOther m_AmountOther;
                private TransactionData m_TransactionData;
		private MerchantOptionList m_MerchantOptionList;
		#endregion


        #region constructor

        /// <summary>
        /// UsrId and SequenceNumber stay null until set, so a fresh instance serializes without
        /// either.
        /// </summary>
        public Request_PurchaseWithCashback()
        {
            FunctionGroup = "FinTransaction";
            Function = "PurchaseWithCashback";
        }

        public Request_PurchaseWithCashback(Request_PurchaseWithCashback value)
            :
            base(value)	// deep copy of inherited messages
        {
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
            m_SequenceNumber = value.m_SequenceNumber;
            // Nullable longs are value types, so plain assignment copies them.
            m_UsrId = value.m_UsrId;
			m_Amount = value.m_Amount != null ? new Amount(value.m_Amount) : null;
			// AmountOther is a separate type from Amount and is cloned through its own copy
			// constructor.
			m_AmountOther = value.m_AmountOther != null ? new AmountOther(value.m_AmountOther) : null;
			m_TransactionData = value.m_TransactionData != null ? new TransactionData(value.m_TransactionData) : null;
			m_MerchantOptionList = value.m_MerchantOptionList != null ? new MerchantOptionList(value.m_MerchantOptionList) : null;

        }

        public Request_PurchaseWithCashback(XmlNode node)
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
                // An empty attribute gives 0, and non-numeric text throws FormatException.
                m_SequenceNumber = ((xmlGetAttribute(node, "SequenceNumber").Length > 0) ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0);
            }

            if (xmlHasChild(node, "galtedex:UsrId"))
            {
                // The child's text content is parsed: "123" gives 123, and empty text gives 0
                // rather than null. Non-numeric text throws FormatException.
                m_UsrId = ((xmlGetChild(node, "galtedex:UsrId").getTextContent().Length > 0) ? Convert.ToInt64(xmlGetChild(node, "galtedex:UsrId").getTextContent()) : 0);
            }
        
            if (xmlHasChild(node, "galtedex:Amount"))
			{
            	m_Amount = new Amount(xmlGetChild(node, "galtedex:Amount"));
			}

            if (xmlHasChild(node, "galtedex:AmountOther"))
			{
            	m_AmountOther = new AmountOther(xmlGetChild(node, "galtedex:AmountOther"));
			}

            if (xmlHasChild(node, "galtedex:TransactionData"))
			{
            	m_TransactionData = new TransactionData(xmlGetChild(node, "galtedex:TransactionData"));
			}
        
            if (xmlHasChild(node, "galtedex:MerchantOptionList"))
			{
            	m_MerchantOptionList = new MerchantOptionList(xmlGetChild(node, "galtedex:MerchantOptionList"));
			}
        }
        #endregion

		#region helper methods
		
		public string FunctionGroup
		{
			get { return m_FunctionGroup; }
			set { m_FunctionGroup = value; }
		}

		public string Function
		{
			get { return m_Function; }
			set { m_Function = value; }
		}

		public long? SequenceNumber
		{
			get { return m_SequenceNumber; }
			set { m_SequenceNumber = value; }
		}

		/// <summary>
		/// Setting null removes the UsrId element from the next serialization.
		/// </summary>
		public long? UsrId
		{
			get { return m_UsrId; }
			set { m_UsrId = value; }
		}

		public Amount Amount
		{
			get { return m_Amount; }
			set { m_Amount = value; }
		}

		public AmountOther AmountOther
		{
			get { return m_AmountOther; }
			set { m_AmountOther = value; }
		}

		public TransactionData TransactionData
		{
			get { return m_TransactionData; }
			set { m_TransactionData = value; }
		}
    
		public MerchantOptionList MerchantOptionList
		{
			get { return m_MerchantOptionList; }
			set { m_MerchantOptionList = value; }
		}
		#endregion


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



		public override XmlNode toXmlNode()
		{
			XmlNode node = new XmlNode("galtedex:Request");

			xmlSetAttribute(node, "xmlns:galtedex", "http://www.terminal-protocol.example/");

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

			if (m_UsrId != null)
			{
				// Written as a text child carrying the decimal string, for example "123", which
				// the XML constructor reads back through getTextContent.
				xmlAddChild(node, "galtedex:UsrId", m_UsrId.Value.ToString());
			}
			
			// After UsrId, children follow in the order Amount, AmountOther, TransactionData,
			// MerchantOptionList.
			if (m_Amount != null) {
				xmlAddChild(node, "galtedex:Amount", m_Amount);
			}
			
			if (m_AmountOther != null) {
				xmlAddChild(node, "galtedex:AmountOther", m_AmountOther);
			}
			
			if (m_TransactionData != null) {
				xmlAddChild(node, "galtedex:TransactionData", m_TransactionData);
			}
			
			if (m_MerchantOptionList != null) {
				xmlAddChild(node, "galtedex:MerchantOptionList", m_MerchantOptionList);
			}
			return node;
		}
    }
}

/*
 * Models the request that finalizes a purchase, serialized as a galtedex:Request element. Its
 * attributes carry the function group, function and sequence number, and its optional children
 * carry transaction data, amount, basket and additional info. A new instance is preset to
 * FinTransaction and FinalizePurchase, while the XML constructor takes whatever the attributes
 * say. toXmlNode emits only non-null members, in a fixed child order, so parsing and then
 * serializing reproduces those elements.
 */
using System;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class Request_FinalizePurchase : Message
    {
        /// <summary>
        /// Header fields; the get* overrides below return them unchanged.
        /// </summary>
        private string m_FunctionGroup;
        private string m_Function;
        /// <summary>
        /// Null means no SequenceNumber attribute is written.
        /// </summary>
        private long? m_SequenceNumber = null;
        private TransactionData m_TransactionData;
        private Amount m_Amount;
        private Basket m_Basket;
        private AdditionalInfoList m_AdditionalInfoList;

        public Request_FinalizePurchase()
        {
            // These presets identify the message kind; only this constructor sets them, so the
            // copy and XML constructors keep whatever their source holds.
            FunctionGroup = "FinTransaction";
            Function = "FinalizePurchase";
        }

        public Request_FinalizePurchase(Request_FinalizePurchase value) : base(value)
        {
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
            m_SequenceNumber = value.m_SequenceNumber;
            // Each nested container is copied through its own copy constructor, and a null stays
            // null.
            m_TransactionData = value.m_TransactionData != null ? new TransactionData(value.m_TransactionData) : null;
            m_Amount = value.m_Amount != null ? new Amount(value.m_Amount) : null;
            m_Basket = value.m_Basket != null ? new Basket(value.m_Basket) : null;
            m_AdditionalInfoList = value.m_AdditionalInfoList != null ? new AdditionalInfoList(value.m_AdditionalInfoList) : null;
        }

        public Request_FinalizePurchase(XmlNode node)
        {
            if (xmlHasAttribute(node, "FunctionGroup"))
                m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
            if (xmlHasAttribute(node, "Function"))
                m_Function = xmlGetAttribute(node, "Function");
            // An absent attribute leaves null and an empty one gives 0; non-numeric text throws
            // FormatException.
            if (xmlHasAttribute(node, "SequenceNumber"))
                m_SequenceNumber =
                        ((xmlGetAttribute(node, "SequenceNumber").Length > 0)
                            ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber"))
                            : 0);
            // Children are optional, and a missing one leaves its field null.
            if (xmlHasChild(node, "galtedex:TransactionData"))
                m_TransactionData = new TransactionData(xmlGetChild(node, "galtedex:TransactionData"));
            if (xmlHasChild(node, "galtedex:Amount"))
                m_Amount = new Amount(xmlGetChild(node, "galtedex:Amount"));
            if (xmlHasChild(node, "galtedex:Basket"))
                m_Basket = new Basket(xmlGetChild(node, "galtedex:Basket"));
            if (xmlHasChild(node, "galtedex:AdditionalInfoList"))
                m_AdditionalInfoList = new AdditionalInfoList(xmlGetChild(node, "galtedex:AdditionalInfoList"));
        }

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

        public TransactionData TransactionData
        {
            get { return m_TransactionData; }
            set { m_TransactionData = value; }
        }

        public Amount Amount
        {
            get { return m_Amount; }
            set { m_Amount = value; }
        }

        public Basket Basket
        {
            get { return m_Basket; }
            set { m_Basket = value; }
        }

        public AdditionalInfoList AdditionalInfoList
        {
            get { return m_AdditionalInfoList; }
            set { m_AdditionalInfoList = value; }
        }

        /// <summary>
        /// These overrides expose the header fields through the Message base type and return
        /// exactly what the properties hold.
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

        public override XmlNode toXmlNode()
        {
            XmlNode node = new XmlNode("galtedex:Request");
            // Declares the galtedex prefix on the root so that the prefixed element names resolve.
            xmlSetAttribute(node, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");
            if (m_FunctionGroup != null)
                xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup);
            if (m_Function != null)
                xmlSetAttribute(node, "Function", m_Function);
            if (m_SequenceNumber != null)
                xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.ToString());
            // Children are appended in this order; reordering these blocks changes the order of
            // elements in the output.
            if (m_TransactionData != null)
                xmlAddChild(node, "galtedex:TransactionData", m_TransactionData);
            if (m_Amount != null)
                xmlAddChild(node, "galtedex:Amount", m_Amount);
            if (m_Basket != null)
                xmlAddChild(node, "galtedex:Basket", m_Basket);
            if (m_AdditionalInfoList != null)
                xmlAddChild(node, "galtedex:AdditionalInfoList", m_AdditionalInfoList);
            return node;
        }
    }
}

/*
 * Request message with function group "FinTransaction" and function "PreAuthorization". Group,
 * function and sequence number are attributes of a galtedex:Request root. UsrId, Amount,
 * MerchantOptionList, TransactionData and Language are optional child elements. An instance is
 * built in one of three ways: by the default constructor with group and function preset, by deep
 * copy, or by parsing XML, where each child is read only if present. toXmlNode writes whatever is
 * non-null, so fields left unset never appear in the output.
 */
using System;
using SOLVEFEN.TimApi.Constants;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class Request_PreAuthorization : Message
    {
        /// <summary>
        /// Every payload field starts null and must be set before sending if it is needed.
        /// </summary>
        public Request_PreAuthorization()
        {
            FunctionGroup = "FinTransaction";
            Function = "PreAuthorization";
        }

        public Request_PreAuthorization(Request_PreAuthorization value) : base(value)
        {
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
            m_SequenceNumber = value.m_SequenceNumber;
            m_UsrId = value.m_UsrId;
            // Nested containers are rebuilt through their own copy constructors, so changes to the
            // copy's Amount, option list or transaction data do not reach the source; a null stays
            // null.
            m_Amount = value.m_Amount != null ? new Amount(value.m_Amount) : null;
            m_MerchantOptionList = value.m_MerchantOptionList != null ? new MerchantOptionList(value.m_MerchantOptionList) : null;
            m_TransactionData = value.m_TransactionData != null ? new TransactionData(value.m_TransactionData) : null;
            m_Language = value.m_Language;
        }

        public Request_PreAuthorization(XmlNode node)
        {
            if (xmlHasAttribute(node, "FunctionGroup")) { m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup"); }
            if (xmlHasAttribute(node, "Function")) { m_Function = xmlGetAttribute(node, "Function"); }
            // As in the other requests, an absent attribute leaves null, an empty one gives 0, and
            // text that is not numeric throws FormatException.
            if (xmlHasAttribute(node, "SequenceNumber")) { m_SequenceNumber = xmlGetAttribute(node, "SequenceNumber").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0; }
            // UsrId comes from the child's text rather than an attribute; empty text gives 0.
            if (xmlHasChild(node, "galtedex:UsrId")) { m_UsrId = xmlGetChild(node, "galtedex:UsrId").getTextContent().Length > 0 ? Convert.ToInt64(xmlGetChild(node, "galtedex:UsrId").getTextContent()) : 0; }
            // Each nested child is handed to its type's XML constructor, which parses its own
            // attributes and children.
            if (xmlHasChild(node, "galtedex:Amount")) { m_Amount = new Amount(xmlGetChild(node, "galtedex:Amount")); }
            if (xmlHasChild(node, "galtedex:MerchantOptionList")) { m_MerchantOptionList = new MerchantOptionList(xmlGetChild(node, "galtedex:MerchantOptionList")); }
            if (xmlHasChild(node, "galtedex:TransactionData")) { m_TransactionData = new TransactionData(xmlGetChild(node, "galtedex:TransactionData")); }
            // Language is taken as raw text with no validation.
            if (xmlHasChild(node, "galtedex:Language")) { m_Language = xmlGetChild(node, "galtedex:Language").getTextContent(); }
        }

        private String m_FunctionGroup;
        private String m_Function;
        private long? m_SequenceNumber;
        private long? m_UsrId;
        private Amount m_Amount;
        private MerchantOptionList m_MerchantOptionList;
        private TransactionData m_TransactionData;
        private string m_Language;
        
        /// <summary>
        /// Protocol Function Group
        /// </summary>
        public String FunctionGroup
        {
            get { return m_FunctionGroup; }
            set { m_FunctionGroup = value; }
        }
        /// <summary>
        /// Protocol Function
        /// </summary>
        public String Function
        {
            get { return m_Function; }
            set { m_Function = value; }
        }
        /// <summary>
        /// Sequence Number used for the GALTEDEX protocol
        /// </summary>
        public long? SequenceNumber
        {
            get { return m_SequenceNumber; }
            set { m_SequenceNumber = value; }
        }
        public long? UsrId
        {
            set { m_UsrId = value; }
            get { return m_UsrId; }
        }
        public Amount Amount
        {
            set { m_Amount = value; }
            get { return m_Amount; }
        }

        /// <summary>
        /// Instance of optional element MerchantOptionList
        /// </summary>
        public MerchantOptionList MerchantOptionList
        {
            set { m_MerchantOptionList = value; }
            get { return m_MerchantOptionList; }
        }

        /// <summary>
        /// Instance of optional element TransactionData
        /// </summary>
        public TransactionData TransactionData
        {
            set { m_TransactionData = value; }
            get { return m_TransactionData; }
        }
        public string Language
        {
            set { m_Language = value; }
            get { return m_Language; }
        }


        public override String getFunctionGroup()
        {
            return m_FunctionGroup;
        }
        public override String getFunction()
        {
            return m_Function;
        }
        public override long? getSequenceNumber()
        {
            return m_SequenceNumber;
        }

        /// <summary>
        /// Attributes come first, then children in the fixed order UsrId, Amount,
        /// MerchantOptionList, TransactionData, Language, whatever order the properties were set
        /// in.
        /// </summary>
        public override XmlNode toXmlNode()
        {
            XmlNode root = new XmlNode("galtedex:Request");
            xmlSetAttribute(root, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");
            if (m_FunctionGroup != null) { xmlSetAttribute(root, "FunctionGroup", m_FunctionGroup); }
            if (m_Function != null) { xmlSetAttribute(root, "Function", m_Function); }
            if (m_SequenceNumber != null) { xmlSetAttribute(root, "SequenceNumber", m_SequenceNumber.ToString()); }
            // UsrId and Language go through the string overload of xmlAddChild as text children,
            // while the nested objects go through the container overload.
            if (m_UsrId != null) { xmlAddChild(root, "galtedex:UsrId", m_UsrId.ToString()); }
            if (m_Amount != null) { xmlAddChild(root, "galtedex:Amount", m_Amount); }
            if (m_MerchantOptionList != null) { xmlAddChild(root, "galtedex:MerchantOptionList", m_MerchantOptionList); }
            if (m_TransactionData != null) { xmlAddChild(root, "galtedex:TransactionData", m_TransactionData); }
            if (m_Language != null) { xmlAddChild(root, "galtedex:Language", m_Language); }
            return root;
        }
    }
}

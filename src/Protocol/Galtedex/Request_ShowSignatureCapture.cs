/*
 * Request message with function group "Dialog" and function "ShowSignatureCapture". It extends the
 * common galtedex:Request attributes with two optional children, SignatureData and BrandBar. The
 * default constructor presets group and function. The copy constructor deep-copies both children.
 * The XML constructor reads only what is present, and toXmlNode writes back only the non-null
 * fields.
 */
using System;
using SOLVEFEN.TimApi.Constants;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class Request_ShowSignatureCapture : Message
    {
        /// <summary>
        /// SequenceNumber, SignatureData and BrandBar are left null here; toXmlNode omits each one
        /// until it is set.
        /// </summary>
        public Request_ShowSignatureCapture()
        {
            FunctionGroup = "Dialog";
            Function = "ShowSignatureCapture";
        }

        public Request_ShowSignatureCapture(Request_ShowSignatureCapture value) : base(value)
        {
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
            m_SequenceNumber = value.m_SequenceNumber;
            // SignatureData and BrandBar are copied through their own copy constructors, so the
            // two requests share no child objects; nulls are kept as null.
            m_SignatureData = value.m_SignatureData != null ? new SignatureData(value.m_SignatureData) : null;
            m_BrandBar = value.m_BrandBar != null ? new BrandBar(value.m_BrandBar) : null;
        }

        public Request_ShowSignatureCapture(XmlNode node)
        {
            if (xmlHasAttribute(node, "FunctionGroup")) { m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup"); }
            if (xmlHasAttribute(node, "Function")) { m_Function = xmlGetAttribute(node, "Function"); }
            // Absent gives null, empty gives 0, and text that is not numeric throws
            // FormatException.
            if (xmlHasAttribute(node, "SequenceNumber")) { m_SequenceNumber = xmlGetAttribute(node, "SequenceNumber").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0; }
            // Children are looked up by their prefixed names; a child under a different prefix is
            // not found and stays null.
            if (xmlHasChild(node, "galtedex:SignatureData")) { m_SignatureData = new SignatureData(xmlGetChild(node, "galtedex:SignatureData")); }
            if (xmlHasChild(node, "galtedex:BrandBar")) { m_BrandBar = new BrandBar(xmlGetChild(node, "galtedex:BrandBar")); }
        }

        private String m_FunctionGroup;
        private String m_Function;
        private long? m_SequenceNumber;
        private SignatureData m_SignatureData;
        private BrandBar m_BrandBar;
        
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
        /// <summary>
        /// No null check on set; assigning null removes the child from the next toXmlNode output.
        /// </summary>
        public SignatureData SignatureData
        {
            set { m_SignatureData = value; }
            get { return m_SignatureData; }
        }

        /// <summary>
        /// Instance of optional element BrandBar
        /// </summary>
        public BrandBar BrandBar
        {
            set { m_BrandBar = value; }
            get { return m_BrandBar; }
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
        /// The root always carries the galtedex namespace declaration, followed by the attributes
        /// that are set.
        /// </summary>
        public override XmlNode toXmlNode()
        {
            XmlNode root = new XmlNode("galtedex:Request");
            xmlSetAttribute(root, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");
            if (m_FunctionGroup != null) { xmlSetAttribute(root, "FunctionGroup", m_FunctionGroup); }
            if (m_Function != null) { xmlSetAttribute(root, "Function", m_Function); }
            if (m_SequenceNumber != null) { xmlSetAttribute(root, "SequenceNumber", m_SequenceNumber.ToString()); }
            // SignatureData is written before BrandBar regardless of the order they were assigned.
            if (m_SignatureData != null) { xmlAddChild(root, "galtedex:SignatureData", m_SignatureData); }
            if (m_BrandBar != null) { xmlAddChild(root, "galtedex:BrandBar", m_BrandBar); }
            return root;
        }
    }
}

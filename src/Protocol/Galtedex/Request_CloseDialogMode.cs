/*
 * Request message with function group "Admin" and function "CloseDialogMode", carrying no payload
 * beyond group, function and sequence number. These three values travel as attributes on a
 * galtedex:Request root element. The default constructor presets group and function. The XML
 * constructor takes only the attributes it finds, so a parsed message may lack them. The get
 * overrides hand the stored values to the Message base type.
 */
using System;
using SOLVEFEN.TimApi.Constants;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class Request_CloseDialogMode : Message
    {
        /// <summary>
        /// SequenceNumber stays null here, and toXmlNode omits the attribute until a value is
        /// assigned.
        /// </summary>
        public Request_CloseDialogMode()
        {
            FunctionGroup = "Admin";
            Function = "CloseDialogMode";
        }

        /// <summary>
        /// The base copy runs first, then the three fields are copied; strings and long? need no
        /// deep copy.
        /// </summary>
        public Request_CloseDialogMode(Request_CloseDialogMode value) : base(value)
        {
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
            m_SequenceNumber = value.m_SequenceNumber;
        }

        public Request_CloseDialogMode(XmlNode node)
        {
            if (xmlHasAttribute(node, "FunctionGroup")) { m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup"); }
            if (xmlHasAttribute(node, "Function")) { m_Function = xmlGetAttribute(node, "Function"); }
            // A present but empty SequenceNumber gives 0, while an absent one leaves it null; text
            // that is not numeric makes Convert.ToInt64 throw FormatException.
            if (xmlHasAttribute(node, "SequenceNumber")) { m_SequenceNumber = xmlGetAttribute(node, "SequenceNumber").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0; }
        }

        private String m_FunctionGroup;
        private String m_Function;
        private long? m_SequenceNumber;
        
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

        public override XmlNode toXmlNode()
        {
            XmlNode root = new XmlNode("galtedex:Request");
            // Declares the galtedex prefix on the root so the prefixed element names in the output
            // resolve to this namespace.
            xmlSetAttribute(root, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");
            if (m_FunctionGroup != null) { xmlSetAttribute(root, "FunctionGroup", m_FunctionGroup); }
            if (m_Function != null) { xmlSetAttribute(root, "Function", m_Function); }
            // Written as plain decimal digits, for example 42 becomes "42".
            if (m_SequenceNumber != null) { xmlSetAttribute(root, "SequenceNumber", m_SequenceNumber.ToString()); }
            return root;
        }
    }
}

/*
 * Builds or parses a galtedex:Request message with routing attributes (function group, function,
 * sequence number) and an optional EcrData child. Only the default constructor presets the
 * Status/SystemInformation pair. The XML constructor takes whatever the node holds and leaves
 * missing parts null. toXmlNode writes back only the fields that are set.
 */
using System;
using System.Xml;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class Request_SystemInformation : Message
    {
        private string m_FunctionGroup;
        private string m_Function;
        private long? m_SequenceNumber = null;
        private EcrData m_EcrData = null;

        /// <summary>
        /// The preset goes through the properties; the XML and copy constructors do not apply it.
        /// </summary>
        public Request_SystemInformation()
        {
            FunctionGroup = "Status";
            Function = "SystemInformation";
        }

        public Request_SystemInformation(Request_SystemInformation value) : base(value)
        {
                this.m_FunctionGroup = value.m_FunctionGroup;
                this.m_Function = value.m_Function;
                this.m_SequenceNumber = value.m_SequenceNumber;
                // Deep-copies EcrData when it is present; otherwise it stays null.
                if (value.m_EcrData != null) this.m_EcrData = new EcrData(value.m_EcrData);
        }

        public Request_SystemInformation(XmlNode node)
        {
            if (xmlHasAttribute(node, "FunctionGroup")) m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
            if (xmlHasAttribute(node, "Function")) m_Function = xmlGetAttribute(node, "Function");
            // An empty SequenceNumber becomes 0 and an absent one leaves null; non-numeric text
            // throws FormatException.
            if (xmlHasAttribute(node, "SequenceNumber")) m_SequenceNumber=((xmlGetAttribute(node, "SequenceNumber").Length>0)?Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")):0);
            // EcrData is optional; when the child is missing the field stays null and is not
            // written back.
            if (xmlHasChild(node, "galtedex:EcrData")) m_EcrData = new EcrData(xmlGetChild(node, "galtedex:EcrData"));
        }

        public string FunctionGroup
        {
            get { return this.m_FunctionGroup; }
            set { this.m_FunctionGroup = value; }
        }

        public string Function
        {
            get { return this.m_Function; }
            set { this.m_Function = value; }
        }

        public long? SequenceNumber
        {
            get { return this.m_SequenceNumber; }
            set { this.m_SequenceNumber = value; }
        }

        public EcrData EcrData
        {
            get { return this.m_EcrData; }
            set { this.m_EcrData = value; }
        }

        /// <summary>
        /// These get overrides return the same fields as the properties, so code that holds only a
        /// Message can read the routing values.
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
            // The namespace declaration is written on every request; the other attributes and the
            // EcrData child are written only when set.
            xmlSetAttribute(node, "xmlns:galtedex", "http://www.terminal-protocol.example/");

            if (m_FunctionGroup != null) xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup);
            if (m_Function != null) xmlSetAttribute(node, "Function", m_Function);
            if (m_SequenceNumber != null) xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.ToString());
            if (m_EcrData != null) xmlAddChild(node, "galtedex:EcrData", m_EcrData);
            return node;
        }

    }
}

/*
 * Models the request that opens dialog mode: a galtedex:Request element with only FunctionGroup,
 * Function and SequenceNumber attributes and no child elements. The parameterless constructor
 * presets Admin and OpenDialogMode, the XML constructor reads the attributes, and toXmlNode writes
 * back those that are non-null.
 */
using System;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class Request_OpenDialogMode : Message
    {
        private string m_FunctionGroup;
        private string m_Function;
        private long? m_SequenceNumber = null;

        public Request_OpenDialogMode()
        {
            // Only this constructor sets these values; a parsed request keeps null when the
            // attributes are missing, and toXmlNode then omits them.
            FunctionGroup = "Admin";
            Function = "OpenDialogMode";
        }

        public Request_OpenDialogMode(Request_OpenDialogMode value) : base(value)
        {
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
            m_SequenceNumber = value.m_SequenceNumber;
        }

        public Request_OpenDialogMode(XmlNode node)
        {
            if (xmlHasAttribute(node, "FunctionGroup"))
                m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
            if (xmlHasAttribute(node, "Function"))
                m_Function = xmlGetAttribute(node, "Function");
            // An empty attribute becomes 0 and an absent one leaves null, so a sequence number of
            // 0 and no sequence number differ only in whether the attribute is present.
            if (xmlHasAttribute(node, "SequenceNumber"))
                m_SequenceNumber =
                        ((xmlGetAttribute(node, "SequenceNumber").Length > 0)
                            ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber"))
                            : 0);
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
            // The namespace declaration is written on every request, ahead of the optional
            // attributes.
            xmlSetAttribute(node, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");
            if (m_FunctionGroup != null)
                xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup);
            if (m_Function != null)
                xmlSetAttribute(node, "Function", m_Function);
            if (m_SequenceNumber != null)
                xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.ToString());

            return node;
        }
    }
}

/*
 * Models the keep-alive notification message. The default constructor presets FunctionGroup
 * "Status" and Function "KeepAlive". The XML constructor reads both back from attributes.
 * toXmlNode writes a galtedex:Notification element that carries the namespace declaration and
 * whichever of the two attributes is non-null. The getFunctionGroup and getFunction overrides
 * expose the same two fields to the Message base.
 */
using System.Xml;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class Notification_KeepAlive : Message	// not abstract
    {
        #region private variables
        private string m_FunctionGroup;
        private string m_Function;
        #endregion

        #region constructor

        public Notification_KeepAlive()
        {
            FunctionGroup = "Status";
            Function = "KeepAlive";
        }

        public Notification_KeepAlive(Notification_KeepAlive value)
            :
            base(value)	// deep copy of inherited messages
        {
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
        }

        /// <summary>
        /// The presets are not applied here: an attribute missing from the node leaves its field
        /// null.
        /// </summary>
        public Notification_KeepAlive(XmlNode node)
        {

            if (xmlHasAttribute(node, "FunctionGroup"))
            {
                m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
            }

            if (xmlHasAttribute(node, "Function"))
            {
                m_Function = xmlGetAttribute(node, "Function");
            }
        }
        #endregion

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


        public override string getFunctionGroup()
        {
            return m_FunctionGroup;
        }
        public override string getFunction()
        {
            return m_Function;
        }


        public override XmlNode toXmlNode()
        {
            XmlNode node = new XmlNode("galtedex:Notification");

            // Declaring the galtedex prefix on this element lets the prefixed element name resolve
            // when the node is serialized on its own.
            xmlSetAttribute(node, "xmlns:galtedex", "http://www.terminal-protocol.example/");

            // A null field is left out entirely rather than written as an empty attribute.
            if (m_FunctionGroup != null)
            {
                xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup);
            }

            if (m_Function != null)
            {
                xmlSetAttribute(node, "Function", m_Function);
            }

            return node;
        }
    }
}

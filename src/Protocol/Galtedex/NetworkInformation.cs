/*
 * Carries four terminal network settings as strings and maps them to and from attributes of a
 * galtedex:NetworkInformation element. Each field is optional. Parsing sets only the attributes
 * that are present, and serialising writes only the fields that are non-null, so an absent
 * attribute stays absent after a round trip. The values are stored exactly as given, without being
 * parsed as addresses.
 */
using System.Xml;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class NetworkInformation : Container
    {
        private string m_TerminalIp;
        private string m_TerminalIpMask;
        private string m_TerminalIpGw;
        private string m_TerminalIpDns;

        public NetworkInformation()
        {
        }

        /// <summary>
        /// Strings are immutable, so copying the references is enough to give an independent copy.
        /// </summary>
        public NetworkInformation(NetworkInformation value) : base(value)
        {
                this.m_TerminalIp = value.m_TerminalIp;
                this.m_TerminalIpMask = value.m_TerminalIpMask;
                this.m_TerminalIpGw = value.m_TerminalIpGw;
                this.m_TerminalIpDns = value.m_TerminalIpDns;
        }

        /// <summary>
        /// A field whose attribute is missing stays null. An attribute that is present but empty is
        /// kept as "", which is not null and is written back out.
        /// </summary>
        public NetworkInformation(XmlNode node)
        {
            if (xmlHasAttribute(node, "TerminalIp")) m_TerminalIp = xmlGetAttribute(node, "TerminalIp");
            if (xmlHasAttribute(node, "TerminalIpMask")) m_TerminalIpMask = xmlGetAttribute(node, "TerminalIpMask");
            if (xmlHasAttribute(node, "TerminalIpGw")) m_TerminalIpGw = xmlGetAttribute(node, "TerminalIpGw");
            if (xmlHasAttribute(node, "TerminalIpDns")) m_TerminalIpDns = xmlGetAttribute(node, "TerminalIpDns");
        }

        public string TerminalIp
        {
            get { return this.m_TerminalIp; }
            set { this.m_TerminalIp = value; }
        }

        public string TerminalIpMask
        {
            get { return this.m_TerminalIpMask; }
            set { this.m_TerminalIpMask = value; }
        }

        public string TerminalIpGw
        {
            get { return this.m_TerminalIpGw; }
            set { this.m_TerminalIpGw = value; }
        }

        public string TerminalIpDns
        {
            get { return this.m_TerminalIpDns; }
            set { this.m_TerminalIpDns = value; }
        }

        /// <summary>
        /// Setting a property to null removes that attribute from the output. An empty string still
        /// produces the attribute.
        /// </summary>
        public override XmlNode toXmlNode()
        {
            XmlNode node = new XmlNode("galtedex:NetworkInformation");
            if (m_TerminalIp != null) xmlSetAttribute(node, "TerminalIp", m_TerminalIp);
            if (m_TerminalIpMask != null) xmlSetAttribute(node, "TerminalIpMask", m_TerminalIpMask);
            if (m_TerminalIpGw != null) xmlSetAttribute(node, "TerminalIpGw", m_TerminalIpGw);
            if (m_TerminalIpDns != null) xmlSetAttribute(node, "TerminalIpDns", m_TerminalIpDns);
            return node;
        }
    }
}

namespace SOLVEFEN.TimApi {
    using System.Text;

    /// <summary>
    /// This class holds IP setting information.
    /// </summary>
    public class NetworkInformation {

        /// <summary>
        /// Unlike the other holder classes, every field here has a public setter, so an instance
        /// can change after it is built.
        /// </summary>
        private string m_terminalIp;
        private string m_terminalIpMask;
        private string m_terminalIpGw;
        private string m_terminalIpDns;

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkInformation"/> class.
        /// Used when sending a request.
        /// </summary>
        /// <param name="terminalIp">Terminal IP</param>
        /// <param name="terminalIpMask">Terminal IP mask</param>
        /// <param name="terminalIpGw">Terminal IP gateway</param>
        /// <param name="terminalIpDns">Terminal IP DNS</param>
        public NetworkInformation(string terminalIp, string terminalIpMask, string terminalIpGw, string terminalIpDns) {
            // The values are stored as given. Nothing checks that they are well-formed addresses,
            // or even non-null.
            m_terminalIp = terminalIp;
            m_terminalIpMask = terminalIpMask;
            m_terminalIpGw = terminalIpGw;
            m_terminalIpDns = terminalIpDns;
        }

        /// <summary>
        /// Get/Set Ip address in the payment terminal
        /// </summary>
        public string TerminalIp {
            get {
                return m_terminalIp;
            }
            set {
                m_terminalIp = value;
            }
        }

        /// <summary>
        /// Get/Set the network mask of the payment terminal
        /// </summary>
        public string TerminalIpMask {
            get {
                return m_terminalIpMask;
            }
            set {
                m_terminalIpMask = value;
            }
        }

        /// <summary>
        /// Get/Set the ip address of the gateway
        /// </summary>
        public string TerminalIpGw {
            get {
                return m_terminalIpGw;
            }
            set {
                m_terminalIpGw = value;
            }
        }

        /// <summary>
        /// Get/Set the IP address of the DNS server 
        /// </summary>
        public string TerminalIpDns {
            get {
                return m_terminalIpDns;
            }
            set {
                m_terminalIpDns = value;
            }
        }

        /// <summary>
        /// Standard implementation of ToString().
        /// 
        /// Returns a string containing all members and their values.
        /// The names match the name of the properties.
        /// </summary>
        /// <returns>All properties with their values.</returns>
        public override string ToString() {
            StringBuilder b = new StringBuilder("NetworkInformation("); 

            if (!string.IsNullOrEmpty(m_terminalIp)) {
                b.Append("terminalIp=" + m_terminalIp);
            }
            if (!string.IsNullOrEmpty(m_terminalIpMask)) {
                b.Append(" terminalIpMask=" + m_terminalIpMask);
            }
            if (!string.IsNullOrEmpty(m_terminalIpGw)) {
                b.Append(" terminalIpGw=" + m_terminalIpGw);
            }
            if (!string.IsNullOrEmpty(m_terminalIpDns)) {
                b.Append(" terminalIpDns=" + m_terminalIpDns);
            }            
            
            // If all four fields are empty, the result is just "NetworkInformation()".
            b.Append(")"); 
            return b.ToString();
        }


    }
}

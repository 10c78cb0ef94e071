using System;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    /// <summary>
    /// A class generated from the message description file.
    /// </summary>
    public class Request_Reconfig : Message
    {
        private System.Nullable<long> m_SequenceNumber = null;
        private string m_FunctionGroup;
        private string m_Function;
        /// <summary>
        /// Constructor
        /// </summary>
        public Request_Reconfig()
        {
            // Only this constructor fills in the Admin/Reconfig identifiers. The XML constructor
            // leaves them null when the attributes are missing, and toXmlNode then omits them.
            this.FunctionGroup = "Admin";
            this.Function = "Reconfig";
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value">value</param>
        public Request_Reconfig(Request_Reconfig value)
            : base(value)
        {
            // These fields are copied after the base copy. Strings and the nullable long are
            // immutable, and the setters replace values, so later changes to either instance never
            // alter the other's fields.
            this.m_FunctionGroup = value.m_FunctionGroup;
            this.m_Function = value.m_Function;
            this.m_SequenceNumber = value.m_SequenceNumber;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="node">an XML node to be used to initialize this class</param>
        public Request_Reconfig(XmlNode node)
        {
            if (this.xmlHasAttribute(node, "FunctionGroup"))
                this.m_FunctionGroup = this.xmlGetAttribute(node, "FunctionGroup");
            if (this.xmlHasAttribute(node, "Function"))
                this.m_Function = this.xmlGetAttribute(node, "Function");
            // An empty SequenceNumber attribute yields 0, not null, so it is written back as "0".
            // Non-numeric text or a value outside the long range makes Convert.ToInt64 throw.
            if (this.xmlHasAttribute(node, "SequenceNumber"))
                this.m_SequenceNumber = (this.xmlGetAttribute(node, "SequenceNumber").Length > 0 ? Convert.ToInt64(this.xmlGetAttribute(node, "SequenceNumber")) : 0);
        }

        /// <value>
        /// a <see cref="System.String" />
        /// </value>
        public string FunctionGroup
        {
            get { return this.m_FunctionGroup; }
            set { this.m_FunctionGroup = value; }
        }
        /// <value>
        /// a <see cref="System.String" />
        /// </value>
        public string Function
        {
            get { return this.m_Function; }
            set { this.m_Function = value; }
        }
        /// <value>
        /// a <see cref="System.Int64" />
        /// </value>
        public System.Nullable<long> SequenceNumber
        {
            get { return this.m_SequenceNumber; }
            set { this.m_SequenceNumber = value; }
        }

        /// <returns>
        /// a <see cref="System.String" />
        /// </returns>
        public override string getFunctionGroup()
        {
            return this.m_FunctionGroup;
        }

        /// <returns>
        /// a <see cref="System.String" />
        /// </returns>
        public override string getFunction()
        {
            return this.m_Function;
        }

        /// <returns>
        /// a <see cref="System.Int64" />
        /// </returns>
        public override System.Nullable<long> getSequenceNumber()
        {
            return this.m_SequenceNumber;
        }

        /// <summary>
        /// Creates an <code>XmlNode</code> instance with the same content as this class instance.
        /// </summary>
        /// <returns>an instance of <code>XmlNode</code></returns>
        public override XmlNode toXmlNode()
        {
            // This is a root message, so it declares the galtedex namespace itself. The prefix in
            // the element name depends on that attribute.
            XmlNode node = new XmlNode("galtedex:Request");
            this.xmlSetAttribute(node, "xmlns:galtedex", "http://www.payment-terminal.example/");
            // Null fields are left out of the XML rather than written as empty attributes.
            if (m_FunctionGroup != null)
                this.xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup.ToString());
            if (m_Function != null)
                this.xmlSetAttribute(node, "Function", m_Function.ToString());
            if (m_SequenceNumber != null)
                this.xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.Value.ToString());
            return node;
        }
    }
}

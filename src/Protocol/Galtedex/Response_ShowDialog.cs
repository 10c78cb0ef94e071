/*
 * Holds the reply to a dialog request and converts it to and from an XmlNode tree. The XML
 * constructor reads attributes and one optional ResourceInformation child, the copy constructor
 * duplicates another instance, and toXmlNode writes back only the fields that are not null. The
 * properties and the get overrides share the same private fields, so a value set through one is
 * returned by the other.
 */
using System;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    /// <summary>
    /// A class generated from the message description file.
    /// </summary>
    public class Response_ShowDialog : Message
    {
        /// <summary>
        /// Nullable fields let an absent attribute stay null, which toXmlNode then leaves out,
        /// while an empty numeric attribute parses to 0.
        /// </summary>
        private System.Nullable<long> m_SequenceNumber = null;
        private System.Nullable<long> m_ResultCode = null;
        private System.Nullable<DateTime> m_TimeStamp = null;
        private string m_FunctionGroup;
        private string m_Function;
        private ResourceInformation m_ResourceInformation;
        /// <summary>
        /// Constructor
        /// </summary>
        public Response_ShowDialog()
        {
            // Defaults apply only here; a message built from XML keeps FunctionGroup and Function
            // null unless the node carries those attributes.
            this.FunctionGroup = "Dialog";
            this.Function = "ShowDialog";
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value">value</param>
        public Response_ShowDialog(Response_ShowDialog value)
            : base(value)
        {
            this.m_FunctionGroup = value.m_FunctionGroup;
            this.m_Function = value.m_Function;
            this.m_SequenceNumber = value.m_SequenceNumber;
            this.m_ResultCode = value.m_ResultCode;
            this.m_TimeStamp = value.m_TimeStamp;
            // ResourceInformation is rebuilt through its own copy constructor rather than shared,
            // so the copy holds a separate instance; null is kept as null.
            this.m_ResourceInformation = value.m_ResourceInformation != null ? new ResourceInformation(value.m_ResourceInformation) : null;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="node">an XML node to be used to initialize this class</param>
        public Response_ShowDialog(XmlNode node)
        {
            // Attributes are read only when present, so each missing one leaves its field null.
            if (this.xmlHasAttribute(node, "FunctionGroup"))
                this.m_FunctionGroup = this.xmlGetAttribute(node, "FunctionGroup");
            if (this.xmlHasAttribute(node, "Function"))
                this.m_Function = this.xmlGetAttribute(node, "Function");
            if (this.xmlHasAttribute(node, "SequenceNumber"))
                this.m_SequenceNumber = (this.xmlGetAttribute(node, "SequenceNumber").Length > 0 ? Convert.ToInt64(this.xmlGetAttribute(node, "SequenceNumber")) : 0);
            // Same rule as SequenceNumber: ResultCode="" becomes 0, "7" becomes 7, no attribute
            // stays null; non-numeric text makes Convert.ToInt64 throw FormatException.
            if (this.xmlHasAttribute(node, "ResultCode"))
                this.m_ResultCode = (this.xmlGetAttribute(node, "ResultCode").Length > 0 ? Convert.ToInt64(this.xmlGetAttribute(node, "ResultCode")) : 0);
            // The format string must match the one in toXmlNode so a timestamp written by this
            // class can be read back by it.
            if (this.xmlHasAttribute(node, "TimeStamp"))
                this.m_TimeStamp = GetDTfromString("yyyyMMdd'T'HHmmssZ", this.xmlGetAttribute(node, "TimeStamp"));
            // The only nested part, parsed by its own class from the child element when that child
            // exists.
            if (this.xmlHasChild(node, "galtedex:ResourceInformation"))
                this.m_ResourceInformation = new ResourceInformation(this.xmlGetChild(node, "galtedex:ResourceInformation"));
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
        /// <value>
        /// a <see cref="System.Int64" />
        /// </value>
        public System.Nullable<long> ResultCode
        {
            get { return this.m_ResultCode; }
            set { this.m_ResultCode = value; }
        }
        /// <value>
        /// a <see cref="System.DateTime" />
        /// </value>
        public System.Nullable<System.DateTime> TimeStamp
        {
            get { return this.m_TimeStamp; }
            set { this.m_TimeStamp = value; }
        }
        /// <value>
        /// a <see cref="ResourceInformation" />
        /// </value>
        public ResourceInformation ResourceInformation
        {
            get { return this.m_ResourceInformation; }
            set { this.m_ResourceInformation = value; }
        }

        /// <returns>
        /// a <see cref="System.String" />
        /// </returns>
        public override string getFunctionGroup()
        {
            // Reads the field the FunctionGroup property writes, so both report the same value.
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
            // Shares the element name with other response classes; the FunctionGroup and Function
            // attributes tell this message apart in the written node.
            XmlNode node = new XmlNode("galtedex:Response");
            this.xmlSetAttribute(node, "xmlns:galtedex", "http://www.payment-terminal.example/");
            // Attributes are written before the child element, each only when non-null; the
            // namespace declaration above is always written.
            if (m_FunctionGroup != null)
                this.xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup.ToString());
            if (m_Function != null)
                this.xmlSetAttribute(node, "Function", m_Function.ToString());
            if (m_SequenceNumber != null)
                this.xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.Value.ToString());
            if (m_ResultCode != null)
                this.xmlSetAttribute(node, "ResultCode", m_ResultCode.Value.ToString());
            // Written with the same pattern the XML constructor parses with.
            if (m_TimeStamp != null)
                this.xmlSetAttribute(node, "TimeStamp", SetStringfromDT("yyyyMMdd'T'HHmmssZ", m_TimeStamp.Value));
            if (m_ResourceInformation != null)
                this.xmlAddChild(node, "galtedex:ResourceInformation", this.m_ResourceInformation);
            // A default-constructed instance with nothing else set produces just the namespace,
            // FunctionGroup and Function attributes and no child.
            return node;
        }
    }
}

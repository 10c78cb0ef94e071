using SOLVEFEN.TimApi.Protocol;
using System;
using System.Xml;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    /// <summary>
    /// Object Wrapper for the Native Error.
    /// </summary>
    public class NativeError : Container
    {
        //ErrorCode
        //Indicates occurred 'native' error code (e.g. for a failed interface call, or failed payment call when no reply was received) 0..n
        private long? m_ErrorCode = null;	//[off]
        //ErrorMessage
        //Indicates occurred 'native' error message (e.g. dump of the interface call element, or payment application error text) 0..n
        private string m_ErrorMessage = null;	//[null]
        //ErrorSource
        //Indicates the source of the an occurred 'native' error. 0..n
        private string m_ErrorSource = null;	//[null]
        /// <summary>
        /// Constructor.
        /// </summary>
        public NativeError()
            : base()
        {
        }
        /// <summary>
        /// Copy Constructor.
        /// </summary>
        /// <param name="value"></param>
        public NativeError(NativeError value)
            : base(value)
        {
            // Copies the attribute values, including null for unset ones, so the copy serialises
            // the same attributes.
            m_ErrorCode = value.m_ErrorCode;
            m_ErrorMessage = value.m_ErrorMessage;
            m_ErrorSource = value.m_ErrorSource;
        }
        /// <summary>
        /// Constructor creating a instance based on a XmlNode.
        /// </summary>
        /// <param name="node">XmlNode containing information about the
        /// Native Error</param>
        public NativeError(XmlNode node)
        {
            // An empty ErrorCode attribute becomes 0 and is later written as "0". Non-numeric text
            // throws FormatException, and a number outside the long range throws
            // OverflowException.
            if (xmlHasAttribute(node, "ErrorCode"))
            {
                m_ErrorCode = xmlGetAttribute(node, "ErrorCode").Length > 0 ?
                    Convert.ToInt64(xmlGetAttribute(node, "ErrorCode")) : 0;
            }

            // A present but empty attribute yields "", not null, so it is still written back by
            // toXmlNode.
            if (xmlHasAttribute(node, "ErrorMessage"))
            {
                m_ErrorMessage = xmlGetAttribute(node, "ErrorMessage");
            }

            if (xmlHasAttribute(node, "ErrorSource"))
            {
                m_ErrorSource = xmlGetAttribute(node, "ErrorSource");
            }
        }

        /// <summary>
        /// Null means the ErrorCode attribute is absent and is not serialised.
        /// </summary>
        public long? ErrorCode
        {
            get
            {
                return this.m_ErrorCode;
            }
            set
            {
                this.m_ErrorCode = value;
            }
        }

        /// <summary>
        /// Null means the attribute is absent. An empty string is kept and serialised.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return this.m_ErrorMessage;
            }
            set
            {
                this.m_ErrorMessage = value;
            }
        }

        public string ErrorSource
        {
            get
            {
                return this.m_ErrorSource;
            }
            set
            {
                this.m_ErrorSource = value;
            }
        }

        /// <summary>
        /// Each attribute is written only when its field is non-null. A parsed node therefore
        /// round-trips with the same attributes, except that an empty ErrorCode comes back as "0".
        /// </summary>
        public override XmlNode toXmlNode()
        {
            XmlNode node = new XmlNode("galtedex:NativeError");

            if (this.m_ErrorCode.HasValue)
            {
                xmlSetAttribute(node, "ErrorCode", m_ErrorCode.Value.ToString());
            }

            if (this.m_ErrorMessage != null)
            {
                xmlSetAttribute(node, "ErrorMessage", m_ErrorMessage);
            }

            if (this.m_ErrorSource != null)
            {
                xmlSetAttribute(node, "ErrorSource", m_ErrorSource);
            }

            return node;
        }
    }
}

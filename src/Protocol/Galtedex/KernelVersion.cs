using SOLVEFEN.TimApi.Protocol;
using System;
using System.Xml;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    /// <summary>
    /// Object Wrapper for the Kernel Version.
    /// </summary>
    public class KernelVersion : Container
    {
        /// <summary>
        /// Text value.
        /// </summary>
        private string m_value = "";
        /// <summary>
        /// Kernel Type.
        /// </summary>
        private int? m_KernelType = null;
        /// <summary>
        /// Constructor.
        /// </summary>
        public KernelVersion()
            :base()
        {
        }
        /// <summary>
        /// Copy Constructor.
        /// </summary>
        /// <param name="value">Object to be copied.</param>
        public KernelVersion(KernelVersion value)
            : base(value)
        {
                // The base part is copied by base(value). Only the fields declared here are
                // copied.
                this.m_value = value.m_value;
                this.m_KernelType = value.m_KernelType;
        }
        /// <summary>
        /// Initialize Kernel Version with Node.
        /// </summary>
        /// <param name="node"></param>
        public KernelVersion(XmlNode node)
        {
            // The element text becomes Value. KernelType comes only from the attribute.
            this.m_value = node.getTextContent();
            // Without the attribute, KernelType stays null and toXmlNode omits it. An empty
            // attribute becomes 0 and is written back as "0". Non-numeric text throws
            // FormatException from Convert.ToInt32.
            if (xmlHasAttribute(node, "KernelType"))
            {
                this.m_KernelType = xmlGetAttribute(node, "KernelType").Length > 0 ?
                    Convert.ToInt32(xmlGetAttribute(node, "KernelType")) : 0;
            }
        }

        /// <summary>
        /// The Text Value of the Kernel Version
        /// </summary>
        public string Value
        {
            get
            {
                return m_value;
            }
            set
            {
                m_value = value;
            }
        }
        /// <summary>
        /// The Kernel Type.
        /// </summary>
        public int? KernelType
        {
            get
            {
                return m_KernelType;
            }
            set
            {
                m_KernelType = value;
            }
        }

        /// <summary>
        /// Returns an XmlNode representing this object.
        /// </summary>
        /// <returns></returns>
        public override XmlNode toXmlNode()
        {
            XmlNode node = new XmlNode("galtedex:KernelVersion");

            node.setTextContent(m_value);

            // The attribute is emitted only when KernelType has a value, which keeps an absent
            // attribute absent on a round trip.
            if (m_KernelType.HasValue)
            {
                xmlSetAttribute(node, "KernelType", m_KernelType.Value.ToString());
            }

           return node;
        }
    }
}

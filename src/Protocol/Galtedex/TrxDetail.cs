using System;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    /// <summary>
    /// A class generated from the message description file.
    /// </summary>
    public class TrxDetail : Container
    {
        /// <summary>
        /// All fields are nullable so that a missing attribute stays distinct from zero or false,
        /// and is not written back by toXmlNode.
        /// </summary>
        private System.Nullable<bool> m_DccFlag = null;
        private string m_Aid;
        private string m_TransactionType;
        private System.Nullable<long> m_Count = null;
        private System.Nullable<long> m_AmountSum = null;
        /// <summary>
        /// Constructor
        /// </summary>
        public TrxDetail() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value">value</param>
        public TrxDetail(TrxDetail value)
            : base(value)
        {
            this.m_Aid = value.m_Aid;
            this.m_DccFlag = value.m_DccFlag;
            this.m_TransactionType = value.m_TransactionType;
            this.m_Count = value.m_Count;
            this.m_AmountSum = value.m_AmountSum;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="node">an XML node to be used to initialize this class</param>
        public TrxDetail(XmlNode node)
        {
            if (this.xmlHasAttribute(node, "Aid"))
                this.m_Aid = this.xmlGetAttribute(node, "Aid");
            // Only the exact text "1" gives true. "0", "true", an empty string or anything else
            // gives false. toXmlNode writes 1 or 0, so a round trip keeps the value.
            if (this.xmlHasAttribute(node, "DccFlag"))
                this.m_DccFlag = (this.xmlGetAttribute(node, "DccFlag") == "1") ? true : false;
            if (this.xmlHasAttribute(node, "TransactionType"))
                this.m_TransactionType = this.xmlGetAttribute(node, "TransactionType");
            // Empty Count or AmountSum text becomes 0 rather than null. Non-numeric or
            // out-of-range text makes Convert.ToInt64 throw, and the constructor fails.
            if (this.xmlHasAttribute(node, "Count"))
                this.m_Count = (this.xmlGetAttribute(node, "Count").Length > 0 ? Convert.ToInt64(this.xmlGetAttribute(node, "Count")) : 0);
            if (this.xmlHasAttribute(node, "AmountSum"))
                this.m_AmountSum = (this.xmlGetAttribute(node, "AmountSum").Length > 0 ? Convert.ToInt64(this.xmlGetAttribute(node, "AmountSum")) : 0);
        }

        /// <value>
        /// a <see cref="System.String" />
        /// </value>
        public string Aid
        {
            get { return this.m_Aid; }
            set { this.m_Aid = value; }
        }
        /// <value>
        /// a <see cref="System.Boolean" />
        /// </value>
        public System.Nullable<bool> DccFlag
        {
            get { return this.m_DccFlag; }
            set { this.m_DccFlag = value; }
        }
        /// <value>
        /// a <see cref="System.String" />
        /// </value>
        public string TransactionType
        {
            get { return this.m_TransactionType; }
            set { this.m_TransactionType = value; }
        }
        /// <value>
        /// a <see cref="System.Int64" />
        /// </value>
        public System.Nullable<long> Count
        {
            get { return this.m_Count; }
            set { this.m_Count = value; }
        }
        /// <value>
        /// a <see cref="System.Int64" />
        /// </value>
        public System.Nullable<long> AmountSum
        {
            get { return this.m_AmountSum; }
            set { this.m_AmountSum = value; }
        }

        /// <summary>
        /// Creates an <code>XmlNode</code> instance with the same content as this class instance.
        /// </summary>
        /// <returns>an instance of <code>XmlNode</code></returns>
        public override XmlNode toXmlNode()
        {
            // No xmlns:galtedex attribute is set here, unlike on the request root, so the prefix
            // has to be declared by an enclosing element.
            XmlNode node = new XmlNode("galtedex:TrxDetail");
            if (m_Aid != null)
                this.xmlSetAttribute(node, "Aid", m_Aid.ToString());
            // DccFlag is written as 1 or 0, the only form the XML constructor reads back as true
            // or false.
            if (m_DccFlag != null)
                this.xmlSetAttribute(node, "DccFlag", m_DccFlag.Value ? "1" : "0");
            if (m_TransactionType != null)
                this.xmlSetAttribute(node, "TransactionType", m_TransactionType.ToString());
            if (m_Count != null)
                this.xmlSetAttribute(node, "Count", m_Count.Value.ToString());
            if (m_AmountSum != null)
                this.xmlSetAttribute(node, "AmountSum", m_AmountSum.Value.ToString());
            return node;
        }
    }
}

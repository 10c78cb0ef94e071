/*
 * Models one galtedex:Brand element: scalar attributes, a list of Application children and one
 * CurrencyList child. Each of the XML constructor, the copy constructor and toXmlNode walks the
 * same fields. Nullable attributes stay null when they are absent and are left out on output. The
 * children are parsed and written by their own types, and the copy constructor deep-copies them.
 */
using System;
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class Brand : Container
    {
        private string m_BrandName;
        /// <summary>
        /// Null means the attribute is absent, so it is not written; AcqId and LastInitDate follow
        /// the same rule.
        /// </summary>
        private bool? m_DccAvailable = null;
        private string m_PaymentProtocol;
        private long? m_AcqId = null;
        private DateTime? m_LastInitDate = null;
        private List<Application> m_Application = new List<Application>();
        /// <summary>
        /// Starts as an empty list, so a Brand built by hand, or parsed from XML without a
        /// CurrencyList element, still has a non-null list to add on serialization.
        /// </summary>
        private CurrencyList m_CurrencyList = new CurrencyList();

        public Brand()
        {
        }

        /// <summary>
        /// Deep-copies each Application and the CurrencyList, so edits to the copy don't reach the
        /// source; a null CurrencyList stays null.
        /// </summary>
        public Brand(Brand value) : base(value)
        {
            m_BrandName = value.m_BrandName;
            m_DccAvailable = value.m_DccAvailable;
            m_PaymentProtocol = value.m_PaymentProtocol;
            m_AcqId = value.m_AcqId;
            m_LastInitDate = value.m_LastInitDate;
            foreach (Application v in value.m_Application) {
                m_Application.Add(new Application(v));
            }
            m_CurrencyList = value.m_CurrencyList != null ? new CurrencyList(value.m_CurrencyList) : null;
        }

        public Brand(XmlNode node)
        {
            if (xmlHasAttribute(node, "BrandName")) {
                m_BrandName = xmlGetAttribute(node, "BrandName");
            }
            if (xmlHasAttribute(node, "DccAvailable")) {
                // Only "1" reads as true; "0", "true" or an empty value all give false.
                m_DccAvailable = (xmlGetAttribute(node, "DccAvailable") == "1");
            }
            if (xmlHasAttribute(node, "PaymentProtocol")) {
                m_PaymentProtocol = xmlGetAttribute(node, "PaymentProtocol");
            }
            if (xmlHasAttribute(node, "AcqId")) {
                // An empty AcqId gives 0 rather than null; non-numeric text throws
                // FormatException.
                m_AcqId = xmlGetAttribute(node, "AcqId").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "AcqId")) : 0;
            }
            if (xmlHasAttribute(node, "LastInitDate")) {
                // Parsed with the same yyyyMMdd pattern that toXmlNode uses for writing, so the
                // two stay symmetric.
                m_LastInitDate = GetDTfromString("yyyyMMdd", xmlGetAttribute(node, "LastInitDate"));
            }
            // Every Application child is read in document order and appended after any earlier
            // ones.
            foreach (XmlNode child in xmlGetChildren(node, "galtedex:Application")) {
                m_Application.Add(new Application(child));
            }
            if (xmlHasChild(node, "galtedex:CurrencyList")) {
                m_CurrencyList = new CurrencyList(xmlGetChild(node, "galtedex:CurrencyList"));
            }
        }

        public string BrandName
        {
            get { return m_BrandName; }
            set { m_BrandName = value; }
        }

        public bool? DccAvailable
        {
            get { return m_DccAvailable; }
            set { m_DccAvailable = value; }
        }

        public string PaymentProtocol
        {
            get { return m_PaymentProtocol; }
            set { m_PaymentProtocol = value; }
        }

        public long? AcqId
        {
            get { return m_AcqId; }
            set { m_AcqId = value; }
        }

        public DateTime? LastInitDate
        {
            get { return m_LastInitDate; }
            set { m_LastInitDate = value; }
        }

        /// <summary>
        /// There is no setter: callers add or remove Application items on the returned list itself.
        /// </summary>
        public List<Application> Application
        {
            get { return m_Application; }
        }

        public CurrencyList CurrencyList
        {
            get { return m_CurrencyList; }
            set { m_CurrencyList = value; }
        }

        public override XmlNode toXmlNode()
        {
            XmlNode root = new XmlNode("galtedex:Brand");
            if (m_BrandName != null) {
                xmlSetAttribute(root, "BrandName", m_BrandName);
            }
            if (m_DccAvailable != null) {
                // Written as "1" or "0", which matches what the XML constructor reads back.
                xmlSetAttribute(root, "DccAvailable", m_DccAvailable.Value ? "1" : "0");
            }
            if (m_PaymentProtocol != null) {
                xmlSetAttribute(root, "PaymentProtocol", m_PaymentProtocol);
            }
            if (m_AcqId != null) {
                xmlSetAttribute(root, "AcqId", m_AcqId.Value.ToString());
            }
            if (m_LastInitDate != null) {
                xmlSetAttribute(root, "LastInitDate", SetStringfromDT("yyyyMMdd", m_LastInitDate.Value));
            }
            foreach (Application v in m_Application) {
                xmlAddChild(root, "galtedex:Application", v);
            }
            // Children follow the attributes: all Application elements first, then the
            // CurrencyList.
            xmlAddChild(root, "galtedex:CurrencyList", m_CurrencyList);
            return root;
        }
    }
}

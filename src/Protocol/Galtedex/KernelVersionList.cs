/*
 * Holds an ordered list of KernelVersion entries and converts it to and from a
 * galtedex:KernelVersionList element, with one galtedex:KernelVersion child per entry. Copying
 * clones every entry, so the two lists can be edited independently.
 */
using System.Collections.Generic;
using System.Xml;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class KernelVersionList : Container
    {
        private List<KernelVersion> m_KernelVersion = new List<KernelVersion>();

        public KernelVersionList()
        {
        }

        public KernelVersionList(KernelVersionList value) : base(value)
        {
            foreach (KernelVersion entry in value.m_KernelVersion)
            {
                this.m_KernelVersion.Add(new KernelVersion(entry));
            }
        }

        /// <summary>
        /// Children with any other name are ignored. An element with no KernelVersion children
        /// gives an empty list rather than null.
        /// </summary>
        public KernelVersionList(XmlNode node)
        {
            {
                var list = xmlGetChildren(node, "galtedex:KernelVersion") ;
                foreach(XmlNode subnode in list)
                {
                    m_KernelVersion.Add(new KernelVersion(subnode));
                }
            }
        }

        /// <summary>
        /// Exposes the list itself, so changes made through it appear in the next toXmlNode call.
        /// </summary>
        public List<KernelVersion> KernelVersion
        {
            get { return m_KernelVersion; }
        }

        public override XmlNode toXmlNode()
        {
            XmlNode node = new XmlNode("galtedex:KernelVersionList");
            foreach (KernelVersion entry in m_KernelVersion)
            {
                xmlAddChild(node, "galtedex:KernelVersion", entry);
            }
            return node;
        }

    }
}

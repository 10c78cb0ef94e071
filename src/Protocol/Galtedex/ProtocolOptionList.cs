using System.Collections.Generic;
using System.Xml;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class ProtocolOptionList : Container
    {
        /// <summary>
        /// Entries keep their XML order through parsing and serialization.
        /// </summary>
        private List<ProtocolOption> m_ProtocolOption = new List<ProtocolOption>();

        public ProtocolOptionList()
        {
        }

        /// <summary>
        /// Deep copy: every option is cloned, so the two lists share no entries.
        /// </summary>
        public ProtocolOptionList(ProtocolOptionList value) : base(value)
        {
            foreach (ProtocolOption entry in value.m_ProtocolOption)
            {
                this.m_ProtocolOption.Add(new ProtocolOption(entry));
            }
        }

        public ProtocolOptionList(XmlNode node)
        {
            {
                var list = xmlGetChildren(node, "galtedex:ProtocolOption") ;
                foreach(XmlNode subnode in list)
                {
                    m_ProtocolOption.Add(new ProtocolOption(subnode));
                }
            }
        }

        /// <summary>
        /// The internal list is returned directly, so edits through it change the output of
        /// toXmlNode.
        /// </summary>
        public List<ProtocolOption> ProtocolOption
        {
            get { return m_ProtocolOption; }
        }

        public override XmlNode toXmlNode()
        {
            XmlNode node = new XmlNode("galtedex:ProtocolOptionList");
            foreach (ProtocolOption entry in m_ProtocolOption)
            {
                xmlAddChild(node, "galtedex:ProtocolOption", entry);
            }
            return node;
        }

    }
}

/*
 * Holds an ordered list of DisplayLine entries and converts it to and from a
 * galtedex:DisplayContent element, with one galtedex:DisplayLine child per entry. The copy
 * constructor clones each line, so changing the copy leaves the source untouched.
 */
using System.Collections.Generic;
using System.Xml;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class DisplayContent : Container
    {
        private List<DisplayLine> m_DisplayLine = new List<DisplayLine>();

        public DisplayContent()
        {
        }

        public DisplayContent(DisplayContent value) : base(value)
        {
            foreach (DisplayLine entry in value.m_DisplayLine)
            {
                this.m_DisplayLine.Add(new DisplayLine(entry));
            }
        }

        /// <summary>
        /// Only children named galtedex:DisplayLine are read. An element without them gives an
        /// empty list, never null.
        /// </summary>
        public DisplayContent(XmlNode node)
        {
            {
                var list = xmlGetChildren(node, "galtedex:DisplayLine") ;
                foreach(XmlNode subnode in list)
                {
                    m_DisplayLine.Add(new DisplayLine(subnode));
                }
            }
        }

        /// <summary>
        /// Returns the live list, so callers add or remove lines through it; there is no setter.
        /// </summary>
        public List<DisplayLine> DisplayLine
        {
            get { return m_DisplayLine; }
        }

        public override XmlNode toXmlNode()
        {
            XmlNode node = new XmlNode("galtedex:DisplayContent");
            foreach (DisplayLine entry in m_DisplayLine)
            {
                // Each entry is handed to xmlAddChild in list order, so the order of the lines is
                // kept.
                xmlAddChild(node, "galtedex:DisplayLine", entry);
            }
            return node;
        }

    }
}

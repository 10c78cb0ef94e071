/*
 * Holds an ordered list of plain text items and maps it to a galtedex:WatermarkItemList element,
 * with one galtedex:WatermarkItem child per item. Items are read and written in list order, and an
 * empty list produces an element with no children.
 */
using System.Collections.Generic;


namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class WatermarkItemList
        : Container
    {
        //--------------------------------------------------------------------
        //  data members
        //--------------------------------------------------------------------
        private List<string> m_WatermarkItem = new List<string>();

        //--------------------------------------------------------------------
        //  c'tors
        //--------------------------------------------------------------------
        public WatermarkItemList(): base()
        {
        }
        public WatermarkItemList(WatermarkItemList value): base( value )
        {
			// Strings are immutable, so copying each reference yields a list whose later changes
			// do not affect the source.
			foreach (var entry in value.m_WatermarkItem) {
				m_WatermarkItem.Add (entry);
			}
         }
        public WatermarkItemList(XmlNode node): base()
        {
			foreach (var child in xmlGetChildren(node, "galtedex:WatermarkItem")) {
				// Only each child's text content is kept; no attributes of the child elements are
				// read.
				m_WatermarkItem.Add (child.getTextContent ());        
			}
        }

        //--------------------------------------------------------------------
        //  data members' properties
        //--------------------------------------------------------------------
        public List<string> WatermarkItem
        {
            get
            {
				// This is a live list with no setter. Items are added or removed on it directly,
				// and toXmlNode reads it as it stands.
				return m_WatermarkItem;
            }
        }

        //--------------------------------------------------------------------
        // methods
        //-------------------------------------------------------------------
        public override XmlNode toXmlNode()
        {
            XmlNode node = new XmlNode("galtedex:WatermarkItemList");

			foreach (var entry in m_WatermarkItem) {
				xmlAddChild (node, "galtedex:WatermarkItem", entry);
			}

            return node;
        }

    }
}

/*
 * Holds the Item entries of a galtedex:Basket element, either read from the element's
 * galtedex:Item children or deep-copied from another basket, and writes each entry back as a child
 * when serialized.
 */
using System.Collections.Generic;
using System.Xml;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class Basket : Container
    {
        #region private variables
        private List<Item> m_Item = new List<Item>();
        #endregion

        #region constructor
        public Basket()
            :
            base()
        {
        }
        public Basket(Basket value)
            :
            base(value)	// deep copy of inherited tags
        {
            // Each item is cloned through its own copy constructor, so editing the copy's items
            // leaves the source basket unchanged.
            foreach (Item temp in value.m_Item) 
            {
				m_Item.Add(new Item(temp));
            }
        }

        public Basket(XmlNode node)
        {

            
        	// One Item is built for each node that xmlGetChildren returns for this name, in the
        	// order returned.
        	List<XmlNode> nodelist = xmlGetChildren(node, "galtedex:Item");

        	foreach (XmlNode childnode in nodelist)
        	{
				m_Item.Add(new Item(childnode));
        	}
        	

        }
        #endregion

		#region helper methods
		/// <summary>
		/// Returns the live list rather than a copy, so callers add or remove items on it directly.
		/// </summary>
		public List<Item> Item{
			get {return m_Item;}
		}
		
        #endregion

		public override XmlNode toXmlNode() {
			XmlNode node = new XmlNode("galtedex:Basket");
			foreach (Item temp in m_Item) {
				// Items are written in list order, which is the order they were read or added.
				xmlAddChild(node, "galtedex:Item", temp);
			}
			return node;
		}

    }
}

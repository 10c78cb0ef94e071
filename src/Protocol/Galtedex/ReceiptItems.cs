/*
 * Holds an optional ReceiptType attribute and an ordered list of ReceiptItem entries, and moves
 * them between objects and a galtedex:ReceiptItems element. The XML constructor reads the
 * attribute and every galtedex:ReceiptItem child in document order, toXmlNode writes them back in
 * list order, and the copy constructor duplicates each item so the two objects share no entries.
 */
using System.Xml;
using System.Collections.Generic;
#pragma warning disable 108

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class ReceiptItems : Container
    {

        #region Fields

        private string m_ReceiptType = null;

        /// <summary>
        /// Initialized here and never reassigned, so the list is never null; when there are no
        /// items it is simply empty.
        /// </summary>
        private List<ReceiptItem> m_ReceiptItem = new List<ReceiptItem>();

        #endregion

        #region Construction

        /// <summary>
        /// Standard constructor
        /// </summary>
        public ReceiptItems() {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public ReceiptItems( ReceiptItems value ) : base(value){
            m_ReceiptType = value.m_ReceiptType;
            foreach( ReceiptItem valx in value.m_ReceiptItem ) {
                // Each item is copied through its own copy constructor, so editing an item in the
                // copy leaves the source untouched.
                m_ReceiptItem.Add(new ReceiptItem(valx));
            }
        }

        /// <summary>
        /// Construct from an xmlNode
        /// </summary>
        public ReceiptItems(XmlNode node){
			if (xmlHasAttribute(node,"ReceiptType") ) {
				m_ReceiptType = xmlGetAttribute(node,"ReceiptType");
			}
            foreach ( XmlNode child in xmlGetChildren(node, "galtedex:ReceiptItem") ) {
                m_ReceiptItem.Add(new ReceiptItem(child));
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Access property for ReceiptType
        /// </summary>
		public string 
ReceiptType {
            get { return m_ReceiptType; }
            set { m_ReceiptType = value; }
        }

        /// <summary>
        /// Access property for ReceiptItem
        /// </summary>
        public List<ReceiptItem> ReceiptItem {
            // There is no setter: callers add or remove items on this list in place, and toXmlNode
            // picks up those changes.
            get { return m_ReceiptItem; }
        }
        #endregion

        #region Methods

        public override XmlNode toXmlNode(){
            XmlNode node = new XmlNode("galtedex:ReceiptItems");
            // A null ReceiptType leaves the attribute out entirely rather than writing an empty
            // one.
            if ( m_ReceiptType != null ) {
xmlSetAttribute(node,"ReceiptType",m_ReceiptType);
            }

            foreach ( ReceiptItem valx in m_ReceiptItem ) {
xmlAddChild(node,"galtedex:ReceiptItem",valx);
            }
            return node;
        }

        #endregion
    } // ReceiptItems
} // SOLVEFEN.TimApi.Protocol.Galtedex

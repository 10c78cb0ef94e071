/*
 * Container for a galtedex:ResourceInformation element that holds a Reason attribute, an optional
 * CardData child object and an InputValue text child. It can be read from a node or deep-copied
 * from another instance, and toXmlNode writes back only the parts that are non-null.
 */
using System.Xml;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class ResourceInformation : Container
    {
        #region private variables
        private string m_Reason;
        private CardData m_CardData;
        private string m_InputValue;
        #endregion

        #region constructor
        public ResourceInformation()
            :
            base()
        {
        }
        public ResourceInformation(ResourceInformation value)
            :
            base(value)	// deep copy of inherited tags
        {
            m_Reason = value.m_Reason;
			// CardData is cloned through its copy constructor; strings are immutable, so assigning
			// them directly is enough.
			m_CardData = value.m_CardData != null ? new CardData(value.m_CardData) : null;
            m_InputValue = value.m_InputValue;
        }

        public ResourceInformation(XmlNode node)
        {

            if (xmlHasAttribute(node, "Reason"))
            {
                m_Reason = xmlGetAttribute(node, "Reason");
            }

            if (xmlHasChild(node, "galtedex:CardData")) {
				m_CardData = new CardData(xmlGetChild(node, "galtedex:CardData"));
			}

            if (xmlHasChild(node, "galtedex:InputValue"))
            {
                // InputValue keeps the element's text content as a string, without any parsing.
                m_InputValue = xmlGetChild(node, "galtedex:InputValue").getTextContent();
            }
        }
        #endregion

		#region helper methods
		public string Reason{
			get {return m_Reason;}
			set {m_Reason = value;}
		}
		public CardData CardData{
			get {return m_CardData;}
			set {m_CardData = value;}
		}
		public string InputValue{
			get {return m_InputValue;}
			set {m_InputValue = value;}
		}
		
        #endregion

		/// <summary>
		/// Unlike the message elements, this one sets no xmlns:galtedex attribute, so an enclosing
		/// element must declare the prefix for the serialized XML to resolve.
		/// </summary>
		public override XmlNode toXmlNode() {
			XmlNode node = new XmlNode("galtedex:ResourceInformation");
			if (m_Reason != null) {
				xmlSetAttribute(node, "Reason", m_Reason);
			}
			if (m_CardData != null) {
				xmlAddChild(node, "galtedex:CardData", m_CardData);
			}
			if (m_InputValue != null) {
				// InputValue goes out as a text child, matching how the XML constructor reads it
				// back.
				xmlAddChild(node, "galtedex:InputValue", m_InputValue);
			}
			return node;
		}

    }
}

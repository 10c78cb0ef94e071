/*
 * Wraps an ordered list of ResourceParameter entries as a galtedex:ResourceParameterList element
 * that has no attributes of its own. Parsing collects every galtedex:ResourceParameter child in
 * order, toXmlNode writes the list back in the same order, and the copy constructor copies each
 * entry individually.
 */
using System.Xml;
using System.Collections.Generic;
#pragma warning disable 108

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class ResourceParameterList : Container
    {

        #region Fields

        /// <summary>
        /// Created with the object and never replaced, so it is never null. An element with no
        /// matching children gives an empty list.
        /// </summary>
        private List<ResourceParameter> m_ResourceParameter = new List<ResourceParameter>();

        #endregion

        #region Construction

        /// <summary>
        /// Standard constructor
        /// </summary>
        public ResourceParameterList() {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public ResourceParameterList( ResourceParameterList value ) : base(value){
            foreach( ResourceParameter valx in value.m_ResourceParameter ) {
                m_ResourceParameter.Add(new ResourceParameter(valx));
            }
        }

        /// <summary>
        /// Construct from an xmlNode
        /// </summary>
        public ResourceParameterList(XmlNode node){
            foreach ( XmlNode child in xmlGetChildren(node, "galtedex:ResourceParameter") ) {
                m_ResourceParameter.Add(new ResourceParameter(child));
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Access property for ResourceParameter
        /// </summary>
        public List<ResourceParameter> ResourceParameter {
            // Returns a read-only reference: callers change the contents in place, and toXmlNode
            // sees those changes.
            get { return m_ResourceParameter; }
        }
        #endregion

        #region Methods

        public override XmlNode toXmlNode(){
            XmlNode node = new XmlNode("galtedex:ResourceParameterList");

            // An empty list yields an element with no children.
            foreach ( ResourceParameter valx in m_ResourceParameter ) {
                xmlAddChild(node,"galtedex:ResourceParameter",valx);
            }
            return node;
        }

        #endregion
    } // ResourceParameterList
} // SOLVEFEN.TimApi.Protocol.Galtedex

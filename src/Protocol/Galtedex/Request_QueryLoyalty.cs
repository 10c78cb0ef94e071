/*
 * Builds and parses a "NonFinTransaction"/"QueryLoyalty" request. Besides the routing attributes
 * and sequence number, it carries an optional RetainCardFlag and an optional LoyaltyInfoType as
 * text child elements. The XML constructor reads attributes and children only when they are
 * present. toXmlNode writes a galtedex:Request with the namespace declaration, putting attributes
 * first and then the two children in a fixed order, and copies duplicate all five plain values.
 */
using System;
using System.Xml;
#pragma warning disable 108

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    /// <summary>
    /// query the available loyalty options
    /// </summary>
    public class Request_QueryLoyalty : Message
    {

        #region Construction

        /// <summary>
        /// Standard constructor
        /// </summary>
        public Request_QueryLoyalty() {
            FunctionGroup = "NonFinTransaction";
            Function = "QueryLoyalty";
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public Request_QueryLoyalty( Request_QueryLoyalty value ) : base(value){
            // All five fields are strings or nullable value types, so plain assignment gives an
            // independent copy.
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
            m_SequenceNumber = value.m_SequenceNumber;
            m_RetainCardFlag = value.m_RetainCardFlag;
            m_LoyaltyInfoType = value.m_LoyaltyInfoType;
        }

        /// <summary>
        /// Construct from an xmlNode
        /// </summary>
        public Request_QueryLoyalty(XmlNode node){
			if (xmlHasAttribute(node,"FunctionGroup") ) {
				m_FunctionGroup = xmlGetAttribute(node,"FunctionGroup");
			}
			if (xmlHasAttribute(node,"Function") ) {
				m_Function = xmlGetAttribute(node,"Function");
			}
			if (xmlHasAttribute(node,"SequenceNumber") ) {
				m_SequenceNumber = (xmlGetAttribute(node,"SequenceNumber").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node,"SequenceNumber")) : 0);
			}
			if (xmlHasChild(node,"galtedex:RetainCardFlag") ) {
				// Only the exact text "1" gives true; "0", "true", an empty element or anything
				// else gives false. Once the child exists, the parsed flag is therefore never
				// null.
				m_RetainCardFlag = (xmlGetChild(node,"galtedex:RetainCardFlag").getTextContent() == "1");
			}
			if (xmlHasChild(node,"galtedex:LoyaltyInfoType") ) {
				// Stored as raw text, with no check against a set of allowed values.
				m_LoyaltyInfoType = xmlGetChild(node,"galtedex:LoyaltyInfoType").getTextContent();
			}
        }

        #endregion

        #region Fields

        /// <summary>
        /// Field initializers run before any constructor body even though they appear below the
        /// constructors, so these defaults never overwrite parsed values.
        /// </summary>
        private string m_FunctionGroup = null;

        private string m_Function = null;

        private long?m_SequenceNumber = null;

        /// <summary>
        /// Has three states: null omits the child, true writes "1" and false writes "0".
        /// </summary>
        private bool?m_RetainCardFlag = null;

        private string m_LoyaltyInfoType = null;


        #endregion

        #region Properties
        /// <summary>
        /// Access property for FunctionGroup
        /// </summary>
		public string 
FunctionGroup {
            get { return m_FunctionGroup; }
            set { m_FunctionGroup = value; }
        }

        /// <summary>
        /// Access property for Function
        /// </summary>
		public string 
Function {
            get { return m_Function; }
            set { m_Function = value; }
        }

        /// <summary>
        /// Access property for SequenceNumber
        /// </summary>
		public long? 
SequenceNumber {
            get { return m_SequenceNumber; }
            set { m_SequenceNumber = value; }
        }

        /// <summary>
        /// Access property for RetainCardFlag
        /// </summary>
		public bool? 
RetainCardFlag {
            get { return m_RetainCardFlag; }
            set { m_RetainCardFlag = value; }
        }

        /// <summary>
        /// Access property for LoyaltyInfoType
        /// </summary>
		public string 
LoyaltyInfoType {
            get { return m_LoyaltyInfoType; }
            set { m_LoyaltyInfoType = value; }
        }

        #endregion

        #region Methods

        public override string getFunctionGroup() {
            return m_FunctionGroup;
        }

        public override string getFunction() {
            return m_Function;
        }

        /// <summary>
        /// Null when no SequenceNumber attribute was parsed and none was assigned.
        /// </summary>
        public override long? getSequenceNumber() {
            return m_SequenceNumber;
        }

        public override XmlNode toXmlNode(){
            XmlNode node = new XmlNode("galtedex:Request");
xmlSetAttribute(node,"xmlns:galtedex","http://www.solvefen-payment-services.com/");
            if ( m_FunctionGroup != null ) {
xmlSetAttribute(node,"FunctionGroup",m_FunctionGroup);
            }
            if ( m_Function != null ) {
xmlSetAttribute(node,"Function",m_Function);
            }
			if ( m_SequenceNumber.HasValue ) {
xmlSetAttribute(node,"SequenceNumber",Convert.ToString(m_SequenceNumber.Value));
            }
			// On a round trip, a parsed "1" writes back as "1", but a parsed "true" became false
			// and writes back as "0".
			if ( m_RetainCardFlag.HasValue ) {
xmlAddChild(node,"galtedex:RetainCardFlag",m_RetainCardFlag.Value ? "1":"0");
            }
            // An empty string is still written as an empty child; only null omits it.
            if ( m_LoyaltyInfoType != null ) {
xmlAddChild(node,"galtedex:LoyaltyInfoType",m_LoyaltyInfoType);
            }
            return node;
        }

        #endregion
    } // Request_QueryLoyalty
} // SOLVEFEN.TimApi.Protocol.Galtedex

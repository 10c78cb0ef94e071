/*
 * Represents the "Status"/"TerminalStatus" request, whose only content is the function group, the
 * function and an optional sequence number. The parameterless constructor presets the two names,
 * and the XML constructor copies each attribute that is present. toXmlNode turns the non-null
 * fields back into attributes on a galtedex:Request element that also carries the galtedex
 * namespace declaration.
 */
using System;
using System.Xml;
#pragma warning disable 108

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class Request_TerminalStatus : Message
    {

        #region Fields

        private string m_FunctionGroup = null;

        private string m_Function = null;

        private long?m_SequenceNumber = null;


        #endregion

        #region Construction

        /// <summary>
        /// Standard constructor
        /// </summary>
        public Request_TerminalStatus() {
            // These names travel as attributes and are what getFunctionGroup and getFunction
            // report. Clearing them through the properties drops the attributes from the output.
            FunctionGroup = "Status";
            Function = "TerminalStatus";
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public Request_TerminalStatus( Request_TerminalStatus value ) : base(value){
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
            m_SequenceNumber = value.m_SequenceNumber;
        }

        /// <summary>
        /// Construct from an xmlNode
        /// </summary>
        public Request_TerminalStatus(XmlNode node){
			// This constructor does not chain to the parameterless one, so a node lacking
			// FunctionGroup or Function leaves that field null instead of taking the preset value.
			if (xmlHasAttribute(node,"FunctionGroup") ) {
				m_FunctionGroup = xmlGetAttribute(node,"FunctionGroup");
			}
			if (xmlHasAttribute(node,"Function") ) {
				m_Function = xmlGetAttribute(node,"Function");
			}
			if (xmlHasAttribute(node,"SequenceNumber") ) {
				// For example, "5" gives 5, "" gives 0, and "abc" makes Convert.ToInt64 throw.
				m_SequenceNumber = (xmlGetAttribute(node,"SequenceNumber").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node,"SequenceNumber")) : 0);
			}
        }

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

        #endregion

        #region Methods

        public override string getFunctionGroup() {
            return m_FunctionGroup;
        }

        public override string getFunction() {
            return m_Function;
        }

        /// <summary>
        /// Returns null until a sequence number is parsed or assigned.
        /// </summary>
        public override long? getSequenceNumber() {
            return m_SequenceNumber;
        }

        /// <summary>
        /// Builds a new node on each call, so repeated calls give separate elements that reflect
        /// the current fields.
        /// </summary>
        public override XmlNode toXmlNode(){
            XmlNode node = new XmlNode("galtedex:Request");
xmlSetAttribute(node,"xmlns:galtedex","http://www.solvefen-payment-services.com/");
            if ( m_FunctionGroup != null ) {
xmlSetAttribute(node,"FunctionGroup",m_FunctionGroup);
            }
            if ( m_Function != null ) {
xmlSetAttribute(node,"Function",m_Function);
            }
			// Attributes are emitted only for values that are set; a sequence number of 0 is still
			// written as "0".
			if ( m_SequenceNumber.HasValue ) {
xmlSetAttribute(node,"SequenceNumber",Convert.ToString(m_SequenceNumber.Value));
            }
            return node;
        }

        #endregion
    } // Request_TerminalStatus
} // SOLVEFEN.TimApi.Protocol.Galtedex

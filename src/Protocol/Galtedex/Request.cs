/*
 * A general request message that carries FunctionGroup, Function and an optional SequenceNumber,
 * with no values preset. It is built empty, copied, or read from attributes, and serialized as a
 * galtedex:Request element. Because nothing is preset, a caller must set FunctionGroup and
 * Function before toXmlNode, or the element lacks those attributes.
 */
using System;
using System.Xml;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class Request : Message	// not abstract
    {
        #region private variables
        private string m_FunctionGroup;
        private string m_Function;
        /// <summary>
        /// Null means the number is unset; toXmlNode then omits the SequenceNumber attribute.
        /// </summary>
        private long? m_SequenceNumber = null;
		#endregion


        #region constructor

        /// <summary>
        /// All fields stay null, so a bare Request serializes to an element with only the namespace
        /// declaration.
        /// </summary>
        public Request()
        {
        }

        public Request(Request value)
            :
            base(value)	// deep copy of inherited messages
        {
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
            m_SequenceNumber = value.m_SequenceNumber;

        }

        public Request(XmlNode node)
        {

            if (xmlHasAttribute(node, "FunctionGroup"))
            {
                m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
            }

            if (xmlHasAttribute(node, "Function"))
            {
                m_Function = xmlGetAttribute(node, "Function");
            }

            if (xmlHasAttribute(node, "SequenceNumber"))
            {
                // Worked values: "42" gives 42, and an empty attribute gives 0 rather than null.
                // Non-numeric text makes Convert.ToInt64 throw FormatException, and text beyond
                // the long range throws OverflowException.
                m_SequenceNumber = ((xmlGetAttribute(node, "SequenceNumber").Length > 0) ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0);
            }
        }
        #endregion

		#region helper methods
		
		public string FunctionGroup
		{
			get { return m_FunctionGroup; }
			set { m_FunctionGroup = value; }
		}

		public string Function
		{
			get { return m_Function; }
			set { m_Function = value; }
		}

		public long? SequenceNumber
		{
			get { return m_SequenceNumber; }
			set { m_SequenceNumber = value; }
		}

		#endregion


        public override string getFunctionGroup()
        {
            return m_FunctionGroup;
        }
        public override string getFunction()
        {
            return m_Function;
        }
        public override long? getSequenceNumber()
        {
            return m_SequenceNumber;
        }



		public override XmlNode toXmlNode()
		{
			XmlNode node = new XmlNode("galtedex:Request");

			xmlSetAttribute(node, "xmlns:galtedex", "http://www.terminal-protocol.example/");

			if (m_FunctionGroup != null)
			{
				xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup);
			}

			if (m_Function != null)
			{
				xmlSetAttribute(node, "Function", m_Function);
			}

			if (m_SequenceNumber != null)
			{
				// Written as the decimal string of the value, so 42 becomes "42" and reads back
				// through the XML constructor as 42.
				xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.Value.ToString());
			}

			return node;
		}
    }
}

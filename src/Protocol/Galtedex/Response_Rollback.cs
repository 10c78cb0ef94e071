/*
 * Holds the terminal's reply to a rollback request and converts it to and from an XML element. It
 * follows the same pattern as the pre-authorization reply, but its only child element is
 * PrintData. The default constructor fills in the function names, the copy constructor clones
 * another reply, and the XmlNode constructor reads only what is present. toXmlNode writes back
 * only the non-null fields.
 */
using System;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class Response_Rollback : Message
    {
        private string	m_FunctionGroup;
        private string	m_Function;
        private PrintData	m_PrintData;
        private long? m_SequenceNumber = null;
        private long? m_ResultCode = null;
        private DateTime? m_TimeStamp = null;

        /// <summary>
        /// Only this constructor sets FunctionGroup and Function; a reply parsed from XML without
        /// those attributes keeps both names null.
        /// </summary>
        public Response_Rollback()
        {
            FunctionGroup = "FinTransaction";
            Function = "Rollback";
        }

        /// <summary>
        /// PrintData is the only reference child, so it is the only field rebuilt through a copy
        /// constructor. The other fields are strings or value types and are assigned directly.
        /// </summary>
        public Response_Rollback(Response_Rollback value)
            : base(value)
        {
            m_FunctionGroup = value.m_FunctionGroup;
            m_Function = value.m_Function;
            m_SequenceNumber = value.m_SequenceNumber;
            m_ResultCode = value.m_ResultCode;
            m_TimeStamp = value.m_TimeStamp;
            m_PrintData = value.m_PrintData != null ? new PrintData(value.m_PrintData) : null;
        }

         /// <summary>
         /// A missing attribute or child leaves its field null, and the base class is built with
         /// its parameterless constructor.
         /// </summary>
         public Response_Rollback(XmlNode node)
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
                // Empty text gives 0, not null. Non-numeric text makes Convert.ToInt64 throw, and
                // that exception leaves the constructor.
                m_SequenceNumber = (xmlGetAttribute(node, "SequenceNumber").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0);
            }

            if (xmlHasAttribute(node, "ResultCode"))
            {
                m_ResultCode = (xmlGetAttribute(node, "ResultCode").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "ResultCode")) : 0);
            }

            if (xmlHasAttribute(node, "TimeStamp"))
            {
                m_TimeStamp = GetDTfromString("yyyyMMdd'T'HHmmssZ", xmlGetAttribute(node, "TimeStamp"));
            }
            // PrintData is the only child element read; any other child of the node is ignored.
            if (xmlHasChild(node, "galtedex:PrintData"))
            {
                m_PrintData = new PrintData(xmlGetChild(node, "galtedex:PrintData"));
            }
        }

        ///<summary>
        /// The SOLVEFEN function group
        ///</summary>
        public string FunctionGroup
        {
            get
            {
                return m_FunctionGroup;
            }

            set
            {
                m_FunctionGroup = value;
            }
        }

        ///<summary>
        /// The SOLVEFEN function name
        ///</summary>
        public string Function
        {
            get
            {
                return m_Function;
            }

            set
            {
                m_Function = value;
            }
        }

        public long? SequenceNumber
        {
            get
            {
                return m_SequenceNumber;
            }

            set
            {
                m_SequenceNumber = value;
            }
        }

        public long? ResultCode
        {
            get
            {
                return m_ResultCode;
            }

            set
            {
                m_ResultCode = value;
            }
        }

        public DateTime? TimeStamp
        {
            get
            {
                return m_TimeStamp;
            }

            set
            {
                m_TimeStamp = value;
            }
        }
        /// <summary>
        /// The given instance is stored as-is, not copied, so the caller and this reply share it.
        /// </summary>
        public PrintData PrintData
        {
            get
            {
                return m_PrintData;
            }

            set
            {
                m_PrintData = value;
            }
        }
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

		/// <summary>
		/// Writes the same galtedex:Response root and namespace declaration as the
		/// pre-authorization reply. The two are told apart only by the Function attribute, and that
		/// attribute is written only when it is non-null.
		/// </summary>
		public override XmlNode toXmlNode()
		{
			XmlNode node = new XmlNode("galtedex:Response");
			xmlSetAttribute(node, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");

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
                xmlSetAttribute(node, "SequenceNumber", m_SequenceNumber.Value.ToString());
            }

            if (m_ResultCode != null)
            {
                xmlSetAttribute(node, "ResultCode", m_ResultCode.Value.ToString());
            }

            if (m_TimeStamp != null)
            {
                xmlSetAttribute(node, "TimeStamp", SetStringfromDT("yyyyMMdd'T'HHmmssZ", m_TimeStamp.Value));
            }
            if ( m_PrintData != null )
            {
                xmlAddChild(node, "galtedex:PrintData", m_PrintData);
            }
			return node;
		}
	}
}

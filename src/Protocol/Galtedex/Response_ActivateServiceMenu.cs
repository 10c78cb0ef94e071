using System;
using System.Xml;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
	/// <summary>
	/// Generated class for Response.ActivateServiceMenu
	/// </summary>
	public class Response_ActivateServiceMenu : Message 
	{
		private string m_FunctionGroup;
		private string m_Function;
		private long? m_SequenceNumber = null; 
		private long? m_ResultCode = null; 
		private DateTime? m_TimeStamp = null; 

		/// <summary>
		/// These are defaults for an outgoing response. The XML constructor does not apply them, so
		/// a parsed response without these attributes has null here.
		/// </summary>
		public Response_ActivateServiceMenu()
        {
            this.FunctionGroup = "Admin";
            this.Function = "ActivateServiceMenu";
        }

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="value">instance to copy</param>
		public Response_ActivateServiceMenu(Response_ActivateServiceMenu value) : base(value)
		{
			this.m_FunctionGroup = value.m_FunctionGroup;
			this.m_Function = value.m_Function;
			this.m_SequenceNumber = value.m_SequenceNumber;
			this.m_ResultCode = value.m_ResultCode;
			this.m_TimeStamp = value.m_TimeStamp;
		}
		
		/// <summary>
		/// create instance from XML node
		/// </summary>
		/// <param name="node">xml node structure</param>
		public Response_ActivateServiceMenu(XmlNode node)
		{
			// Each attribute is read only if present. Missing ones stay null and are left out
			// again by toXmlNode.
			if (xmlHasAttribute(node, "FunctionGroup"))
			{
				this.m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
			}
			if(xmlHasAttribute(node, "Function"))
			{
				this.m_Function = xmlGetAttribute(node, "Function");
			}
			if(xmlHasAttribute(node, "SequenceNumber"))
			{
				// Empty text maps to 0 rather than null. Unparsable text throws from
				// Convert.ToInt64, either a FormatException or an OverflowException.
				this.m_SequenceNumber = xmlGetAttribute(node, "SequenceNumber").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0;
			}
			if(xmlHasAttribute(node, "ResultCode"))
			{
				// The same rule applies here: an empty ResultCode reads as 0, which cannot be told
				// apart from an explicit 0 afterwards.
				this.m_ResultCode = xmlGetAttribute(node, "ResultCode").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "ResultCode")) : 0;
			}
			if(xmlHasAttribute(node, "TimeStamp"))
			{
				// This pattern must stay identical to the one in toXmlNode, or a timestamp read
				// and written back would change form.
				this.m_TimeStamp = GetDTfromString("yyyyMMdd'T'HHmmssZ", xmlGetAttribute(node, "TimeStamp"));
			}
		}

		/// <summary>
		/// Galtedex function group
		/// </summary>
		public string FunctionGroup
		{
			get
			{
				return this.m_FunctionGroup;
			}
			set
			{
				this.m_FunctionGroup = value;
			}
		}

		/// <summary>
		/// Galtedex function
		/// </summary>
		public string Function
		{
			get
			{
				return this.m_Function;
			}
			set
			{
				this.m_Function = value;
			}
		}

		/// <summary>
		/// sequence number as obtained by request
		/// </summary>
		public long? SequenceNumber
		{
			get
			{
				return this.m_SequenceNumber;
			}
			set
			{
				this.m_SequenceNumber = value;
			}
		}

		/// <summary>
		/// transaction result
		/// </summary>
		public long? ResultCode
		{
			get
			{
				return this.m_ResultCode;
			}
			set
			{
				this.m_ResultCode = value;
			}
		}

		/// <summary>
		/// timestamp of message creation
		/// </summary>
		public DateTime? TimeStamp
		{
			get
			{
				return this.m_TimeStamp;
			}
			set
			{
				this.m_TimeStamp = value;
			}
		}

        /// <summary>
        /// indicates the correct message type when processing generic messages
        /// </summary>
		public override string getFunctionGroup()
        {
            return m_FunctionGroup;
        }

        /// <summary>
        /// indicates the correct message type when processing generic messages
        /// </summary>
        public override string getFunction()
        {
            return m_Function;
        }

        /// <summary>
        /// indicates the correct message type when processing generic messages
        /// </summary>
        public override long? getSequenceNumber()
        {
            return m_SequenceNumber;
        }

        /// <summary>
        /// Serializes class instance to a galtedex xml node structure
        /// </summary>
        public override XmlNode toXmlNode()
		{
			XmlNode node = new XmlNode("galtedex:Response");
			
			// This declares the prefix used by the element name, and is written even when no other
			// attribute is set.
			xmlSetAttribute(node, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");
			
			if(this.m_FunctionGroup != null)
			{
				xmlSetAttribute(node, "FunctionGroup", this.m_FunctionGroup);
			}
			if(this.m_Function != null)
			{
				xmlSetAttribute(node, "Function", this.m_Function);
			}
			if(this.m_SequenceNumber.HasValue)
			{
				xmlSetAttribute(node, "SequenceNumber", this.m_SequenceNumber.Value.ToString());
			}
			if(this.m_ResultCode.HasValue)
			{
				xmlSetAttribute(node, "ResultCode", this.m_ResultCode.Value.ToString());
			}
			// Null fields are skipped, so an unset TimeStamp or ResultCode produces no attribute
			// at all.
			if(this.m_TimeStamp.HasValue)
			{
				xmlSetAttribute(node, "TimeStamp", SetStringfromDT("yyyyMMdd'T'HHmmssZ", this.m_TimeStamp.Value));
			}
		
			return node;
		}
	}
}

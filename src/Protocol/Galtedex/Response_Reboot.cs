/*
 * Represents the reply to an admin reboot request, which carries only header values: function
 * group, function, sequence number, result code and timestamp. It can be created with the
 * identifying values preset, copied, read from an XML node, or written back to one. Every value is
 * optional in both directions, so absent attributes stay null and null values are not written.
 */
using System;
using SOLVEFEN.TimApi.Protocol;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
	public  class Response_Reboot : Message
	{
		#region Constructors
		/// <summary>
		/// Presets function group and function. A node parsed by the XML constructor leaves them
		/// null when the attributes are absent.
		/// </summary>
		public Response_Reboot()
		{
			this.FunctionGroup = "Admin";
			this.Function = "Reboot";
		}
		/// <summary>
		/// constructor for a deep copy
		/// </summary>
		/// <param name="value">original to copy from</param>
		public Response_Reboot(Response_Reboot value) :
				base(value)
		{
			// All fields are strings or value types, so plain assignment gives a copy that changes
			// independently of its source.
			m_FunctionGroup = value.m_FunctionGroup;
			m_Function = value.m_Function;
			m_SequenceNumber = value.m_SequenceNumber;
			m_ResultCode = value.m_ResultCode;
			m_TimeStamp = value.m_TimeStamp;
		}
		/// <summary>
		/// for internal use
		/// </summary>
		/// <param name="node">XML node to construct from</param>
		public Response_Reboot(XmlNode node)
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
				// An empty attribute gives 0, a missing one gives null, and non-numeric text
				// throws from Convert.ToInt64.
				m_SequenceNumber = (xmlGetAttribute(node, "SequenceNumber").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0);
			}
			if (xmlHasAttribute(node, "ResultCode"))
			{
				m_ResultCode = (xmlGetAttribute(node, "ResultCode").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "ResultCode")) : 0);
			}
			if (xmlHasAttribute(node, "TimeStamp"))
			{
				// Uses the same pattern string that toXmlNode writes with.
				m_TimeStamp = GetDTfromString("yyyyMMdd'T'HHmmssZ", xmlGetAttribute(node, "TimeStamp"));
			}
		}
		#endregion
		#region Member

		private string m_FunctionGroup;
		private string m_Function;
		private long? m_SequenceNumber = null;
		private long? m_ResultCode = null;
		private DateTime? m_TimeStamp = null;

		#endregion
		#region Accessors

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

		public  string Function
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

		public  long? SequenceNumber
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

		public  long? ResultCode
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

		public  DateTime? TimeStamp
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

		#endregion
		#region Functions

		public override string getFunctionGroup()
		{
			return m_FunctionGroup;
		}

		public override string getFunction()
		{
			return m_Function;
		}

		public override Nullable<long> getSequenceNumber()
		{
			return m_SequenceNumber;
		}

		public override XmlNode toXmlNode()
		{
			// The output holds only attributes on a Response root, with no child elements.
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
				// Only values that were parsed or set are written. An empty attribute read as 0 is
				// written back as "0".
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

			return node;
		}

		#endregion
	}
}

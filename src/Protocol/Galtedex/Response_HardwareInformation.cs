/*
 * Represents the reply to a status request for hardware information. It carries the common header
 * values plus an error code and four lists for hardware, kernel versions, settings and statistics.
 * It can be created empty with its function group and function preset, copied, parsed from an XML
 * node, or written back to one. Parsing and writing share one optional-field scheme: a missing
 * attribute or child leaves a field null, and null fields are not emitted.
 */
using System;
using SOLVEFEN.TimApi.Protocol;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
	public  class Response_HardwareInformation : Message
	{
		#region Constructors
		/// <summary>
		/// Presets the identifying values. Parsing from XML sets no defaults, so they stay null
		/// when the node lacks them.
		/// </summary>
		public Response_HardwareInformation()
		{
			this.FunctionGroup = "Status";
			this.Function = "HardwareInformation";
		}
		/// <summary>
		/// constructor for a deep copy
		/// </summary>
		/// <param name="value">original to copy from</param>
		public Response_HardwareInformation(Response_HardwareInformation value) :
				base(value)
		{
			// Scalar fields are copied directly.
			m_FunctionGroup = value.m_FunctionGroup;
			m_Function = value.m_Function;
			m_SequenceNumber = value.m_SequenceNumber;
			m_ResultCode = value.m_ResultCode;
			m_TimeStamp = value.m_TimeStamp;
			m_ErrorCode = value.m_ErrorCode;
			// The four lists are rebuilt through their own copy constructors, so the copy and its
			// source do not share list objects. A null list stays null.
			m_HardwareList = value.m_HardwareList != null ? new HardwareList(value.m_HardwareList) : null;
			m_KernelVersionList = value.m_KernelVersionList != null ? new KernelVersionList(value.m_KernelVersionList) : null;
			m_SettingsList = value.m_SettingsList != null ? new SettingsList(value.m_SettingsList) : null;
			m_StatisticsList = value.m_StatisticsList != null ? new StatisticsList(value.m_StatisticsList) : null;
		}
		/// <summary>
		/// for internal use
		/// </summary>
		/// <param name="node">XML node to construct from</param>
		public Response_HardwareInformation(XmlNode node)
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
				// An empty attribute gives 0 and an absent attribute gives null. Text that is not
				// an integer, or exceeds the long range, throws from Convert.ToInt64.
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
			if (xmlHasChild(node, "galtedex:ErrorCode"))
			{
				// Unlike ResultCode, the error code comes from a child element's text, under the
				// same rule: empty text gives 0 and "5" gives 5. Non-numeric text throws.
				m_ErrorCode = (xmlGetChild(node, "galtedex:ErrorCode").getTextContent().Length > 0 ? Convert.ToInt64(xmlGetChild(node, "galtedex:ErrorCode").getTextContent()) : 0);
			}
			if (xmlHasChild(node, "galtedex:HardwareList"))
			{
				m_HardwareList = new HardwareList(xmlGetChild(node, "galtedex:HardwareList"));
			}
			if (xmlHasChild(node, "galtedex:KernelVersionList"))
			{
				m_KernelVersionList = new KernelVersionList(xmlGetChild(node, "galtedex:KernelVersionList"));
			}
			if (xmlHasChild(node, "galtedex:SettingsList"))
			{
				m_SettingsList = new SettingsList(xmlGetChild(node, "galtedex:SettingsList"));
			}
			if (xmlHasChild(node, "galtedex:StatisticsList"))
			{
				m_StatisticsList = new StatisticsList(xmlGetChild(node, "galtedex:StatisticsList"));
			}
		}
		#endregion
		#region Member

		private string m_FunctionGroup;
		private string m_Function;
		private long? m_SequenceNumber = null;
		private long? m_ResultCode = null;
		private DateTime? m_TimeStamp = null;
		/// <summary>
		/// Null means no ErrorCode element was read or set, and toXmlNode then omits the element.
		/// </summary>
		private long? m_ErrorCode = null;
		private HardwareList m_HardwareList;
		private KernelVersionList m_KernelVersionList;
		private SettingsList m_SettingsList;
		private StatisticsList m_StatisticsList;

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

		public  long? ErrorCode
		{
			get
			{
				return m_ErrorCode;
			}
			set
			{
				m_ErrorCode = value;
			}
		}

		/// <summary>
		/// Setters keep the caller's list reference without copying it, so later edits to that list
		/// show up in this message.
		/// </summary>
		public  HardwareList HardwareList
		{
			get
			{
				return m_HardwareList;
			}
			set
			{
				m_HardwareList = value;
			}
		}

		public  KernelVersionList KernelVersionList
		{
			get
			{
				return m_KernelVersionList;
			}
			set
			{
				m_KernelVersionList = value;
			}
		}

		public  SettingsList SettingsList
		{
			get
			{
				return m_SettingsList;
			}
			set
			{
				m_SettingsList = value;
			}
		}

		public  StatisticsList StatisticsList
		{
			get
			{
				return m_StatisticsList;
			}
			set
			{
				m_StatisticsList = value;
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

		/// <summary>
		/// Returns null when no SequenceNumber attribute was present and none was set.
		/// </summary>
		public override Nullable<long> getSequenceNumber()
		{
			return m_SequenceNumber;
		}

		public override XmlNode toXmlNode()
		{
			// Writes a Response root with the galtedex prefix declared, setting the attributes
			// first and then adding the child elements in the order the constructor reads them.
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
			if (m_ErrorCode != null)
			{
				// The error code is written back as element text, mirroring how it is parsed. A 0
				// that came from empty text is therefore written as "0".
				xmlAddChild(node, "galtedex:ErrorCode", m_ErrorCode.Value.ToString());
			}
			if (m_HardwareList != null)
			{
				xmlAddChild(node, "galtedex:HardwareList", m_HardwareList);
			}
			if (m_KernelVersionList != null)
			{
				xmlAddChild(node, "galtedex:KernelVersionList", m_KernelVersionList);
			}
			if (m_SettingsList != null)
			{
				xmlAddChild(node, "galtedex:SettingsList", m_SettingsList);
			}
			if (m_StatisticsList != null)
			{
				xmlAddChild(node, "galtedex:StatisticsList", m_StatisticsList);
			}

			return node;
		}

		#endregion
	}
}

/*
 * Holds an error reply of the galtedex protocol and converts it to and from an XmlNode tree. The
 * XmlNode constructor reads five header attributes and up to five optional child elements.
 * toXmlNode writes them back in the same order under a "galtedex:Response" element and skips any
 * field that is null. The copy constructor rebuilds each non-null nested part through that part's
 * own copy constructor. Unlike the other reply classes here, the parameterless constructor presets
 * neither FunctionGroup nor Function, so both stay null until they are assigned.
 */
using System;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
	public class Response_Error : SOLVEFEN.TimApi.Protocol.Message
	{
		private string m_FunctionGroup;
		private string m_Function;
		/// <summary>
		/// Nullable so that an absent attribute differs from zero; toXmlNode omits the attribute
		/// while this is null.
		/// </summary>
		private long? m_SequenceNumber = null;
		private string m_ErrorMessage;
		private NativeError m_NativeError;
		private long? m_ResultCode = null;
		private PpInfo m_PpInfo;
		private DateTime? m_TimeStamp = null;
		private AdditionalErrorInfoList m_AdditionalErrorInfoList;
		private PrintData m_PrintData;
		
		public Response_Error()
		{
		}
		
		/// <summary>
		/// Strings and nullable numbers are assigned directly; each nested part is rebuilt through
		/// its own copy constructor when present, and a null part stays null.
		/// </summary>
		public Response_Error(Response_Error value) : 
				base(value)
		{
			m_FunctionGroup = value.m_FunctionGroup;
			m_Function = value.m_Function;
			m_SequenceNumber = value.m_SequenceNumber;
			m_ResultCode = value.m_ResultCode;
			m_TimeStamp = value.m_TimeStamp;
			m_ErrorMessage = value.m_ErrorMessage;
			m_NativeError = (value.m_NativeError != null) ? new NativeError(value.m_NativeError) : null;
			m_PpInfo = (value.m_PpInfo != null) ? new PpInfo(value.m_PpInfo) : null;
			m_AdditionalErrorInfoList = (value.m_AdditionalErrorInfoList != null) ? new AdditionalErrorInfoList(value.m_AdditionalErrorInfoList) : null;
			m_PrintData = (value.m_PrintData != null) ? new PrintData(value.m_PrintData) : null;
		}
		
		/// <summary>
		/// The base is built with its parameterless constructor, and every field whose attribute or
		/// child is absent keeps its initial null.
		/// </summary>
		public Response_Error(XmlNode node)
		{
			if(xmlHasAttribute(node, "FunctionGroup")){
				m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
			}
			if(xmlHasAttribute(node, "Function")){
				m_Function = xmlGetAttribute(node, "Function");
			}
			if(xmlHasAttribute(node, "SequenceNumber")){
				// If the attribute is present but empty, the value becomes 0 rather than null, so
				// SequenceNumber="" is written back out as "0". Non-numeric text makes
				// Convert.ToInt64 throw FormatException, which aborts the whole parse.
				m_SequenceNumber = (xmlGetAttribute(node, "SequenceNumber").Length > 0) ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0;
			}
			if(xmlHasAttribute(node, "ResultCode")){
				m_ResultCode = (xmlGetAttribute(node, "ResultCode").Length > 0) ? Convert.ToInt64(xmlGetAttribute(node, "ResultCode")) : 0;
			}
			if(xmlHasAttribute(node, "TimeStamp")){
				// toXmlNode uses the same pattern string, so a change here must be matched there
				// for the timestamp to round-trip.
				m_TimeStamp = GetDTfromString("yyyyMMdd'T'HHmmssZ", xmlGetAttribute(node, "TimeStamp"));
			}

			if(xmlHasChild(node, "galtedex:ErrorMessage")){
				// Only the element's text content is kept.
				m_ErrorMessage = xmlGetChild(node, "galtedex:ErrorMessage").getTextContent();
			}
			if(xmlHasChild(node, "galtedex:NativeError")){
				m_NativeError = new NativeError(xmlGetChild(node, "galtedex:NativeError"));
			}
			if(xmlHasChild(node, "galtedex:PpInfo")){
				m_PpInfo = new PpInfo(xmlGetChild(node, "galtedex:PpInfo"));
			}
			if(xmlHasChild(node, "galtedex:AdditionalErrorInfoList")){
				m_AdditionalErrorInfoList = new AdditionalErrorInfoList(xmlGetChild(node, "galtedex:AdditionalErrorInfoList"));
			}
			if(xmlHasChild(node, "galtedex:PrintData")){
				m_PrintData = new PrintData(xmlGetChild(node, "galtedex:PrintData"));
			}
		}
		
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
		
		public long? ResultCode
		{
			get { return m_ResultCode; }
			set { m_ResultCode = value; }
		}
		
		public DateTime? TimeStamp
		{
			get { return m_TimeStamp; }
			set { m_TimeStamp = value; }
		}
		
		public string ErrorMessage
		{
			get { return m_ErrorMessage; }
			set { m_ErrorMessage = value; }
		}
		
		public NativeError NativeError
		{
			get { return m_NativeError; }
			set { m_NativeError = value; }
		}
		
		public PpInfo PpInfo
		{
			get { return m_PpInfo; }
			set { m_PpInfo = value; }
		}
		
		public AdditionalErrorInfoList AdditionalErrorInfoList
		{
			get { return m_AdditionalErrorInfoList; }
			set { m_AdditionalErrorInfoList = value; }
		}
		
		public PrintData PrintData
		{
			get { return m_PrintData; }
			set { m_PrintData = value; }
		}
		
		/// <summary>
		/// These overrides return the same fields as the properties, so assigning FunctionGroup,
		/// Function or SequenceNumber changes what they report.
		/// </summary>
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
			// Every reply class here uses this element name; only the attributes and children
			// differ between them.
			XmlNode xmlNode = new XmlNode("galtedex:Response");
			xmlSetAttribute(xmlNode, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");

			if(m_FunctionGroup != null){
				xmlSetAttribute(xmlNode, "FunctionGroup", m_FunctionGroup);
			}
			if(m_Function != null){
				xmlSetAttribute(xmlNode, "Function", m_Function);
			}
			if(m_SequenceNumber != null && m_SequenceNumber.HasValue){
				xmlSetAttribute(xmlNode, "SequenceNumber", m_SequenceNumber.Value.ToString());
			}
			if(m_ResultCode != null && m_ResultCode.HasValue){
				xmlSetAttribute(xmlNode, "ResultCode", m_ResultCode.Value.ToString());
			}
			if(m_TimeStamp != null && m_TimeStamp.HasValue){
				xmlSetAttribute(xmlNode, "TimeStamp", SetStringfromDT("yyyyMMdd'T'HHmmssZ", m_TimeStamp.Value));
			}

			// Children are appended in the same order the constructor reads them, and a null part
			// produces no element at all rather than an empty one.
			if (m_ErrorMessage != null)
			{
				xmlAddChild(xmlNode, "galtedex:ErrorMessage", m_ErrorMessage);
			}
			if (m_NativeError != null)
			{
				xmlAddChild(xmlNode, "galtedex:NativeError", m_NativeError);
			}
			if (m_PpInfo != null)
			{
				xmlAddChild(xmlNode, "galtedex:PpInfo", m_PpInfo);
			}
			if (m_AdditionalErrorInfoList != null)
			{
				xmlAddChild(xmlNode, "galtedex:AdditionalErrorInfoList", m_AdditionalErrorInfoList);
			}
			if (m_PrintData != null)
			{
				xmlAddChild(xmlNode, "galtedex:PrintData", m_PrintData);
			}

			return xmlNode;
		}
	}
}

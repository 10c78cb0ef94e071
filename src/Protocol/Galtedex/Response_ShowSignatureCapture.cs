/*
 * Holds the reply to a Dialog/ShowSignatureCapture request: the five header attributes and an
 * optional SignatureInformation part, converted to and from a "galtedex:Response" element. The
 * parameterless constructor presets the function identifiers, while the XmlNode constructor takes
 * them only from attributes. The copy constructor rebuilds the signature part through its own copy
 * constructor.
 */
using System;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
	public class Response_ShowSignatureCapture : SOLVEFEN.TimApi.Protocol.Message
	{
		private string m_FunctionGroup;
		private string m_Function;
		private long? m_SequenceNumber = null;
		private SignatureInformation m_SignatureInformation;
		private long? m_ResultCode = null;
		private DateTime? m_TimeStamp = null;
		
		public Response_ShowSignatureCapture()
		{
			FunctionGroup = "Dialog";
			Function = "ShowSignatureCapture";
		}
		
		public Response_ShowSignatureCapture(Response_ShowSignatureCapture value) : 
				base(value)
		{
			m_FunctionGroup = value.m_FunctionGroup;
			m_Function = value.m_Function;
			m_SequenceNumber = value.m_SequenceNumber;
			m_ResultCode = value.m_ResultCode;
			m_TimeStamp = value.m_TimeStamp;
			// A null signature part stays null in the copy.
			m_SignatureInformation = value.m_SignatureInformation != null ? new SignatureInformation(value.m_SignatureInformation) : null;
		}
		
		public Response_ShowSignatureCapture(XmlNode node)
		{
			if(xmlHasAttribute(node, "FunctionGroup")){
				m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
			}
			if(xmlHasAttribute(node, "Function")){
				m_Function = xmlGetAttribute(node, "Function");
			}
			if(xmlHasAttribute(node, "SequenceNumber")){
				// Empty attribute text gives 0 rather than null, and non-numeric text throws
				// FormatException.
				m_SequenceNumber = (xmlGetAttribute(node, "SequenceNumber").Length > 0) ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0;
			}
			if(xmlHasAttribute(node, "ResultCode")){
				m_ResultCode = (xmlGetAttribute(node, "ResultCode").Length > 0) ? Convert.ToInt64(xmlGetAttribute(node, "ResultCode")) : 0;
			}
			if(xmlHasAttribute(node, "TimeStamp")){
				m_TimeStamp = GetDTfromString("yyyyMMdd'T'HHmmssZ", xmlGetAttribute(node, "TimeStamp"));
			}

			// When the child is absent the field stays null, so callers must check
			// SignatureInformation before reading from it.
			if(xmlHasChild(node, "galtedex:SignatureInformation")){
				m_SignatureInformation = new SignatureInformation(xmlGetChild(node, "galtedex:SignatureInformation"));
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
		
		public SignatureInformation SignatureInformation
		{
			get { return m_SignatureInformation; }
			set { m_SignatureInformation = value; }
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
		/// Header attributes are written first, and then the single child only when it is set.
		/// </summary>
		public override XmlNode toXmlNode()
		{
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


			if (m_SignatureInformation != null)
			{
				xmlAddChild(xmlNode, "galtedex:SignatureInformation", m_SignatureInformation);
			}

			return xmlNode;
		}
	}
}

/*
 * Models the Admin/CloseReader response, which carries only attributes: function group, function,
 * sequence number, result code and time stamp. It can be created with preset function names,
 * copied, parsed from an XML node or written back to one. Any field left null is omitted from the
 * output.
 */
using System;
using System.Xml;
using SOLVEFEN.TimApi.Protocol.Galtedex;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
	public class Response_CloseReader : Message
	{
		// <Response 
		//           FunctionGroup="Admin" 
		//           Function="CloseReader">
		// </Response>
		
		private string m_FunctionGroup;
		private string m_Function;
		private long? m_SequenceNumber;
		/// <summary>
		/// ResultCode follows the same parsing rule as SequenceNumber: empty text reads as 0, and a
		/// missing attribute stays null.
		/// </summary>
		private long? m_ResultCode;
		private DateTime? m_TimeStamp;

		public Response_CloseReader()
		{
			this.FunctionGroup = "Admin";
			this.Function = "CloseReader";
		}

		/// <summary>
		/// All fields are strings or nullable values, so a field-by-field copy is enough and no
		/// nested objects need duplicating.
		/// </summary>
		public Response_CloseReader(Response_CloseReader value) : base(value)
		{
			this.m_FunctionGroup = value.m_FunctionGroup;
			this.m_Function = value.m_Function;
			this.m_SequenceNumber = value.m_SequenceNumber;
			this.m_ResultCode = value.m_ResultCode;
			this.m_TimeStamp = value.m_TimeStamp;
		}

		/// <summary>
		/// Fields not present as attributes stay null. This includes FunctionGroup and Function,
		/// which only the parameterless constructor presets.
		/// </summary>
		public Response_CloseReader(XmlNode node)
		{
			// Attributes
			if (this.xmlHasAttribute(node, "FunctionGroup"))
			{
				this.m_FunctionGroup = this.xmlGetAttribute(node, "FunctionGroup");
			}
			if (this.xmlHasAttribute(node, "Function"))
			{
				this.m_Function = this.xmlGetAttribute(node, "Function");
			}
			if (this.xmlHasAttribute(node, "SequenceNumber"))
			{
				this.m_SequenceNumber = (this.xmlGetAttribute(node, "SequenceNumber").Length > 0) ? Convert.ToInt64(this.xmlGetAttribute(node, "SequenceNumber")) : default(long);
			}
			if (this.xmlHasAttribute(node, "ResultCode"))
			{
				// An empty ResultCode attribute becomes 0, so "" and "0" read the same; "12" gives
				// 12, and non-numeric text throws.
				this.m_ResultCode = (this.xmlGetAttribute(node, "ResultCode").Length > 0) ? Convert.ToInt64(this.xmlGetAttribute(node, "ResultCode")) : default(long);
			}
			if (this.xmlHasAttribute(node, "TimeStamp"))
			{
				// The attribute text goes unchanged to GetDTfromString, with the same format
				// string that toXmlNode uses when writing.
				this.m_TimeStamp = this.GetDTfromString("yyyyMMdd'T'HHmmssZ", this.xmlGetAttribute(node, "TimeStamp"));
			}
		}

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
		/// Returns the Function Group of this message according to the
		/// galtedex request.
		/// </summary>
		public override string getFunctionGroup()
		{
			return this.m_FunctionGroup;
		}

		/// <summary>
		/// Returns the Function of this message according to the
		/// galtedex request.
		/// </summary>
		public override string getFunction()
		{
			return this.m_Function;
		}

		/// <summary>
		/// Returns the sequence number of this message according to the
		/// galtedex request.
		/// </summary>
		public override long? getSequenceNumber()
		{
			// Of the number fields, only the sequence number has an override here; ResultCode and
			// TimeStamp are reached through their properties.
			return this.m_SequenceNumber;
		}

		/// <summary>
		/// Return XmlNode representation of this object
		/// </summary>
		public override XmlNode toXmlNode()
		{
			// message content wrapper
			XmlNode msgNode = new XmlNode("galtedex:Response");

			// Namespace galtedex
			this.xmlSetAttribute(msgNode, "xmlns:galtedex", "http://www.payment-services.example/");

			// Set Attributes
			if (this.m_FunctionGroup != null)
			{
				this.xmlSetAttribute(msgNode, "FunctionGroup", this.m_FunctionGroup);
			}

			if (this.m_Function != null)
			{
				this.xmlSetAttribute(msgNode, "Function", this.m_Function);
			}

			if (this.m_SequenceNumber != null)
			{
				this.xmlSetAttribute(msgNode, "SequenceNumber", this.m_SequenceNumber.Value.ToString());
			}

			if (this.m_ResultCode != null)
			{
				this.xmlSetAttribute(msgNode, "ResultCode", this.m_ResultCode.Value.ToString());
			}

			if (this.m_TimeStamp != null)
			{
				// Written only when set, using the parsing pattern, so a parsed time stamp is
				// written back in that layout.
				this.xmlSetAttribute(msgNode, "TimeStamp", this.SetStringfromDT("yyyyMMdd'T'HHmmssZ", this.m_TimeStamp.Value));
			}

			return msgNode;
		}
	}
}

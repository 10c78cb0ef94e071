using System;
using System.Xml;
using SOLVEFEN.TimApi.Protocol.Galtedex;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
	/// <summary>
	/// Admin/CloseReader request. The default constructor fills FunctionGroup and Function, while
	/// the XML constructor keeps only what was received.
	/// </summary>
	public class Request_CloseReader : Message
	{
		// <Request 
		//          FunctionGroup="Admin" 
		//          Function="CloseReader">
		// </Request>

		private string m_FunctionGroup;
		private string m_Function;
		private long? m_SequenceNumber;

		/// <summary>
		/// SequenceNumber stays null and is left out of the XML until it is set.
		/// </summary>
		public Request_CloseReader()
		{
			this.FunctionGroup = "Admin";
			this.Function = "CloseReader";
		}

		/// <summary>
		/// Strings and long? cannot be changed through a shared reference, so copying the fields
		/// gives an independent message.
		/// </summary>
		public Request_CloseReader(Request_CloseReader value) : base(value)
		{
			this.m_FunctionGroup = value.m_FunctionGroup;
			this.m_Function = value.m_Function;
			this.m_SequenceNumber = value.m_SequenceNumber;
		}

		/// <summary>
		/// Defaults are not applied here. A missing attribute leaves its field null, so it is also
		/// left out when written back.
		/// </summary>
		public Request_CloseReader(XmlNode node)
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
				// An empty attribute becomes 0, which cannot be told apart from an explicit "0".
				// Non-numeric text throws FormatException and out-of-range text throws
				// OverflowException.
				this.m_SequenceNumber = (this.xmlGetAttribute(node, "SequenceNumber").Length > 0) ? Convert.ToInt64(this.xmlGetAttribute(node, "SequenceNumber")) : default(long);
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
			return this.m_SequenceNumber;
		}

		/// <summary>
		/// Return XmlNode representation of this object
		/// </summary>
		public override XmlNode toXmlNode()
		{
			// message content wrapper
			XmlNode msgNode = new XmlNode("galtedex:Request");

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

			// Null fields are omitted rather than written as empty attributes.
			if (this.m_SequenceNumber != null)
			{
				this.xmlSetAttribute(msgNode, "SequenceNumber", this.m_SequenceNumber.Value.ToString());
			}

			return msgNode;
		}
	}
}

using System;
using System.Xml;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
	/// <summary>
	/// Generated class for Request.EjectCard
	/// </summary>
	public class Request_EjectCard : Message 
	{
		private string m_FunctionGroup;
		private string m_Function;
		private long? m_SequenceNumber = null; 

		/// <summary>
		/// Only this constructor fills in the function group and function. Instances built from XML
		/// keep whatever the node carries.
		/// </summary>
		public Request_EjectCard()
        {
            this.FunctionGroup = "Admin";
            this.Function = "EjectCard";
        }

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="value">instance to copy</param>
		public Request_EjectCard(Request_EjectCard value) : base(value)
		{
			this.m_FunctionGroup = value.m_FunctionGroup;
			this.m_Function = value.m_Function;
			this.m_SequenceNumber = value.m_SequenceNumber;
		}
		
		/// <summary>
		/// create instance from XML node
		/// </summary>
		/// <param name="node">xml node structure</param>
		public Request_EjectCard(XmlNode node)
		{
			// A missing attribute leaves its field null, and toXmlNode then omits it, so parsing
			// and serializing keep the same attribute set.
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
				// A present but empty attribute yields 0, not null, so it is written back as "0".
				// Non-numeric text makes Convert.ToInt64 throw a FormatException, and values
				// beyond the long range throw an OverflowException.
				this.m_SequenceNumber = xmlGetAttribute(node, "SequenceNumber").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0;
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
		/// unique sequence number which identifies a transaction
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
			XmlNode node = new XmlNode("galtedex:Request");
			
			// The namespace is declared on every node because the element name uses the galtedex
			// prefix.
			xmlSetAttribute(node, "xmlns:galtedex", "http://www.solvefen-payment-services.com/");
			
			if(this.m_FunctionGroup != null)
			{
				xmlSetAttribute(node, "FunctionGroup", this.m_FunctionGroup);
			}
			if(this.m_Function != null)
			{
				xmlSetAttribute(node, "Function", this.m_Function);
			}
			// Null fields are skipped rather than written as empty attributes.
			if(this.m_SequenceNumber.HasValue)
			{
				xmlSetAttribute(node, "SequenceNumber", this.m_SequenceNumber.Value.ToString());
			}
		
			return node;
		}
	}
}

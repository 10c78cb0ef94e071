/*
 * Maps a Login request between an object and a galtedex Request element. The parameterless
 * constructor presets the Admin/Login pair. The XML constructor fills only the fields the element
 * carries, and toXmlNode writes back only fields that are not null: FunctionGroup, Function and
 * SequenceNumber as attributes, everything else as child elements. An empty SequenceNumber
 * attribute or ManufacturerFlags element reads back as 0, not null, so empty and missing are not
 * told apart once parsed.
 */
using System;
using System.Xml;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
	/// <summary>
	/// Generated class for Request.Login
	/// </summary>
	public class Request_Login : Message 
	{
		private string m_FunctionGroup;
		private string m_Function;
		/// <summary>
		/// Null means the SequenceNumber attribute is left out of the serialized element, while 0
		/// is a real value and is written as "0".
		/// </summary>
		private long? m_SequenceNumber = null; 
		private string m_PosId;
		private string m_IntegratorId;
		/// <summary>
		/// The nested option lists stay null unless assigned or found in a parsed element, and
		/// toXmlNode skips them while null.
		/// </summary>
		private ProtocolOptionList m_ProtocolOptionList = null;
		private PrintOptionList m_PrintOptionList = null;
		private long? m_ManufacturerFlags = null; 

		public Request_Login()
        {
            // These go through the properties and are the values that identify the message. The
            // XML constructor does not apply them, so a parsed element without these attributes
            // leaves both null.
            this.FunctionGroup = "Admin";
            this.Function = "Login";
        }

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="value">instance to copy</param>
		public Request_Login(Request_Login value) : base(value)
		{
			this.m_FunctionGroup = value.m_FunctionGroup;
			this.m_Function = value.m_Function;
			this.m_SequenceNumber = value.m_SequenceNumber;
			this.m_PosId = value.m_PosId;
			this.m_IntegratorId = value.m_IntegratorId;
			// Each non-null option list is rebuilt through its own constructor, so the copy does
			// not hold the source's reference, and null stays null. Strings and nullable numbers
			// are assigned directly.
			this.m_ProtocolOptionList = value.m_ProtocolOptionList != null ? new ProtocolOptionList(value.m_ProtocolOptionList) : null;
			this.m_PrintOptionList = value.m_PrintOptionList != null ? new PrintOptionList(value.m_PrintOptionList) : null;
			this.m_ManufacturerFlags = value.m_ManufacturerFlags;
		}
		
		/// <summary>
		/// create instance from XML node
		/// </summary>
		/// <param name="node">xml node structure</param>
		public Request_Login(XmlNode node)
		{
			// Every attribute and child is optional here. Any that is missing leaves its field at
			// the initializer, usually null.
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
				// An empty attribute becomes 0 rather than null. Otherwise Convert.ToInt64 parses
				// it, so "42" gives 42, non-numeric text throws FormatException, and text beyond
				// the range of long throws OverflowException.
				this.m_SequenceNumber = xmlGetAttribute(node, "SequenceNumber").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "SequenceNumber")) : 0;
			}
			if(xmlHasChild(node, "galtedex:PosId"))
			{
				this.m_PosId = xmlGetChild(node, "galtedex:PosId").getTextContent();
			};
			
			if(xmlHasChild(node, "galtedex:IntegratorId"))
			{
				this.m_IntegratorId = xmlGetChild(node, "galtedex:IntegratorId").getTextContent();
			};
			
			if(xmlHasChild(node, "galtedex:ProtocolOptionList"))
			{
				this.m_ProtocolOptionList = new ProtocolOptionList(xmlGetChild(node, "galtedex:ProtocolOptionList"));
			};
			
			if(xmlHasChild(node, "galtedex:PrintOptionList"))
			{
				this.m_PrintOptionList = new PrintOptionList(xmlGetChild(node, "galtedex:PrintOptionList"));
			};
			
			if(xmlHasChild(node, "galtedex:ManufacturerFlags"))
			{
				// Follows the same rule as SequenceNumber but reads the child's text: empty text
				// gives 0 and "7" gives 7.
				this.m_ManufacturerFlags =  xmlGetChild(node, "galtedex:ManufacturerFlags").getTextContent().Length > 0 ? Convert.ToInt64(xmlGetChild(node, "galtedex:ManufacturerFlags").getTextContent()) : 0;
			};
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
		/// No validation is done here. A null PosId drops the element on serialization, while an
		/// empty string still produces an empty PosId element because toXmlNode only checks for
		/// null.
		/// </summary>
		public string PosId
		{
			get
			{
				return this.m_PosId;
			}
			set
			{
				this.m_PosId = value;
			}
		}

		public string IntegratorId
		{
			get
			{
				return this.m_IntegratorId;
			}
			set
			{
				this.m_IntegratorId = value;
			}
		}

		public ProtocolOptionList ProtocolOptionList
		{
			get
			{
				return this.m_ProtocolOptionList;
			}
			set
			{
				this.m_ProtocolOptionList = value;
			}
		}

		public PrintOptionList PrintOptionList
		{
			get
			{
				return this.m_PrintOptionList;
			}
			set
			{
				this.m_PrintOptionList = value;
			}
		}

		public long? ManufacturerFlags
		{
			get
			{
				return this.m_ManufacturerFlags;
			}
			set
			{
				this.m_ManufacturerFlags = value;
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
			
			// The namespace declaration is written every time, so the galtedex prefix on this
			// element and its children always has a binding.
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
			
			// Children are appended in this fixed order, whatever order they had in the element
			// the instance was parsed from.
			if(this.m_PosId != null)
			{
				xmlAddChild(node, "galtedex:PosId", this.m_PosId);
			}
		
			if(this.m_IntegratorId != null)
			{
				xmlAddChild(node, "galtedex:IntegratorId", this.m_IntegratorId);
			}
		
			if(this.m_ProtocolOptionList != null)
			{
				// The option list instance itself is handed over, unlike PosId and IntegratorId,
				// which are passed as text.
				xmlAddChild(node, "galtedex:ProtocolOptionList", this.m_ProtocolOptionList);
			}
		
			if(this.m_PrintOptionList != null)
			{
				xmlAddChild(node, "galtedex:PrintOptionList", this.m_PrintOptionList);
			}
		
			if(this.m_ManufacturerFlags.HasValue)
			{
				// The flags are written as the decimal string of the long, which is the form the
				// XML constructor parses back.
				xmlAddChild(node, "galtedex:ManufacturerFlags", this.m_ManufacturerFlags.Value.ToString());
			}
		
			return node;
		}
	}
}

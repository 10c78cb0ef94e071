/*
 * Models a license-changed notification in the Status function group and converts it to and from a
 * galtedex:Notification element. Function group and function travel as attributes, and the license
 * value travels as the text of a galtedex:License child element.
 */
using System;
using System.Xml;
using SOLVEFEN.TimApi.Protocol.Constants;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
	public class Notification_LicenseChanged : Message
	{
		private string m_FunctionGroup;
		private string m_Function;
		private long? m_License = null;

		/// <summary>
		/// Only this constructor fills in the Status/LicenseChanged pair; the XML constructor
		/// leaves them null when the attributes are missing.
		/// </summary>
		public Notification_LicenseChanged()
		{
			FunctionGroup = "Status";
			Function = "LicenseChanged";
		}

		public Notification_LicenseChanged(Notification_LicenseChanged value) : base(value)
		{
			m_FunctionGroup = value.m_FunctionGroup;
			m_Function = value.m_Function;
			m_License = value.m_License;
		}

		public Notification_LicenseChanged(XmlNode node)
		{
			if (xmlHasAttribute(node, "FunctionGroup"))
			{
				m_FunctionGroup = xmlGetAttribute(node, "FunctionGroup");
			}
			if (xmlHasAttribute(node, "Function"))
			{
				m_Function = xmlGetAttribute(node, "Function");
			}
			if (xmlHasChild(node, "galtedex:License"))
			{
				// Empty element text gives 0, not null, and text that is not a whole number makes
				// Convert.ToInt64 throw FormatException.
				m_License = xmlGetChild(node, "galtedex:License").getTextContent().Length > 0 ? Convert.ToInt64(xmlGetChild(node, "galtedex:License").getTextContent()) : 0L;
			}

		}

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
		public long? License
		{
			get
			{
				return m_License;
			}
			set
			{
				m_License = value;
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


		/// <summary>
		/// Sets the namespace declaration first, then writes each non-null field, so a null License
		/// leaves out the child element entirely.
		/// </summary>
		public override XmlNode toXmlNode()
		{
			XmlNode node = new XmlNode("galtedex:Notification");

			xmlSetAttribute(node, "xmlns:galtedex", "http://www.terminal-vendor.example/");
			if (m_FunctionGroup != null)
			{
				xmlSetAttribute(node, "FunctionGroup", m_FunctionGroup);
			}
			if (m_Function != null)
			{
				xmlSetAttribute(node, "Function", m_Function);
			}
			if (m_License != null)
			{
				xmlAddChild(node, "galtedex:License", m_License.ToString());
			}


			return node;
		}

	}

}

/*
 * Carries one setting as element text with an optional SettingType attribute, read from and
 * written to a "galtedex:Setting" element.
 */
namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
	public class Setting : SOLVEFEN.TimApi.Protocol.Container
	{
		public Setting()
		{
		}
		
		public Setting(Setting value) : 
				base(value)
		{
			m_value = value.m_value;
			m_SettingType = value.m_SettingType;
		}
		
		public Setting(XmlNode node)
		{
			// The text is read without any check and replaces the "" default.
			m_value = node.getTextContent();

			if(xmlHasAttribute(node, "SettingType")){
				m_SettingType = xmlGetAttribute(node, "SettingType");
			}
		}
		
		private string m_SettingType;
		public string SettingType
		{
			get { return m_SettingType; }
			set { m_SettingType = value; }
		}
		
		private string m_value = "";
		public string Value
		{
			get { return m_value; }
			set { m_value = value; }
		}

		public override XmlNode toXmlNode()
		{
			XmlNode xmlNode = new XmlNode("galtedex:Setting");
			// The text is always written, even when empty; only SettingType is optional.
			xmlNode.setTextContent(m_value);


			if(m_SettingType != null){
				xmlSetAttribute(xmlNode, "SettingType", m_SettingType);
			}


			return xmlNode;
		}
	}
}

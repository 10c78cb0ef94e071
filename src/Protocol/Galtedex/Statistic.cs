/*
 * Holds one statistic value as a galtedex:Statistic element, whose text content is the value and
 * whose optional StatisticType attribute carries its type. An instance can be built empty, copied
 * or read from XML, and toXmlNode writes it back, adding the attribute only when it is set.
 */
using System;
using System.Xml;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
	public class Statistic : Container
	{
	
		private System.String m_StatisticType;
		private System.String m_value = "";
	
		public Statistic()
		{
		}
	
		public Statistic(Statistic value) : base(value)
		{
			m_value = value.m_value;
			m_StatisticType = value.m_StatisticType;
		}
	
		public Statistic(XmlNode node)
		{
			m_value = node.getTextContent();
			if (xmlHasAttribute(node, "StatisticType"))
			{
				m_StatisticType = xmlGetAttribute(node, "StatisticType");
			}
		}
	
		public System.String Value
		{
			get{return m_value;}
			set{m_value = value;}
		}
	
		public System.String StatisticType
		{
			get{return m_StatisticType;}
			set{m_StatisticType = value;}
		}
	
		public override XmlNode toXmlNode()
		{
			XmlNode node = new XmlNode("galtedex:Statistic");
			node.setTextContent(m_value);
			if (m_StatisticType != null)
			{
				xmlSetAttribute(node, "StatisticType", m_StatisticType);
            }
			return node;
		}
	}
}

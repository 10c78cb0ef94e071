/*
 * Holds a list of AdditionalInfoItem entries that are read from, and written as,
 * galtedex:AdditionalInfoItem children of a galtedex:AdditionalInfoList element. The property
 * hands out the same list that toXmlNode walks, so items added through it are serialised.
 */
using System.Xml;
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
	public class AdditionalInfoList : Container
	{
		private List<AdditionalInfoItem> m_AdditionalInfoItem = new List<AdditionalInfoItem >();

		public AdditionalInfoList()
		{
		}

		public AdditionalInfoList(AdditionalInfoList value) : base(value)
		{
			// Each item is rebuilt through its own copy constructor, so the copy shares no items
			// with the source.
			foreach (AdditionalInfoItem item in value.m_AdditionalInfoItem)
			{
				m_AdditionalInfoItem.Add(new AdditionalInfoItem(item));
			}
		}

		public AdditionalInfoList(XmlNode node)
		{
			foreach (XmlNode child in this.xmlGetChildren(node, "galtedex:AdditionalInfoItem"))
			{
				this.m_AdditionalInfoItem.Add(new AdditionalInfoItem(child));
			}
		}

		public List<AdditionalInfoItem> AdditionalInfoItem
		{
			get
			{
				return this.m_AdditionalInfoItem;
			}
		}

		/// <summary>
		/// Return XmlNode representation of this object
		/// </summary>
		/// <returns></returns>
		public override XmlNode toXmlNode()
		{
			// message content wrapper
			XmlNode msgNode = new XmlNode("galtedex:AdditionalInfoList");

			foreach (AdditionalInfoItem AdditionalInfoItem in this.m_AdditionalInfoItem)
			{
				this.xmlAddChild(msgNode, "galtedex:AdditionalInfoItem", AdditionalInfoItem);
			}

			return msgNode;
		}
	}
}

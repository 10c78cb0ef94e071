/*
 * Keeps an ordered list of Setting objects and maps it to and from a galtedex:SettingsList
 * element, with one galtedex:Setting child per entry. Parsing and writing both follow list order,
 * and an empty list gives an element with no children.
 */
using System.Collections.Generic;
using System.Linq;



namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class SettingsList
        : Container
    {
        //--------------------------------------------------------------------
        //  data members
        //--------------------------------------------------------------------
        private List<Setting> m_Setting = new List<Setting>();

        //--------------------------------------------------------------------
        //  c'tors
        //--------------------------------------------------------------------
        public SettingsList(): base()
        {
        }
        public SettingsList(SettingsList value): base( value )
        {
			// Each Setting is cloned through its copy constructor, so the new list shares no
			// Setting instance with the source.
			m_Setting.AddRange (
				value.m_Setting.Select (set => new Setting(set)));
        }
        public SettingsList(XmlNode node): base()
        {
			m_Setting.AddRange (
				xmlGetChildren(node, "galtedex:Setting")
				.Select (set => new Setting(set)));
        }

        //--------------------------------------------------------------------
        //  data members' properties
        //--------------------------------------------------------------------
        public List<Setting> Setting
        {
            // There is no setter. Callers change the contents through this live list, which
            // toXmlNode reads directly.
            get
            {
				return m_Setting;
            }
        }

        //--------------------------------------------------------------------
        // methods
        //--------------------------------------------------------------------

        public override XmlNode toXmlNode()
        {
            XmlNode node = new XmlNode("galtedex:SettingsList");

			foreach (var set in m_Setting) {
				xmlAddChild (node, "galtedex:Setting", set);
			}

            return node;
        }

    }
}

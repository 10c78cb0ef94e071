/*
 * Holds an ordered list of statistic entries and converts it to and from an XML element with one
 * Statistic child per entry.
 */
using System.Collections.Generic;
using System.Xml;
namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class StatisticsList : Container
    {
        private List<Statistic> m_Statistic = new List<Statistic>();

    public StatisticsList() { }

    public StatisticsList(StatisticsList value)
        :base(value)
    {
        // Entries are cloned one by one, so the copy's list holds its own objects.
        foreach (Statistic item in value.m_Statistic)
        {
            m_Statistic.Add(new Statistic(item));
        }
    }

    public StatisticsList(XmlNode node)
    {
        foreach (XmlNode item in xmlGetChildren(node, "galtedex:Statistic"))
        {
            m_Statistic.Add(new Statistic(item));
        }
    }

    /// <summary>
    /// There is no setter; callers edit the live list returned here, and toXmlNode writes it in
    /// list order.
    /// </summary>
    public List<Statistic> Statistic
    { 
        get
        {
            return m_Statistic;
        }
     }

    public override XmlNode toXmlNode()
    {
        XmlNode ret = new XmlNode("galtedex:StatisticsList");
        foreach (var item in m_Statistic)
        {
            xmlAddChild(ret, "galtedex:Statistic", item);
        }
        return ret;
    }
}
}

/*
 * Holds an ordered list of print option entries and converts it to and from an XML element that
 * has one child per entry, in list order.
 */
using System.Collections.Generic;
using System.Xml;
namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
    public class PrintOptionList : Container
    {
        private List<PrintOptions> m_PrintOptions = new List<PrintOptions>();

    public PrintOptionList() { }

    public PrintOptionList(PrintOptionList value)
        :base(value)
    {
        // Each entry is rebuilt through its copy constructor, so the new list shares no entry
        // objects with the source.
        foreach (PrintOptions item in value.m_PrintOptions)
        {
            m_PrintOptions.Add(new PrintOptions(item));
        }
    }

    public PrintOptionList(XmlNode node)
    {
        foreach (XmlNode item in xmlGetChildren(node, "galtedex:PrintOptions"))
        {
            m_PrintOptions.Add(new PrintOptions(item));
        }
    }

    /// <summary>
    /// Getter only: callers add or remove entries on the returned live list, and toXmlNode
    /// serializes that same list.
    /// </summary>
    public List<PrintOptions> PrintOptions
    { 
        get
        {
            return m_PrintOptions;
        }
     }

    public override XmlNode toXmlNode()
    {
        XmlNode ret = new XmlNode("galtedex:PrintOptionList");
        foreach (var item in m_PrintOptions)
        {
            xmlAddChild(ret, "galtedex:PrintOptions", item);
        }
        return ret;
    }
}
}

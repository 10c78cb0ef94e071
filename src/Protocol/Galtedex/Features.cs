/*
 * Wraps a list of Feature containers and moves it to and from a galtedex:Features element, with
 * one galtedex:Feature child for each list entry, in list order.
 */
using System.Collections.Generic;
using System.Xml;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
   public class Features : Container
   {
    private List<Feature> m_Feature = new List<Feature>();

    public Features()
    {
    }


    /// <summary>
    /// Deep copy: each Feature is rebuilt through its own copy constructor, so editing the copy
    /// leaves the source untouched.
    /// </summary>
    public Features(Features value) : base(value)
    {
    foreach (Feature x in value.m_Feature)
    {
      m_Feature.Add(new Feature(x));

    }
    }


    public Features(XmlNode node)
    {
            // containers
            foreach (XmlNode child in xmlGetChildren(node, "galtedex:Feature"))
            {
              m_Feature.Add(new Feature(child));
            }
    }

    /// <summary>
    /// Returns the live list and has no setter, so callers add or remove items on it directly.
    /// </summary>
    public List<Feature> Feature
    {
      get
      {
        return m_Feature;
      }
    }


    public override XmlNode toXmlNode()
    {
      XmlNode node = new SOLVEFEN.TimApi.Protocol.XmlNode("galtedex:Features");

      foreach(Feature item in m_Feature)
      {
        xmlAddChild(node, "galtedex:Feature", item);
      }

      return node;
    }

   }
}

/*
 * Models one galtedex:Counter element: a brand name, an acquirer id, three counts and a list of
 * Total children. The XML constructor, the copy constructor and toXmlNode each handle the same
 * fields. Numeric attributes are nullable so that an absent attribute stays absent on output. Each
 * Total parses, copies and serializes itself.
 */
using System;
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
  public class Counter : Container
  {
    private String m_BrandName;
    private Int64? m_AcqId;
    private Int64? m_Count;
    private Int64? m_CountDcc;
    private Int64? m_CountForeign;
    /// <summary>
    /// Never null: it starts empty, is filled only by the constructors and is exposed without a
    /// setter.
    /// </summary>
    private List<Total> m_Total = new List<Total>();

    public Counter()
    {
    }
    /// <summary>
    /// Copies the scalar fields and deep-copies each Total through its copy constructor.
    /// </summary>
    public Counter(Counter value) : base(value)
    {
      this.m_BrandName = value.m_BrandName;
      this.m_AcqId = value.m_AcqId;
      this.m_Count = value.m_Count;
      this.m_CountDcc = value.m_CountDcc;
      this.m_CountForeign = value.m_CountForeign;
      foreach(Total item in value.m_Total)
      {
        this.m_Total.Add(new Total(item));
      }
    }

    public Counter(XmlNode node)
    {
      if (xmlHasAttribute(node, "BrandName"))
      {
        this.m_BrandName = xmlGetAttribute(node, "BrandName");
      }
      if (xmlHasAttribute(node, "AcqId"))
      {
        // For AcqId and each count attribute below, an empty value gives 0 and an absent one
        // leaves null; for example, Count="" yields 0 but no Count attribute yields null.
        this.m_AcqId = xmlGetAttribute(node, "AcqId").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "AcqId")) : 0;
      }
      if (xmlHasAttribute(node, "Count"))
      {
        this.m_Count = xmlGetAttribute(node, "Count").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "Count")) : 0;
      }
      if (xmlHasAttribute(node, "CountDcc"))
      {
        this.m_CountDcc = xmlGetAttribute(node, "CountDcc").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "CountDcc")) : 0;
      }
      if (xmlHasAttribute(node, "CountForeign"))
      {
        this.m_CountForeign = xmlGetAttribute(node, "CountForeign").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "CountForeign")) : 0;
      }

      // Every galtedex:Total child becomes one Total, kept in document order.
      foreach (XmlNode child in xmlGetChildren(node, "galtedex:Total"))
      {
        m_Total.Add(new Total(child));
      }
    }

    public String BrandName
    {
      get
      {
        return m_BrandName;
      }
      set
      {
        this.m_BrandName = value;
      }
    }

    public Int64? AcqId
    {
      get
      {
        return m_AcqId;
      }
      set
      {
        this.m_AcqId = value;
      }
    }

    public Int64? Count
    {
      get
      {
        return m_Count;
      }
      set
      {
        this.m_Count = value;
      }
    }

    public Int64? CountDcc
    {
      get
      {
        return m_CountDcc;
      }
      set
      {
        this.m_CountDcc = value;
      }
    }

    public Int64? CountForeign
    {
      get
      {
        return m_CountForeign;
      }
      set
      {
        this.m_CountForeign = value;
      }
    }

    public List<Total> Total
    {
      get
      {
        return m_Total;
      }
    }

    public override XmlNode toXmlNode()
    {
      XmlNode node = new XmlNode("galtedex:Counter");

      if (m_BrandName != null)
      {
        xmlSetAttribute(node, "BrandName", m_BrandName);
      }

      if (m_AcqId != null)
      {
        // The null check guards the cast, so only values that are present get written, as decimal
        // digits.
        xmlSetAttribute(node, "AcqId", ((Int64)m_AcqId).ToString());
      }

      if (m_Count != null)
      {
        xmlSetAttribute(node, "Count", ((Int64)m_Count).ToString());
      }

      if (m_CountDcc != null)
      {
        xmlSetAttribute(node, "CountDcc", ((Int64)m_CountDcc).ToString());
      }

      if (m_CountForeign != null)
      {
        xmlSetAttribute(node, "CountForeign", ((Int64)m_CountForeign).ToString());
      }

      // Totals are appended after all the attributes, in list order.
      foreach (Total total in m_Total)
      {
        xmlAddChild(node, "galtedex:Total", total);
      }

      return node;
    }
  }
}

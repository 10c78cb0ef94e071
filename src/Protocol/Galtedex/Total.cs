/*
 * Models one totals entry with currency, exponent, count and amount-sum attributes plus any number
 * of TrxDetail children, and converts it to and from XmlNode. The XML constructor and toXmlNode
 * mirror each other. Each attribute is read only when present and written only when not null. The
 * TrxDetail list keeps document order in both directions.
 */
using System;
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Galtedex
{
  public class Total : Container
  {
    private String m_Currency;
    private Int64? m_Exponent;
    private Int64? m_Count;
    private Int64? m_AmountSum;
    /// <summary>
    /// Initialised here and exposed without a setter, so it is never null; callers add or remove
    /// entries through the TrxDetail property.
    /// </summary>
    private List<TrxDetail> m_TrxDetail = new List<TrxDetail>();

    public Total()
    {
    }
    public Total(Total value) : base(value)
    {
      this.m_Currency = value.m_Currency;
      this.m_Exponent = value.m_Exponent;
      this.m_Count = value.m_Count;
      this.m_AmountSum = value.m_AmountSum;
      // Each detail is cloned through its copy constructor, giving the copy its own list and its
      // own items.
      foreach(TrxDetail item in value.m_TrxDetail)
      {
        this.m_TrxDetail.Add(new TrxDetail(item));
      }
    }

    public Total(XmlNode node)
    {
      if (xmlHasAttribute(node, "Currency"))
      {
        this.m_Currency = xmlGetAttribute(node, "Currency");
      }
      if (xmlHasAttribute(node, "Exponent"))
      {
        // Empty text yields 0; non-numeric or out-of-range text makes Convert.ToInt64 throw out of
        // the constructor.
        this.m_Exponent = xmlGetAttribute(node, "Exponent").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "Exponent")) : 0;
      }
      if (xmlHasAttribute(node, "Count"))
      {
        this.m_Count = xmlGetAttribute(node, "Count").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "Count")) : 0;
      }
      if (xmlHasAttribute(node, "AmountSum"))
      {
        this.m_AmountSum = xmlGetAttribute(node, "AmountSum").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "AmountSum")) : 0;
      }

      // Every child named galtedex:TrxDetail is added in the order returned; a Total without
      // details ends with an empty list.
      foreach (XmlNode child in xmlGetChildren(node, "galtedex:TrxDetail"))
      {
        m_TrxDetail.Add(new TrxDetail(child));
      }
    }

    public String Currency
    {
      get
      {
        return m_Currency;
      }
      set
      {
        this.m_Currency = value;
      }
    }

    public Int64? Exponent
    {
      get
      {
        return m_Exponent;
      }
      set
      {
        this.m_Exponent = value;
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

    public Int64? AmountSum
    {
      get
      {
        return m_AmountSum;
      }
      set
      {
        this.m_AmountSum = value;
      }
    }

    public List<TrxDetail> TrxDetail
    {
      get
      {
        return m_TrxDetail;
      }
    }

    public override XmlNode toXmlNode()
    {
      XmlNode node = new XmlNode("galtedex:Total");

      if (m_Currency != null)
      {
        xmlSetAttribute(node, "Currency", m_Currency);
      }

      if (m_Exponent != null)
      {
        // The cast unwraps the nullable that was checked just above.
        xmlSetAttribute(node, "Exponent", ((Int64)m_Exponent).ToString());
      }

      if (m_Count != null)
      {
        xmlSetAttribute(node, "Count", ((Int64)m_Count).ToString());
      }

      if (m_AmountSum != null)
      {
        xmlSetAttribute(node, "AmountSum", ((Int64)m_AmountSum).ToString());
      }

      // Children are emitted in list order; an empty list writes no TrxDetail elements.
      foreach (TrxDetail trxDetail in m_TrxDetail)
      {
        xmlAddChild(node, "galtedex:TrxDetail", trxDetail);
      }

      return node;
    }
  }
}

/*
 * A minimal in-memory XML element: a required name, optional text, a child list and an attribute
 * map, which XmlReader fills directly through the Children and Attributes collections.
 */
using System;
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol
{
  public class XmlNode
  {
    private String m_name;
    private String m_textContent = null;
    private List<XmlNode> m_children = new List<XmlNode>();
    private Dictionary<String, String> m_attributes = new Dictionary<String, String>();

    public XmlNode(String name)
    {
      this.Name = name;
    }

    public String Name
    {
      get
      {
        return m_name;
      }
      // Rejects null with ArgumentException; the constructor goes through this setter, so no node
      // ever has a null name, though an empty name is accepted.
      set
      {
        if (value == null)
        {
          throw new ArgumentException("name is null");
        }
        m_name = value;
      }
    }

    public String TextContent
    {
      get
      {
        return m_textContent;
      }
      set
      {
        m_textContent = value;
      }
    }

    /// <summary>
    /// Reads and writes the same field as TextContent.
    /// </summary>
    public String getTextContent()
    {
      return m_textContent;
    }

    public void setTextContent(String textContent)
    {
      this.m_textContent = textContent;
    }

    public List<XmlNode> Children
    {
      get
      {
        return m_children;
      }
    }

    public Dictionary<String, String> Attributes
    {
      get
      {
        return m_attributes;
      }
    }
  }
}

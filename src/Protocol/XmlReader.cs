/*
 * Turns an XML document from a stream or a string into a tree of XmlNode objects by walking a
 * System.Xml.XmlReader one node at a time. Both readXml overloads set up the per-call state (the
 * open-element stack and the root), run parse, then hand back the root and clear the state. A
 * non-null stack marks a read in progress, so an instance refuses to start a second read until the
 * first has returned or thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SOLVEFEN.TimApi.Protocol
{
  public class XmlReader
  {
    private XmlNode m_rootNode;
    private Stack<XmlNode> m_nodeStack;

    System.Xml.XmlReader reader;

    public XmlReader()
    {
    }

    /**
     * Einlesen des XML aus einem Stream.
     * 
     * @param is InputStream mir XML-Daten
     * @return Knoten auf oberster Ebene.
     */
    public XmlNode readXml(Stream stream)
    {
      if (m_nodeStack != null)
      {
        throw new InvalidOperationException("Reading is in progress");
      }

      m_nodeStack = new Stack<XmlNode>();
      m_rootNode = null;

      try
      {
        reader = System.Xml.XmlReader.Create(stream);

        parse();
      }
      catch
      {
        // Clearing both fields before rethrowing lets the same instance read again after a parse
        // error.
        m_rootNode = null;
        m_nodeStack = null;
        throw;
      }

      if (m_rootNode == null)
      {
        throw new InvalidOperationException("Reading failed");
      }
      XmlNode rootNode = m_rootNode;
      m_rootNode = null;
      m_nodeStack = null;

      return rootNode;
    }

    /**
     * Einlesen des XML aus einem String.
     * 
     * @param s String mi XML-Daten
     * @return Knoten auf oberster Ebene.
     */
    public XmlNode readXml(String s)
    {
      if (m_nodeStack != null)
      {
        throw new InvalidOperationException("Reading is in progress");
      }
      // The string is encoded as UTF-8 bytes and then read along the same path as the stream
      // overload.
      Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(s));

      m_nodeStack = new Stack<XmlNode>();
      m_rootNode = null;

      try
      {
        reader = System.Xml.XmlReader.Create(stream);

        parse();
      }
      catch
      {
        m_rootNode = null;
        m_nodeStack = null;
        throw;
      }

      if (m_rootNode == null)
      {
        throw new InvalidOperationException("Reading failed");
      }
      XmlNode rootNode = m_rootNode;
      m_rootNode = null;
      m_nodeStack = null;

      return rootNode;
    }

    private void parse()
    {
      while (reader.Read())
      {
        switch (reader.NodeType)
        {
          case System.Xml.XmlNodeType.Element: // The node is an element
            {
              // reader.Name is the qualified name, so prefixed elements keep names such as
              // galtedex:Response, matching what the message classes write.
              XmlNode newNode = new XmlNode(reader.Name);
              if (reader.HasAttributes)
              {
                // Namespace declarations such as xmlns:galtedex are attributes to the reader as
                // well, so they land in the Attributes map; MoveToElement returns to the element
                // so that IsEmptyElement below refers to it.
                while (reader.MoveToNextAttribute())
                {
                  newNode.Attributes.Add(reader.Name, reader.Value);
                }
                reader.MoveToElement();
              }
              if (m_rootNode == null)
              {
                m_rootNode = newNode;
              }
              // Adding a child discards any text already stored on the parent, so mixed content
              // keeps only the child elements.
              if (m_nodeStack.Count > 0)
              {
                XmlNode parentNode = m_nodeStack.Peek();
                parentNode.Children.Add(newNode);
                parentNode.TextContent = null;
              }
              // Self-closing elements produce no EndElement, so pushing them would leave the stack
              // unbalanced; only elements with content are pushed.
              if (!reader.IsEmptyElement)
              {
                m_nodeStack.Push(newNode);
              }
              break;
            }
          case System.Xml.XmlNodeType.Text:
            {
              XmlNode currentNode = m_nodeStack.Peek();
              // Text after a child element is ignored, and a later text node replaces an earlier
              // one: <a>x<!--c-->y</a> keeps only "y". Whitespace-only runs arrive as a different
              // node type and fall to the default case.
              if (currentNode.Children.Count <= 0)
              {
                currentNode.TextContent = reader.Value;
              }
              break;
            }
          case System.Xml.XmlNodeType.EntityReference: // An Entity Reference 
            Console.Write(reader.Name);
            break;
          case System.Xml.XmlNodeType.EndElement:
            if (m_nodeStack.Count > 0)
            {
              m_nodeStack.Pop();
            }
            break;
          case System.Xml.XmlNodeType.EndEntity: // End of Entity 
            break;
          case System.Xml.XmlNodeType.XmlDeclaration: // An XML Declaration
            break;
          default:
            // ignore all other types...
            break;
        }
      }
    }
  }
}

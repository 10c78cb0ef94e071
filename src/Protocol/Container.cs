/*
 * Base for protocol objects that convert to and from an XmlNode tree. Subclasses read their fields
 * in a constructor that takes an XmlNode, using the has/get helpers, and write them back in
 * toXmlNode through the set/add helpers. The date helpers turn compact digit strings into DateTime
 * values and back. When a conversion fails they return DateTime.MinValue or an empty string
 * instead of throwing.
 */
using System;
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol {

  public abstract class Container {

    // -------------------------------------------------------------------------

    public abstract XmlNode toXmlNode();

    // -------------------------------------------------------------------------

    public Container() {}

    /// <summary>
    /// Copy constructor that subclass copy constructors chain to; the base holds no state, so
    /// nothing is copied here.
    /// </summary>
    public Container(Container container) {}

    // -------------------------------------------------------------------------

    protected bool xmlHasAttribute(XmlNode node, string name) {
      return node.Attributes.ContainsKey(name);
    }

    protected bool xmlHasChild(XmlNode node, string name) {
      foreach (XmlNode child in node.Children) {
        if (child.Name == name) {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// If the attribute lookup throws, the exception is swallowed and null is returned.
    /// </summary>
    protected string xmlGetAttribute(XmlNode node, string name) {
      try {
        return node.Attributes[name];
      } catch {
        // silent
      }
      return null;
    }

    /// <summary>
    /// Returns the first direct child with the name and throws InvalidOperationException when there
    /// is none, so callers check xmlHasChild first.
    /// </summary>
    protected XmlNode xmlGetChild(XmlNode node, string name) {
      foreach (XmlNode child in node.Children) {
        if (child.Name == name) {
          return child;
        }
      }
      throw new InvalidOperationException();
    }

    /// <summary>
    /// Collects every matching direct child in its existing order; an empty list means no match.
    /// </summary>
    protected List<XmlNode> xmlGetChildren(XmlNode node, string name) {
      List<XmlNode> children = new List<XmlNode>();
      foreach (XmlNode child in node.Children) {
        if (child.Name == name) {
          children.Add(child);
        }
      }
      return children;
    }

    protected void xmlSetAttribute(XmlNode node, string name, string value) {
      node.Attributes[name] = value;
    }

    protected void xmlAddChild(XmlNode node, string name, string value) {
      XmlNode child = new XmlNode(name);
      child.TextContent = value;
      node.Children.Add(child);
    }

    /// <summary>
    /// The appended element is whatever the container's toXmlNode builds, so its element name comes
    /// from that method.
    /// </summary>
    protected void xmlAddChild(XmlNode node, string name, Container container) {
      node.Children.Add(container.toXmlNode());
    }
    
    /// <summary>
    /// Parses by fixed character positions; for example, "0725" with "MMyy" gives 1 July 2025. Any
    /// format other than "MMyy" or "yyyyMMdd" picks a layout from the string itself.
    /// </summary>
    protected DateTime GetDTfromString(string format, string sdt){
      try {
        DateTime dt;
        if(format == "MMyy"){
          dt = new DateTime(int.Parse(sdt.Substring(2,2))+2000, int.Parse(sdt.Substring(0,2)), 1);
        }else if(format == "yyyyMMdd"){
          dt = new DateTime(int.Parse(sdt.Substring(0,4)), int.Parse(sdt.Substring(4,2)), int.Parse(sdt.Substring(6,2)));
        }else{
          // A string longer than eight characters has a time part; a 'T' at index 8 moves every
          // time field one position to the right.
          if(sdt.Length > 8){
            if(sdt[8]=='T'){
              dt = new DateTime(int.Parse(sdt.Substring(0,4)), int.Parse(sdt.Substring(4,2)), int.Parse(sdt.Substring(6,2)),
                                int.Parse(sdt.Substring(9,2)), int.Parse(sdt.Substring(11,2)), int.Parse(sdt.Substring(13,2)));
              // Example: "20240315T143005+0130" reads 14:30:05, then adds "+01" hours and "30"
              // minutes, giving 16:00:05.
              if(sdt.Length>18){
                TimeSpan ts = new TimeSpan(int.Parse(sdt.Substring(15,3)), int.Parse(sdt.Substring(18,2)), 0);
                dt = dt.Add(ts);
              }
            }else{
              dt = new DateTime(int.Parse(sdt.Substring(0,4)), int.Parse(sdt.Substring(4,2)), int.Parse(sdt.Substring(6,2)),
                                int.Parse(sdt.Substring(8,2)), int.Parse(sdt.Substring(10,2)), int.Parse(sdt.Substring(12,2)));
              if(sdt.Length>17){
                TimeSpan ts2 = new TimeSpan(int.Parse(sdt.Substring(14,3)), int.Parse(sdt.Substring(17,2)), 0);
                dt = dt.Add(ts2);
              }
            }
          }else{
            // Eight or fewer characters are read as yyyyMMdd only.
            dt = new DateTime(int.Parse(sdt.Substring(0,4)), int.Parse(sdt.Substring(4,2)), int.Parse(sdt.Substring(6,2)));
          }
        }
        return dt;
      }catch (Exception){
        // silent
      }
      // Reached when a substring is out of range, a number does not parse, or the parts do not
      // form a valid date.
      return DateTime.MinValue;
    }
    
    /// <summary>
    /// Any format other than "MMyy" or "yyyyMMdd" yields yyyyMMddTHHmmss with no offset; 5 March
    /// 2025 with "MMyy" gives "0325".
    /// </summary>
    protected string SetStringfromDT(string format, DateTime d){
      try {
        if(format == "MMyy"){
          return d.Month.ToString("D2") + (d.Year-2000).ToString("D2");
        }else if(format == "yyyyMMdd"){
          return d.Year.ToString("D4") + d.Month.ToString("D2") + d.Day.ToString("D2");
        }else{
          return d.Year.ToString("D4")+d.Month.ToString("D2")+d.Day.ToString("D2")+"T"+d.Hour.ToString("D2")+d.Minute.ToString("D2")+d.Second.ToString("D2");
        }
      }catch (Exception){
        // silent
      }
      return "";
    }
    
    /// <summary>
    /// Only the first eight characters are read as yyyyMMdd; any further characters are ignored.
    /// </summary>
    protected DateTime GetDfromString(string sdt){
      try {
        DateTime d = new DateTime(int.Parse(sdt.Substring(0,4)), int.Parse(sdt.Substring(4,2)), int.Parse(sdt.Substring(6,2)));
        return d;
      }catch (Exception){
        // silent
      }
      return DateTime.MinValue;
    }
    
    protected string SetStringfromD(DateTime d){
      try {
        return d.Year.ToString("D4") + d.Month.ToString("D2") + d.Day.ToString("D2");
      }catch (Exception){
        // silent
      }
      return "";
    }

  } // class Container

} // namespace SOLVEFEN.TimApi.Protocol

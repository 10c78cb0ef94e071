/*
 * Turns an XmlNode tree into XML text with a leading declaration, recursing through children and
 * escaping attribute values and text. The quote character and the declared encoding name are fixed
 * per instance by the constructors. Every character above '~' is written as a numeric reference,
 * so the markup itself stays within ASCII whichever encoding is declared.
 */
using System.Collections.Generic;
using System.Text;

namespace SOLVEFEN.TimApi.Protocol {
	/// <summary>
	/// Helps in creating the xml string for a TIM message. Writes xml to string.
	/// </summary>
	public class XmlWriter {

		#region Private Members

		private char stringDelimiter;
		private string encoding;

		#endregion Private Members

		#region Constructors

		/// <summary>
		/// Default constructor to instantiate the XmlWriter.
		/// Creates writer which outputs double quotes and UTF-8 (=Unicode) encoding.
		/// </summary>
		public XmlWriter() {
			stringDelimiter = '\"';
			encoding = "UTF-8";
		}

		/// <summary>
		/// Chooses the quote used around attribute values and in the declaration, and the encoding
		/// name the declaration states; it doesn't change how characters are escaped.
		/// </summary>
		public XmlWriter( bool useDoubleQuotes, bool useAsciiEncoding ) {
			if( useDoubleQuotes ) {
				stringDelimiter = '\"';
			} else {
				stringDelimiter = '\'';
			}

			if( useAsciiEncoding ) {
				encoding = "US-ASCII";
			} else {
				encoding = "UTF-8";
			}
		}

		#endregion Constructors

		#region Methods

		public string writeXml( XmlNode node ) {
			StringBuilder sb = new StringBuilder();
			writeXml( node, sb );
			return sb.ToString();
		}

		/// <summary>
		/// Each call appends its own declaration, so writing two nodes into one builder gives two
		/// declarations.
		/// </summary>
		public void writeXml( XmlNode node, StringBuilder builder ) {
			builder.Append( "<?xml version=" );
			builder.Append( stringDelimiter );
			builder.Append( "1.0" );
			builder.Append( stringDelimiter );
			builder.Append( " encoding=" );
			builder.Append( stringDelimiter );
			builder.Append( encoding );
			builder.Append( stringDelimiter );
			builder.Append( "?>" );

			writeXmlNode( node, builder );
		}

		private void writeXmlNode( XmlNode node, StringBuilder builder ) {
			builder.Append( "<" );
			builder.Append( node.Name );
			foreach (KeyValuePair<string, string> attribute in node.Attributes) {
				builder.Append( " " );
				builder.Append( attribute.Key );
				builder.Append( "=" );
				builder.Append( stringDelimiter );
				escapeXmlString( builder, attribute.Value );
				builder.Append( stringDelimiter );
			}

			// Text content wins over children: a node with non-null text is written as text and
			// its children are skipped. An empty string still gives an open and close tag, e.g.
			// <a></a>, while null text with no children gives <a/>.
			if( node.TextContent != null ) {
				builder.Append( ">" );
				escapeXmlString( builder, node.TextContent );
				builder.Append( "</" );
				builder.Append( node.Name );
				builder.Append( ">" );
			} else if( node.Children.Count == 0 ) {
				builder.Append( "/>" );
			} else {
				builder.Append( ">" );
				foreach (XmlNode curNode in node.Children) {
					writeXmlNode( curNode, builder );
				}
				builder.Append( "</" );
				builder.Append( node.Name );
				builder.Append( ">" );
			}
		}

		protected void escapeXmlString( StringBuilder builder, string s ) {
			int len = s.Length;
			for( int i = 0; i < len; i++ ) {
				char c = s[i];
				switch( c ) {
					case '<':
						builder.Append( "&lt;" );
						break;
					case '>':
						builder.Append( "&gt;" );
						break;
					// Both quote characters are escaped, so an attribute value can't end early
					// whichever delimiter was chosen.
					case '"':
						builder.Append( "&quot;" );
						break;
					case '&':
						builder.Append( "&amp;" );
						break;
					case '\'':
						builder.Append( "&apos;" );
						break;
					default:
						// escape everything outside the ASCII char table
						if( c > '~' ) {
							// Example: 'é' (code 233) becomes &#233;.
							builder.Append( "&#" );
							builder.Append( (int) c );
							builder.Append( ";" );
						} else {
							builder.Append( c );
						}
						break;
				}
			}
		}
		#endregion Methods
	}
}

/*
 * Holds the optional settings for a signature capture request and converts them to and from the
 * protocol's XML node form. Every field starts as null and stays null unless it is set through a
 * property, copied, or found in the parsed node. toXmlNode writes only non-null fields, so an
 * unset value never appears in the output. Numbers, the theme, format and colours travel as
 * attributes of galtedex:SignatureData, while the language and watermark list travel as child
 * elements. The copy constructor builds a new watermark list, so the copy and its source never
 * hold the same list object.
 */
using System;

namespace SOLVEFEN.TimApi.Protocol.Galtedex {

	/// <summary>The container for signature data</summary>
	public class SignatureData : Container
	{
		/// <summary>
		/// Null means absent: toXmlNode skips null fields, and the XML constructor leaves a field
		/// null when its attribute or child is missing.
		/// </summary>
		private int? m_ResourceId;

		private long? m_Timeout;

		private string m_Theme;
		private string m_ImageFileFormat;
		private long? m_ImageHeight;
		private long? m_ImageWidth;
		private string m_BackgroundColor;
		private string m_WatermarkColor;
		private string m_SignatureColor;
		private string m_Language;
		private WatermarkItemList m_WatermarkItemList;

		/// <summary>Default Constructor</summary>
		public SignatureData()
			: base()
		{ }

		/// <summary>Copy Constructor</summary>
		/// <param name="value">Valued container to copy from</param>
		public SignatureData(SignatureData value)
			: base(value)
		{
			// Nullable numbers are value types and strings are immutable, so plain assignment is
			// enough here; only the watermark list needs its own copy.
			m_ResourceId = value.m_ResourceId;
			m_Timeout = value.m_Timeout;

			m_Theme = value.m_Theme;
			m_ImageFileFormat = value.m_ImageFileFormat;
			m_ImageHeight = value.m_ImageHeight;
			m_ImageWidth = value.m_ImageWidth;
			m_BackgroundColor = value.m_BackgroundColor;
			m_WatermarkColor = value.m_WatermarkColor;
			m_SignatureColor = value.m_SignatureColor;
			m_Language = value.m_Language;
			// A null list on the source stays null instead of being passed to the
			// WatermarkItemList copy constructor.
			m_WatermarkItemList = value.m_WatermarkItemList != null ? new WatermarkItemList(value.m_WatermarkItemList) : null;
		}

		/// <summary>
		/// XMLNode Container Constructor
		/// </summary>
		/// <param name="node">XMLNode in networking format from SOLVEFEN.TimApi.Protocol.XmlReader</param>
		public SignatureData(XmlNode node)
			: base()
		{
			if (this.xmlHasAttribute(node, "ResourceId"))
			{
				// An attribute that is present but empty becomes 0 rather than null, so
				// ResourceId="" reads as 0 and is written back as "0". Non-numeric text makes
				// Convert.ToInt32 throw FormatException, and a number outside the int range throws
				// OverflowException.
				this.m_ResourceId = this.xmlGetAttribute(node, "ResourceId").Length > 0 ? Convert.ToInt32(xmlGetAttribute(node, "ResourceId")) : 0;
			}

			if (this.xmlHasAttribute(node, "Timeout"))
			{
				// Same rule with a 64-bit parse: Timeout="" gives 0 and Timeout="30000" gives
				// 30000.
				this.m_Timeout = this.xmlGetAttribute(node, "Timeout").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "Timeout")) : 0;
			}

			if (this.xmlHasAttribute(node, "Theme"))
			{
				this.m_Theme = this.xmlGetAttribute(node, "Theme");
			}

			if (this.xmlHasAttribute(node, "ImageFileFormat"))
			{
				this.m_ImageFileFormat = this.xmlGetAttribute(node, "ImageFileFormat");
			}

			if (this.xmlHasAttribute(node, "ImageHeight"))
			{
				this.m_ImageHeight = this.xmlGetAttribute(node, "ImageHeight").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "ImageHeight")) : 0;
			}

			if (this.xmlHasAttribute(node, "ImageWidth"))
			{
				this.m_ImageWidth = this.xmlGetAttribute(node, "ImageWidth").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "ImageWidth")) : 0;
			}

			if (this.xmlHasAttribute(node, "BackgroundColor"))
			{
				this.m_BackgroundColor = this.xmlGetAttribute(node, "BackgroundColor");
			}

			if (this.xmlHasAttribute(node, "WatermarkColor"))
			{
				this.m_WatermarkColor = this.xmlGetAttribute(node, "WatermarkColor");
			}

			if (this.xmlHasAttribute(node, "SignatureColor"))
			{
				this.m_SignatureColor = this.xmlGetAttribute(node, "SignatureColor");
			}

			// Language comes from a child element's text, not an attribute, which matches the
			// child that toXmlNode writes.
			if (xmlHasChild(node, "galtedex:Language"))
			{
				this.m_Language = xmlGetChild(node, "galtedex:Language").getTextContent();
			}

			if (xmlHasChild(node, "galtedex:WatermarkItemList"))
			{
				// The whole child node is handed to the WatermarkItemList XML constructor.
				this.m_WatermarkItemList = new WatermarkItemList(xmlGetChild(node, "galtedex:WatermarkItemList"));
			}
		}

		/// <summary>
		/// Application defined resource id. This field is used by the application to check for integrity of the received attachment.
		/// </summary>
		public int? ResourceId
		{
			get { return m_ResourceId; }
			set { m_ResourceId = value; }
		}

		/// <summary>
		/// Timeout.
		/// </summary>
		public long? Timeout
		{
			get { return m_Timeout; }
			set { m_Timeout = value; }
		}

		/// <summary>
		/// Theme.
		/// </summary>
		public string Theme
		{
			get { return m_Theme; }
			set { m_Theme = value; }
		}

		/// <summary>
		/// Signature image format.
		/// </summary>
		public string ImageFileFormat
		{
			get { return m_ImageFileFormat; }
			set { m_ImageFileFormat = value; }
		}

		/// <summary>
		/// Signature image height.
		/// </summary>
		public long? ImageHeight
		{
			get { return m_ImageHeight; }
			set { m_ImageHeight = value; }
		}

		/// <summary>
		/// Signature image width.
		/// </summary>
		public long? ImageWidth
		{
			get { return m_ImageWidth; }
			set { m_ImageWidth = value; }
		}

		/// <summary>
		/// Signature background image color (hexadecimal).
		/// </summary>
		public string BackgroundColor
		{
			get { return m_BackgroundColor; }
			set { m_BackgroundColor = value; }
		}

		/// <summary>
		/// Signature watermark image color (hexadecimal).
		/// </summary>
		public string WatermarkColor
		{
			get { return m_WatermarkColor; }
			set { m_WatermarkColor = value; }
		}

		/// <summary>
		/// Signature color (hexadecimal).
		/// </summary>
		public string SignatureColor
		{
			get { return m_SignatureColor; }
			set { m_SignatureColor = value; }
		}

		/// <summary>
		/// Signature language.
		/// </summary>
		public string Language
		{
			get { return m_Language; }
			set { m_Language = value; }
		}

		/// <summary>
		/// Signature Watermark list
		/// </summary>
		public WatermarkItemList WatermarkItemList
		{
			get { return m_WatermarkItemList; }
			set { m_WatermarkItemList = value; }
		}

		/// <summary>
		/// toXmlNode Method that creates the network node containing this container.
		/// </summary>
		/// <returns>XML construction</returns>
		public override XmlNode toXmlNode()
		{
			// The element, attribute and child names written here must match those the XML
			// constructor looks for, or a written node will not read back into the same values.
			XmlNode node = new XmlNode("galtedex:SignatureData");

			if (m_ResourceId != null)
			{
				// Only the Value of the nullable is written, and the null check above guarantees
				// that one exists.
				xmlSetAttribute(node, "ResourceId", this.m_ResourceId.Value.ToString());
			}
			if (m_Timeout != null)
			{
				xmlSetAttribute(node, "Timeout", this.m_Timeout.Value.ToString());
			}
			if (m_Theme != null)
			{
				xmlSetAttribute(node, "Theme", this.m_Theme);
			}
			if (m_ImageFileFormat != null)
			{
				xmlSetAttribute(node, "ImageFileFormat", this.m_ImageFileFormat);
			}
			if (m_ImageHeight != null)
			{
				xmlSetAttribute(node, "ImageHeight", this.m_ImageHeight.Value.ToString());
			}
			if (m_ImageWidth != null)
			{
				xmlSetAttribute(node, "ImageWidth", this.m_ImageWidth.Value.ToString());
			}
			if (m_BackgroundColor != null)
			{
				xmlSetAttribute(node, "BackgroundColor", this.m_BackgroundColor);
			}
			if (m_WatermarkColor != null)
			{
				xmlSetAttribute(node, "WatermarkColor", this.m_WatermarkColor);
			}
			if (m_SignatureColor != null)
			{
				xmlSetAttribute(node, "SignatureColor", this.m_SignatureColor);
			}
			if (this.m_Language != null)
			{
				// The order of the xmlAddChild calls sets the child order, so Language, when
				// present, comes before WatermarkItemList.
				xmlAddChild(node, "galtedex:Language", this.m_Language);
			}
			if (this.m_WatermarkItemList != null)
			{
				xmlAddChild(node, "galtedex:WatermarkItemList", this.m_WatermarkItemList);
			}

			return node;
		}
	}
}

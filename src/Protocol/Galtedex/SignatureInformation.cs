using System;

namespace SOLVEFEN.TimApi.Protocol.Galtedex {
	/// <summary>The container for holding the information about the operators signature.</summary>
	public class SignatureInformation : Container
	{
		private string m_ImageFileFormat;
		private string m_Reason;

		private byte[] m_value = new byte[0];
		private long? m_ImageWidth;
		private long? m_ImageHeight;

		/// <summary>Default Constructor</summary>
		public SignatureInformation()
			: base()
		{ }

		/// <summary>Copy Constructor</summary>
		/// <param name="value">Valued container to copy from</param>
		public SignatureInformation(SignatureInformation value)
			: base(value)
		{
			// Arrays are reference types, so the copy shares this byte array with the source;
			// changing its bytes in place changes both objects.
			m_value = value.m_value;
			m_ImageFileFormat = value.m_ImageFileFormat;
			m_ImageWidth = value.m_ImageWidth;
			m_ImageHeight = value.m_ImageHeight;
			m_Reason = value.m_Reason;
		}

		/// <summary>
		/// XMLNode Container Constructor
		/// </summary>
		/// <param name="node">XMLNode in networking format from SOLVEFEN.TimApi.Protocol.XmlReader</param>
		public SignatureInformation(XmlNode node)
			: base()
		{
			// The element text is hex and is decoded here; toXmlNode encodes it back with
			// byteToHexString, so the value round-trips.
			m_value = ConversionHelper.hexStringToByte(node.getTextContent());

			if (this.xmlHasAttribute(node, "ImageFileFormat"))
			{
				this.m_ImageFileFormat = this.xmlGetAttribute(node, "ImageFileFormat");
			}

			if (this.xmlHasAttribute(node, "ImageWidth"))
			{
				// An empty attribute becomes 0, while a missing one leaves null. Non-numeric text
				// makes Convert.ToInt64 throw FormatException, and values outside the long range
				// throw OverflowException.
				this.m_ImageWidth = this.xmlGetAttribute(node, "ImageWidth").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "ImageWidth")) : 0;
			}

			if (this.xmlHasAttribute(node, "ImageHeight"))
			{
				this.m_ImageHeight = this.xmlGetAttribute(node, "ImageHeight").Length > 0 ? Convert.ToInt64(xmlGetAttribute(node, "ImageHeight")) : 0;
			}

			if (this.xmlHasAttribute(node, "Reason"))
			{
				this.m_Reason = this.xmlGetAttribute(node, "Reason");
			}
		}

		/// <summary>
		/// Signature value.
		/// </summary>
		public byte[] Value
		{
			get { return m_value; }
			set { m_value = value; }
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
		/// Signature image width.
		/// </summary>
		public long? ImageWidth
		{
			get { return m_ImageWidth; }
			set { m_ImageWidth = value; }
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
		/// Reason for the signature capture.
		/// </summary>
		public string Reason
		{
			get { return m_Reason; }
			set { m_Reason = value; }
		}

		/// <summary>
		/// toXmlNode Method that creates the network node containing this container.
		/// </summary>
		/// <returns>XML construction</returns>
		public override XmlNode toXmlNode()
		{
			XmlNode node = new XmlNode("galtedex:SignatureInformation");

			// m_value starts as an empty array, so text content is written even when Value was
			// never set.
			node.setTextContent(ConversionHelper.byteToHexString(this.m_value));

			// Null fields are left out, so attributes missing on input stay missing on output. An
			// empty width or height is written back as "0".
			if (m_ImageFileFormat != null)
			{
				xmlSetAttribute(node, "ImageFileFormat", this.m_ImageFileFormat);
			}
			if (m_ImageWidth != null)
			{
				xmlSetAttribute(node, "ImageWidth", this.m_ImageWidth.Value.ToString());
			}
			if (m_ImageHeight != null)
			{
				xmlSetAttribute(node, "ImageHeight", this.m_ImageHeight.Value.ToString());
			}
			if (m_Reason != null)
			{
				xmlSetAttribute(node, "Reason", this.m_Reason);
			}

			return node;
		}
	}
}

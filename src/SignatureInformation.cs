namespace SOLVEFEN.TimApi {
    using System.Text;

    /// <summary>
    /// This class is used to store signature information data.
    /// </summary>
    public class SignatureInformation {
        private SOLVEFEN.TimApi.Constants.ImageFileFormat imageFileFormat;

        private int imageWidth;

        private int imageHeight;

        /// <summary>
        /// This holds the caller's array itself. The constructor assigns it directly and the getter
        /// returns it, so later changes to that array show through ImageData.
        /// </summary>
        private byte[] imageData;

        /// <summary>
        /// Constructor for the SignatureInformation object.
        /// </summary>
        /// <param name="imageFileFormat">The image file format.</param>
        /// <param name="imageWidth">The width of the image.</param>
        /// <param name="imageHeight">The height of the image.</param>
        /// <param name="imageData">The image data.</param>
        public SignatureInformation(SOLVEFEN.TimApi.Constants.ImageFileFormat imageFileFormat, int imageWidth, int imageHeight, byte[] imageData) {
            // Width and height are not checked against the data length, nor for zero or negative
            // values.
            this.imageFileFormat = imageFileFormat;
            this.imageWidth = imageWidth;
            this.imageHeight = imageHeight;
            this.imageData = imageData;
        }

        /// <summary>
        /// The format of the image that is stored in the terminal.
        /// </summary>
        public SOLVEFEN.TimApi.Constants.ImageFileFormat ImageFileFormat {
            get {
                return imageFileFormat;
            }set {
                imageFileFormat = value;
            }
        }

        /// <summary>
        /// The width of the image.
        /// </summary>
        public int ImageWidth {
            get {
                return imageWidth;
            }set {
                imageWidth = value;
            }
        }

        /// <summary>
        /// The height of the image.
        /// </summary>
        public int ImageHeight {
            get {
                return imageHeight;
            }set {
                imageHeight = value;
            }
        }

        /// <summary>
        /// The image data.
        /// </summary>
        public byte[] ImageData {
            // Unlike the other properties, there is no setter, so the array can be supplied only
            // through the constructor. Its contents can still be changed.
            get {
                return imageData;
            }
        }

        /// <summary>
        /// Standard implementation of ToString().
        /// 
        /// Returns a string containing all members and their values.
        /// The names match the name of the properties.
        /// </summary>
        /// <returns>All properties with their values.</returns>
        public override string ToString() {
            // The image bytes are left out, so only the format and the dimensions appear, with
            // height written before width.
            StringBuilder b = new StringBuilder("SignatureInformation("); 
            b.Append("imageFileFormat=");
            b.Append(imageFileFormat);
            b.Append(" imageHeight=");
            b.Append(imageHeight);
            b.Append(" imageWidth=");
            b.Append(imageWidth);
            b.Append(")"); 
            return b.ToString();
        }
    }
}

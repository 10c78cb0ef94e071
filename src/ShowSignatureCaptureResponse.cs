/*
 * Carries the result of a signature capture: a reason value plus the image format, width, height
 * and raw image bytes. The constructor fixes all five values, which are exposed only through
 * getters.
 */
namespace SOLVEFEN.TimApi
{
    public class ShowSignatureCaptureResponse
    {

        private Constants.Reason reason;
        private Constants.ImageFileFormat imageFileFormat;
        private int imageWidth;
        private int imageHeight;
        private byte[] imageData;

        public ShowSignatureCaptureResponse(Constants.Reason reason,
                    Constants.ImageFileFormat imageFileFormat,
                    int imageWidth,
                    int imageHeight,
                    byte[] imageData
                    )
        {
            this.reason = reason;
            this.imageFileFormat = imageFileFormat;
            this.imageWidth = imageWidth;
            this.imageHeight = imageHeight;
            this.imageData = imageData;
        }

        /// <summary>
        /// Prints only the reason and image format, leaving out the width, height and image bytes,
        /// e.g. "ShowSignatureCaptureResponse(reason=... imageFileFormat=Png)".
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append("ShowSignatureCaptureResponse");
            builder.Append("(");
            builder.Append("reason=").Append(reason);
            builder.Append(" imageFileFormat=").Append(imageFileFormat);
            builder.Append(")");
            return builder.ToString();
        }

        public Constants.Reason Reason
        {
            get { return reason; }
        }

        public Constants.ImageFileFormat ImageFileFormat
        {
            get { return imageFileFormat; }
        }

        public int ImageWidth
        {
            get { return imageWidth; }
        }

        public int ImageHeight
        {
            get { return imageHeight; }
        }

        public byte[] ImageData
        {
            // Returns the array passed to the constructor, not a copy, so changes to its bytes are
            // seen by every holder of this response.
            get { return imageData; }
        }
    }
}

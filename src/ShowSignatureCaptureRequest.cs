/*
 * Configures a signature capture screen and the image it returns: brand bar and mode, colors as
 * hex strings, image format and size, resource, theme, timeout, language and watermark text. The
 * defaults are a white background, black signature and watermark, PNG at 200 by 150, the empty
 * dialog resource and a 60 second timeout. The color, size and timeout setters reject bad input
 * with ArgumentException, while the copy constructor writes the fields directly and skips those
 * checks.
 */
using System;
using System.Collections.Generic;

namespace SOLVEFEN.TimApi
{
    public class ShowSignatureCaptureRequest
    {
        public ShowSignatureCaptureRequest()
        {
        }

        /// <summary>
        /// Copies all thirteen settings from the given request and gives the copy its own brand bar
        /// and watermark lists, so later edits to either list stay on one side. Fields are assigned
        /// directly, so no setter validation runs, and a null request or a null list inside it
        /// throws.
        /// </summary>
        public ShowSignatureCaptureRequest(ShowSignatureCaptureRequest request)
        {
            brandBar = new List<Constants.BrandBarBrand>(request.brandBar);
            brandMode = request.brandMode;
            backgroundColor = request.backgroundColor;
            imageFileFormat = request.imageFileFormat;
            imageFileWidth = request.imageFileWidth;
            imageFileHeight = request.imageFileHeight;
            resourceId = request.resourceId;
            signatureColor = request.signatureColor;
            theme = request.theme;
            timeout = request.timeout;
            language = request.language;
            watermarkColor = request.watermarkColor;
            watermarkItems = new List<string>(request.watermarkItems);
        }

        private string language;
        private List<Constants.BrandBarBrand> brandBar = new List<Constants.BrandBarBrand>();
        private Constants.BrandMode brandMode = Constants.BrandMode.All;
        /// <summary>
        /// White and black are written as six digit hex strings, in the format the color setters
        /// below document.
        /// </summary>
        private string backgroundColor = "FFFFFF";
        private Constants.ImageFileFormat imageFileFormat = Constants.ImageFileFormat.Png;
        private int imageFileWidth = 200;
        private int imageFileHeight = 150;
        private Constants.ResourceId resourceId = Constants.ResourceId.EmptyDialog;
        private string signatureColor = "000000";
        private Constants.Theme theme = Constants.Theme.Solvefen;
        private int timeout = 60;
        private string watermarkColor = "000000";
        private List<string> watermarkItems = new List<string>();

        public List<Constants.BrandBarBrand> BrandBar
        {
            get { return this.brandBar; }
            set { this.brandBar = value; }
        }

        public Constants.BrandMode BrandMode
        {
            get { return this.brandMode; }
            set { this.brandMode = value; }
        }

        /**
         * rgb color as hex string, e.g. FF0000 for red
         * 
         * @return {String backgroundColor}
         */
        public string BackgroundColor
        {
            get { return this.backgroundColor; }
            set
            {
                // Only null is rejected and the content is not checked, so an empty or malformed
                // string such as "red" is stored as is.
                if (value == null)
                {
                    throw new System.ArgumentException();
                }
                this.backgroundColor = value;
            }
        }

        public Constants.ImageFileFormat ImageFileFormat
        {
            get { return this.imageFileFormat; }
            set { this.imageFileFormat = value; }
        }

        /**
         * image width in case of bitmap and JPEG, in 1/72 inch
         * 
         * @return int imageFileWidth
         */
        public int ImageFileWidth
        {
            get { return this.imageFileWidth; }
            set
            {
                // Zero passes and only negative widths throw. For example, -1 raises
                // ArgumentException and leaves the width at its previous value.
                if (value < 0)
                {
                    throw new System.ArgumentException();
                }
                this.imageFileWidth = value;
            }
        }

        public int ImageFileHeight
        {
            get { return this.imageFileHeight; }
            set
            {
                // Follows the same rule as the width: 0 is accepted, and any negative value throws
                // before the field changes.
                if (value < 0)
                {
                    throw new System.ArgumentException();
                }
                this.imageFileHeight = value;
            }
        }

        public Constants.ResourceId ResourceId
        {
            get { return this.resourceId; }
            set { this.resourceId = value; }
        }

        /**
         * rgb color as hex string, e.g. FF0000 for red
         * 
         * @return String signatureColor
         */
        public string SignatureColor
        {
            get { return this.signatureColor; }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentException();
                }
                this.signatureColor = value;
            }
        }

        public Constants.Theme Theme
        {
            get { return this.theme; }
            set { this.theme = value; }
        }

        /**
         * timeout in second. DEFAULT 60
         * 
         * @return {int timeout}
         */
        public int Timeout
        {
            get { return this.timeout; }
            set
            {
                // A negative timeout throws; 0 is stored like any other non-negative value.
                if (value < 0)
                {
                    throw new System.ArgumentException();
                }
                this.timeout = value;
            }
        }

        public string Language
        {
            get { return this.language; }
            set { this.language = value; }
        }

        /**
         * rgb color as hex string, e.g. FF0000 for red
         * 
         * @return {String watermarkColor}
         */
        public string WatermarkColor
        {
            get { return this.watermarkColor; }
            set
            {
                // Null throws ArgumentException; any other string, valid hex or not, replaces the
                // color.
                if (value == null)
                {
                    throw new System.ArgumentException();
                }
                this.watermarkColor = value;
            }
        }

        /**
         * watermark text
         * 
         * @return List<String> watermarkItems
         */
        public List<string> WatermarkItems
        {
            // Hands out the live list, so callers add watermark lines in place. The setter accepts
            // null without checking.
            get { return this.watermarkItems; }
            set { this.watermarkItems = value; }
        }
    }
}

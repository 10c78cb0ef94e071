/*
 * Describes a dialog to show, with defaults of the welcome card resource, all brands mode, the
 * Solvefen theme and a 60 second timeout, and can copy an existing request. No setter validates
 * its input, so null lists, a null dictionary or a negative timeout are stored as given.
 */
using System.Collections.Generic;

namespace SOLVEFEN.TimApi
{
    public class ShowDialogRequest
    {

        public ShowDialogRequest()
        {
        }

        /// <summary>
        /// Copies the scalar settings and builds new brand bar and placeholder collections, so
        /// adding to the copy's collections leaves the original's untouched. A null request, or a
        /// null list or dictionary inside it, makes this constructor throw.
        /// </summary>
        public ShowDialogRequest(ShowDialogRequest request)
        {
            brandBar = new List<Constants.BrandBarBrand>(request.brandBar);
            brandMode = request.brandMode;
            resourceId = request.resourceId;
            theme = request.theme;
            timeout = request.timeout;
            language = request.language;
            placeholderItems = new Dictionary<int, string>(request.placeholderItems);
        }
        /// <summary>
        /// Language stays null unless set; every other field here starts with a default.
        /// </summary>
        private string language;
        private List<Constants.BrandBarBrand> brandBar = new List<Constants.BrandBarBrand>();
        private Constants.BrandMode brandMode = Constants.BrandMode.All;
        private Constants.ResourceId resourceId = Constants.ResourceId.WelcomeCard;
        private Constants.Theme theme = Constants.Theme.Solvefen;
        private int timeout = 60;
        private Dictionary<int, string> placeholderItems = new Dictionary<int, string>();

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

        public Constants.ResourceId ResourceId
        {
            get { return this.resourceId; }
            set { this.resourceId = value; }
        }

        public Constants.Theme Theme
        {
            get { return this.theme; }
            set { this.theme = value; }
        }

        public int Timeout
        {
            get { return this.timeout; }
            set { this.timeout = value; }
        }

        public string Language
        {
            get { return this.language; }
            set { this.language = value; }
        }

        public Dictionary<int, string> PlaceholderItems
        {
            get { return placeholderItems; }
            set { this.placeholderItems = value; }
        }


    }
}

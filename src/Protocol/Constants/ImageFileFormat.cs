/*
 * Maps the ImageFileFormat enum to and from its protocol string token through two static
 * dictionaries that the static constructor fills once. The strict convert(String) throws
 * KeyNotFoundException on an unlisted token, while convertIfValid falls back to Unknown.
 */
using System;
using System.Collections.Generic;
using SOLVEFEN.TimApi.Protocol.Galtedex;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
    public static class ImageFileFormat
    {
        private static Dictionary<SOLVEFEN.TimApi.Constants.ImageFileFormat, String> timApi2Protocol = new Dictionary<SOLVEFEN.TimApi.Constants.ImageFileFormat, String>();
        private static Dictionary<String, SOLVEFEN.TimApi.Constants.ImageFileFormat> protocol2TimApi = new Dictionary<String, SOLVEFEN.TimApi.Constants.ImageFileFormat>();

        static ImageFileFormat()
        {
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ImageFileFormat.Jpeg, "Jpeg");
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ImageFileFormat.Png, "Png");


            protocol2TimApi.Add("Jpeg", SOLVEFEN.TimApi.Constants.ImageFileFormat.Jpeg);
            protocol2TimApi.Add("Png", SOLVEFEN.TimApi.Constants.ImageFileFormat.Png);
        }

        static public String convert(SOLVEFEN.TimApi.Constants.ImageFileFormat value)
        {
            return timApi2Protocol[value];
        }

        /// <summary>
        /// The lookup uses the dictionary's default case-sensitive string comparison, so a
        /// lower-case "png" fails here.
        /// </summary>
        static public SOLVEFEN.TimApi.Constants.ImageFileFormat convert(String value)
        {
            return protocol2TimApi[value];
        }

        /// <summary>
        /// Checks membership first, so "Gif" or "png" return Unknown instead of throwing. A null
        /// value still throws, from ContainsKey.
        /// </summary>
        static public SOLVEFEN.TimApi.Constants.ImageFileFormat convertIfValid(String value)
        {
            if (!protocol2TimApi.ContainsKey(value))
                return SOLVEFEN.TimApi.Constants.ImageFileFormat.Unknown;
            return protocol2TimApi[value];
        }
    }
}

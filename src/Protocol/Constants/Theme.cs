/*
 * Converts the theme enum to and from its protocol string through two mirrored dictionaries.
 */
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
	public static class Theme
	{
		private static Dictionary<SOLVEFEN.TimApi.Constants.Theme, string> timApi2Protocol = new Dictionary<SOLVEFEN.TimApi.Constants.Theme, string>();
		private static Dictionary<string, SOLVEFEN.TimApi.Constants.Theme> protocol2TimApi = new Dictionary<string, SOLVEFEN.TimApi.Constants.Theme>();

		static Theme()
		{
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.Theme.Solvefen, "Solvefen");
			// The wire string differs from the member name: SwissPost is sent as "SelleVex", and
			// the reverse entry below must use the same string.
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.Theme.SwissPost, "SelleVex");

			protocol2TimApi.Add("Solvefen", SOLVEFEN.TimApi.Constants.Theme.Solvefen);
			protocol2TimApi.Add("SelleVex", SOLVEFEN.TimApi.Constants.Theme.SwissPost);
		}

		public static string convert(SOLVEFEN.TimApi.Constants.Theme value)
		{
			return timApi2Protocol[value];
		}

		public static SOLVEFEN.TimApi.Constants.Theme convert(string value)
		{
			return protocol2TimApi[value];
		}

		/// <summary>
		/// Any unrecognised string, including "SwissPost" itself, yields Theme.Unknown rather than
		/// an exception.
		/// </summary>
		public static SOLVEFEN.TimApi.Constants.Theme convertIfValid(string value)
		{
			if (!protocol2TimApi.ContainsKey(value))
			{
				return SOLVEFEN.TimApi.Constants.Theme.Unknown;
			}
			return protocol2TimApi[value];
		}

	}
}

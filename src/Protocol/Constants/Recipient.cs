using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
	/// <summary>
	/// Maps Recipient values to and from their message attribute strings. Both dictionaries must be
	/// changed together, or the two directions will disagree.
	/// </summary>
	public static class Recipient
	{
		private static Dictionary<SOLVEFEN.TimApi.Constants.Recipient, string> timApi2Protocol;
		private static Dictionary<string, SOLVEFEN.TimApi.Constants.Recipient> protocol2TimApi;

		/// <summary>
		/// Converts from SOLVEFEN.TimApi.Constants.Recipient
		/// to a String that can be used in Message attributes.
		/// </summary>
		public static string convert(SOLVEFEN.TimApi.Constants.Recipient value)
		{
			// Unknown is not registered, so converting it or any other unlisted value throws
			// KeyNotFoundException.
			return timApi2Protocol[value];
		}

		/// <summary>
		/// Converts a String into a SOLVEFEN.TimApi.Constants.Recipient
		/// constant.
		/// </summary>
		public static SOLVEFEN.TimApi.Constants.Recipient convert(string value)
		{
			// Matching is exact and case-sensitive. An unlisted string throws
			// KeyNotFoundException, and null throws ArgumentNullException.
			return protocol2TimApi[value];
		}

		/// <summary>
		/// Converts a String into a SOLVEFEN.TimApi.Constants.Recipient
		/// constant. If the string is unknown, it will instead return the 
		/// constant 'Unknown'.
		/// </summary>
		public static SOLVEFEN.TimApi.Constants.Recipient convertIfValid(string value)
		{
			// Only unlisted strings fall back to Unknown. Null still throws, because Dictionary
			// rejects null keys.
			if (!protocol2TimApi.ContainsKey(value))
			{
				return SOLVEFEN.TimApi.Constants.Recipient.Unknown;
			}
			return protocol2TimApi[value];
		}

		static Recipient()
		{
			timApi2Protocol = new Dictionary<SOLVEFEN.TimApi.Constants.Recipient, string>();
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.Recipient.Merchant, "Merchant");
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.Recipient.Cardholder, "Cardholder");
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.Recipient.Both, "Both");

			protocol2TimApi = new Dictionary<string, SOLVEFEN.TimApi.Constants.Recipient>();
			protocol2TimApi.Add("Merchant", SOLVEFEN.TimApi.Constants.Recipient.Merchant);
			protocol2TimApi.Add("Cardholder", SOLVEFEN.TimApi.Constants.Recipient.Cardholder);
			protocol2TimApi.Add("Both", SOLVEFEN.TimApi.Constants.Recipient.Both);
		}
	}
}

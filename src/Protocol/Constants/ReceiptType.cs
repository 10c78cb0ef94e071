/*
 * Converts the receipt type enum to and from its protocol string; each of the three mapped
 * members, Purchase, Credit and Reversal, is spelled the same as its name.
 */
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
	public static class ReceiptType
	{
		private static Dictionary<SOLVEFEN.TimApi.Constants.ReceiptType, string> timApi2Protocol = new Dictionary<SOLVEFEN.TimApi.Constants.ReceiptType, string>();
		private static Dictionary<string, SOLVEFEN.TimApi.Constants.ReceiptType> protocol2TimApi = new Dictionary<string, SOLVEFEN.TimApi.Constants.ReceiptType>();

		static ReceiptType()
		{
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptType.Purchase, "Purchase");
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptType.Credit, "Credit");
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ReceiptType.Reversal, "Reversal");

			protocol2TimApi.Add("Purchase", SOLVEFEN.TimApi.Constants.ReceiptType.Purchase);
			protocol2TimApi.Add("Credit", SOLVEFEN.TimApi.Constants.ReceiptType.Credit);
			protocol2TimApi.Add("Reversal", SOLVEFEN.TimApi.Constants.ReceiptType.Reversal);
		}

		public static string convert(SOLVEFEN.TimApi.Constants.ReceiptType value)
		{
			return timApi2Protocol[value];
		}

		/// <summary>
		/// Strict lookup: any string other than the three names throws KeyNotFoundException.
		/// </summary>
		public static SOLVEFEN.TimApi.Constants.ReceiptType convert(string value)
		{
			return protocol2TimApi[value];
		}

		/// <summary>
		/// Returns ReceiptType.Unknown, which has no string of its own, for any unmapped value
		/// instead of throwing. convert(Unknown) in the other direction still throws.
		/// </summary>
		public static SOLVEFEN.TimApi.Constants.ReceiptType convertIfValid(string value)
		{
			if (!protocol2TimApi.ContainsKey(value))
			{
				return SOLVEFEN.TimApi.Constants.ReceiptType.Unknown;
			}
			return protocol2TimApi[value];
		}

	}
}

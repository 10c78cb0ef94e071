/*
 * Converts dialog functions between the TimApi enum and an integer bit mask, with one bit per
 * function. The static constructor fills two lookup tables, and both convert methods read those
 * tables.
 */
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
	/// <summary>
	/// Values for Constants.DialogFunctions
	/// </summary>
	public static class DialogFunctions
	{
		// Static constructor sets up the conversion table
		static DialogFunctions() {
			// TimApi2Protocol
				timApi2Protocol.Add(TimApi.Constants.DialogFunctions.ShowSignatureCapture, 1);
				timApi2Protocol.Add(TimApi.Constants.DialogFunctions.ShowDialog, 2);
			// Protocol2TimApi
				protocol2TimApi.Add(1, TimApi.Constants.DialogFunctions.ShowSignatureCapture);
				protocol2TimApi.Add(2, TimApi.Constants.DialogFunctions.ShowDialog);
		}

		/// <summary>
		/// Field initializers run before the static constructor body, so this table already exists
		/// when the constructor adds its entries.
		/// </summary>
		private static Dictionary<TimApi.Constants.DialogFunctions, int> timApi2Protocol = new Dictionary<TimApi.Constants.DialogFunctions, int>();
		private static Dictionary<int, TimApi.Constants.DialogFunctions> protocol2TimApi = new Dictionary<int, TimApi.Constants.DialogFunctions>();

		/// <summary>
		/// ORs together the bit of each function in the list, so [ShowSignatureCapture, ShowDialog]
		/// gives 1 | 2 = 3. An empty list gives 0, duplicates change nothing, and a value without
		/// an entry throws.
		/// </summary>
		public static int convert(List<TimApi.Constants.DialogFunctions> value) {
			int enums = 0x0;
			foreach (TimApi.Constants.DialogFunctions enumVal in value) {
				enums = enums | timApi2Protocol[enumVal];
			}
			return enums;
		}

		/// <summary>
		/// Collects each function whose bit is set: a mask of 3 yields both functions, and 4 yields
		/// an empty list because bits without an entry are ignored.
		/// </summary>
		public static List<TimApi.Constants.DialogFunctions> convert(int value) {
			List<TimApi.Constants.DialogFunctions> timApiRes = new List<TimApi.Constants.DialogFunctions>();
			foreach (KeyValuePair<int, TimApi.Constants.DialogFunctions> pair in protocol2TimApi) {
				if ((value & pair.Key) != 0) {
					timApiRes.Add(pair.Value);
				}
			}
			return timApiRes;
		}
	}
}

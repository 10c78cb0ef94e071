/*
 * Translates between the library's card reader status enum and the string names used in protocol
 * messages. Two dictionaries hold the two directions and are filled once, in the static
 * constructor, before any convert call runs. The strings match the names of the eight mapped enum
 * members. Unknown has no string, so it can come out of convertIfValid but cannot be sent.
 */
using SOLVEFEN.TimApi.Constants;
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
	public static class CardReaderStatus
	{
		/// <summary>
		/// Maps enum to string. Only the eight statuses added below are keys, so any other value,
		/// including Unknown, has no entry.
		/// </summary>
		private static Dictionary<SOLVEFEN.TimApi.Constants.CardReaderStatus, string> timApi2Protocol;
		/// <summary>
		/// The reverse map. Lookup is case-sensitive because it uses the default string comparer.
		/// </summary>
		private static Dictionary<string, SOLVEFEN.TimApi.Constants.CardReaderStatus> protocol2TimApi;

		/// <summary>
		/// Throws KeyNotFoundException for an unmapped status such as Unknown.
		/// </summary>
		public static string convert(SOLVEFEN.TimApi.Constants.CardReaderStatus value)
		{
			return timApi2Protocol[value];
		}

		/// <summary>
		/// A strict parse: an unlisted string throws KeyNotFoundException, and a null string throws
		/// ArgumentNullException.
		/// </summary>
		public static SOLVEFEN.TimApi.Constants.CardReaderStatus convert(string value)
		{
			return protocol2TimApi[value];
		}

		/// <summary>
		/// A lenient parse: "CardSwiped" gives CardSwiped, but "cardswiped" or any unlisted name
		/// gives Unknown instead of throwing. A null value still throws from ContainsKey.
		/// </summary>
		public static SOLVEFEN.TimApi.Constants.CardReaderStatus convertIfValid(string value)
		{
			if (!protocol2TimApi.ContainsKey(value))
			{
				return SOLVEFEN.TimApi.Constants.CardReaderStatus.Unknown;
			}
			return protocol2TimApi[value];
		}

		/// <summary>
		/// Both maps must list the same eight pairs so that values round-trip. Add throws on a
		/// duplicate key, which would make type initialization fail.
		/// </summary>
		static CardReaderStatus()
		{
			timApi2Protocol = new Dictionary<SOLVEFEN.TimApi.Constants.CardReaderStatus, string>();
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.CardReaderStatus.CardReaderClosed, "CardReaderClosed");
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.CardReaderStatus.CardManuallyEntered, "CardManuallyEntered");
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.CardReaderStatus.CardSwiped, "CardSwiped");
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.CardReaderStatus.CardNotRemoved, "CardNotRemoved");
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.CardReaderStatus.CardPresented, "CardPresented");
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.CardReaderStatus.CardReaderEmpty, "CardReaderEmpty");
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.CardReaderStatus.CardInserted, "CardInserted");
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.CardReaderStatus.CardEjected, "CardEjected");
			protocol2TimApi = new Dictionary<string, SOLVEFEN.TimApi.Constants.CardReaderStatus>();
			protocol2TimApi.Add("CardReaderClosed", SOLVEFEN.TimApi.Constants.CardReaderStatus.CardReaderClosed);
			protocol2TimApi.Add("CardManuallyEntered", SOLVEFEN.TimApi.Constants.CardReaderStatus.CardManuallyEntered);
			protocol2TimApi.Add("CardSwiped", SOLVEFEN.TimApi.Constants.CardReaderStatus.CardSwiped);
			protocol2TimApi.Add("CardNotRemoved", SOLVEFEN.TimApi.Constants.CardReaderStatus.CardNotRemoved);
			protocol2TimApi.Add("CardPresented", SOLVEFEN.TimApi.Constants.CardReaderStatus.CardPresented);
			protocol2TimApi.Add("CardReaderEmpty", SOLVEFEN.TimApi.Constants.CardReaderStatus.CardReaderEmpty);
			protocol2TimApi.Add("CardInserted", SOLVEFEN.TimApi.Constants.CardReaderStatus.CardInserted);
			protocol2TimApi.Add("CardEjected", SOLVEFEN.TimApi.Constants.CardReaderStatus.CardEjected);
		}
	}
}

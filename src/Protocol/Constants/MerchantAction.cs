/*
 * Translates merchant-action values between the API enumeration and the protocol's string tokens.
 * It uses two hand-built dictionaries that the static constructor fills once, and only Signature
 * and None are mapped.
 */
namespace SOLVEFEN.TimApi.Protocol.Constants {
	using System.Collections.Generic;

	using TimApiConstants = SOLVEFEN.TimApi.Constants;

	public static class MerchantAction {
		private static Dictionary<TimApiConstants.MerchantAction, string> timApi2Protocol;
		private static Dictionary<string, TimApiConstants.MerchantAction> protocol2TimApi;
		/// <summary>
		/// Throws KeyNotFoundException for any enum value without an entry, such as Unknown.
		/// </summary>
		public static string convert(TimApiConstants.MerchantAction value) {
			return timApi2Protocol[value];
		}

		public static TimApiConstants.MerchantAction convert(string value) {
			return protocol2TimApi[value];
		}

		/// <summary>
		/// Lenient form of convert(string): an unmapped token yields Unknown instead of throwing
		/// KeyNotFoundException.
		/// </summary>
		public static TimApiConstants.MerchantAction convertIfValid(string value) {
			if (!protocol2TimApi.ContainsKey(value)) {
				return TimApiConstants.MerchantAction.Unknown;
			}
			return protocol2TimApi[value];
		}

		static MerchantAction() {
			timApi2Protocol = new Dictionary<TimApiConstants.MerchantAction, string>();
			timApi2Protocol.Add(TimApiConstants.MerchantAction.Signature, "Signature");
			timApi2Protocol.Add(TimApiConstants.MerchantAction.None, "None");
			protocol2TimApi = new Dictionary<string, TimApiConstants.MerchantAction>();
			protocol2TimApi.Add("Signature", TimApiConstants.MerchantAction.Signature);
			protocol2TimApi.Add("None", TimApiConstants.MerchantAction.None);
		}
	}
}

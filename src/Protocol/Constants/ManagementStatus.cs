/*
 * Maps management status values to and from their protocol strings through two tables filled by
 * the static constructor. The three strings match the enum member names.
 */
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
	/// <summary>
	/// Values for Constants.ManagementStatus
	/// </summary>
	public static class ManagementStatus
	{
		// Static constructor sets up the conversion table
		static ManagementStatus() {
			// TimApi2Protocol
				timApi2Protocol.Add(TimApi.Constants.ManagementStatus.Closed, "Closed");
				timApi2Protocol.Add(TimApi.Constants.ManagementStatus.Open, "Open");
				timApi2Protocol.Add(TimApi.Constants.ManagementStatus.Dialog, "Dialog");
			// Protocol2TimApi
				protocol2TimApi.Add("Closed", TimApi.Constants.ManagementStatus.Closed);
				protocol2TimApi.Add("Open", TimApi.Constants.ManagementStatus.Open);
				protocol2TimApi.Add("Dialog", TimApi.Constants.ManagementStatus.Dialog);
		}

		private static Dictionary<TimApi.Constants.ManagementStatus, string> timApi2Protocol = new Dictionary<TimApi.Constants.ManagementStatus, string>();
		private static Dictionary<string, TimApi.Constants.ManagementStatus> protocol2TimApi = new Dictionary<string, TimApi.Constants.ManagementStatus>();

		/// <summary>
		/// Unknown has no entry in this table, so passing it makes the indexer throw
		/// KeyNotFoundException.
		/// </summary>
		public static string convert(TimApi.Constants.ManagementStatus value) {
			return timApi2Protocol[value];
		}

		/// <summary>
		/// Strict lookup: any string without an entry throws. This includes a differently cased
		/// name such as "closed", because the default string comparer is case-sensitive.
		/// </summary>
		public static TimApi.Constants.ManagementStatus convert(string value) {
			return protocol2TimApi[value];
		}

		/// <summary>
		/// Tolerant variant of the lookup that returns Unknown for any unmatched string instead of
		/// throwing. A null argument still throws from ContainsKey.
		/// </summary>
		public static TimApi.Constants.ManagementStatus convertIfValid(string value) {
			if (! protocol2TimApi.ContainsKey(value)) {
				return TimApi.Constants.ManagementStatus.Unknown;
			}
			return protocol2TimApi[value];
		}
	}
}

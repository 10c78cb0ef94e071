/*
 * Converts a set of non-financial transaction kinds to and from one integer bitmask in which each
 * kind owns one power-of-two bit. Both directions read the tables that the static constructor
 * fills.
 */
namespace SOLVEFEN.TimApi.Protocol.Constants {
	using System.Collections.Generic;

	using TimApiConstants = SOLVEFEN.TimApi.Constants;

	public static class NonFinancialTransactions {
		private static Dictionary<TimApiConstants.NonFinancialTransactions, int> timApi2Protocol;
		private static Dictionary<int, TimApiConstants.NonFinancialTransactions> protocol2TimApi;
		/// <summary>
		/// ORs each kind's bit into the mask, so duplicates add nothing and an empty list gives 0.
		/// For example, Cancel and HoldCommit give 1 | 16 = 17. A kind without a bit throws
		/// KeyNotFoundException.
		/// </summary>
		public static int convert(List<TimApiConstants.NonFinancialTransactions> value) {
			int result = 0;
			foreach (var item in value) {
				result |= timApi2Protocol[item];
			}
			return result;
		}

		/// <summary>
		/// Tests every known bit against the mask, so 17 yields Cancel and HoldCommit, while bits
		/// outside the table, such as 64, are dropped without error. The result order follows the
		/// dictionary's enumeration.
		/// </summary>
		public static List<TimApiConstants.NonFinancialTransactions> convert(int value) {
			var result = new List<TimApiConstants.NonFinancialTransactions>();
			foreach (var item in protocol2TimApi) {
				if ((value & item.Key) != 0) {
					result.Add(item.Value);
				}
			}
			return result;
		}

		/// <summary>
		/// The two tables must stay mirror images; a kind added to only one of them breaks the
		/// round trip between list and mask.
		/// </summary>
		static NonFinancialTransactions() {
			timApi2Protocol = new Dictionary<TimApiConstants.NonFinancialTransactions, int>();
			timApi2Protocol.Add(TimApiConstants.NonFinancialTransactions.Cancel, 1);
			timApi2Protocol.Add(TimApiConstants.NonFinancialTransactions.BalanceInquiry, 2);
			timApi2Protocol.Add(TimApiConstants.NonFinancialTransactions.ClientIdentification, 4);
			timApi2Protocol.Add(TimApiConstants.NonFinancialTransactions.InitTransaction, 8);
			timApi2Protocol.Add(TimApiConstants.NonFinancialTransactions.HoldCommit, 16);
			timApi2Protocol.Add(TimApiConstants.NonFinancialTransactions.QueryLoyalty, 32);
			protocol2TimApi = new Dictionary<int, TimApiConstants.NonFinancialTransactions>();
			protocol2TimApi.Add(1, TimApiConstants.NonFinancialTransactions.Cancel);
			protocol2TimApi.Add(2, TimApiConstants.NonFinancialTransactions.BalanceInquiry);
			protocol2TimApi.Add(4, TimApiConstants.NonFinancialTransactions.ClientIdentification);
			protocol2TimApi.Add(8, TimApiConstants.NonFinancialTransactions.InitTransaction);
			protocol2TimApi.Add(16, TimApiConstants.NonFinancialTransactions.HoldCommit);
			protocol2TimApi.Add(32, TimApiConstants.NonFinancialTransactions.QueryLoyalty);
		}
	}
}

/*
 * Translates between the API's financial transaction enum and the integer bit mask used in
 * protocol messages, in both directions. Each mapped enum member owns one distinct power of two
 * from 1 to 131072, so a set of transactions folds into one Int32 by OR and unfolds again by
 * testing each bit. The static constructor fills two dictionaries that mirror each other, and both
 * convert overloads only read them.
 */
using System;
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
	public static class FinancialTransactions
	{
		/// <summary>
		/// Enum member to its single protocol bit. It must stay the exact inverse of
		/// protocol2TimApi, so a new member needs an entry in both maps with a fresh, unused bit.
		/// </summary>
		private static Dictionary<SOLVEFEN.TimApi.Constants.FinancialTransactions, Int32> timApi2Protocol = new Dictionary<SOLVEFEN.TimApi.Constants.FinancialTransactions, Int32>();
		/// <summary>
		/// Protocol bit to enum member, walked by the mask-decoding overload. Keys must stay single
		/// bits, because a multi-bit key would match any mask that shares just one of its bits.
		/// </summary>
		private static Dictionary<Int32, SOLVEFEN.TimApi.Constants.FinancialTransactions> protocol2TimApi = new Dictionary<Int32, SOLVEFEN.TimApi.Constants.FinancialTransactions>();

		static FinancialTransactions()
		{
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.FinancialTransactions.Purchase, 1);
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.FinancialTransactions.Credit, 2);
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.FinancialTransactions.Reversal, 4);
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.FinancialTransactions.PreAuthorization, 8);
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.FinancialTransactions.CashAdvance, 16);
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.FinancialTransactions.Commit, 32);
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.FinancialTransactions.Rollback, 64);
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.FinancialTransactions.Giro, 128);
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.FinancialTransactions.Combined, 256);
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.FinancialTransactions.AuthorizeCredit, 512);
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.FinancialTransactions.AuthorizeDeposit, 1024);
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.FinancialTransactions.FinalizePurchase, 2048);
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.FinancialTransactions.Proceed, 4096);
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.FinancialTransactions.PurchaseForcedAcceptance, 8192);
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.FinancialTransactions.PurchaseWithCashback, 16384);
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.FinancialTransactions.PurchasePhoneAuthorized, 32768);
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.FinancialTransactions.LoadVoucher, 65536);
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.FinancialTransactions.CollectPoints, 131072);

			protocol2TimApi.Add( 1, SOLVEFEN.TimApi.Constants.FinancialTransactions.Purchase);
			protocol2TimApi.Add( 2, SOLVEFEN.TimApi.Constants.FinancialTransactions.Credit);
			protocol2TimApi.Add( 4, SOLVEFEN.TimApi.Constants.FinancialTransactions.Reversal);
			protocol2TimApi.Add( 8, SOLVEFEN.TimApi.Constants.FinancialTransactions.PreAuthorization);
			protocol2TimApi.Add( 16, SOLVEFEN.TimApi.Constants.FinancialTransactions.CashAdvance);
			protocol2TimApi.Add( 32, SOLVEFEN.TimApi.Constants.FinancialTransactions.Commit);
			protocol2TimApi.Add( 64, SOLVEFEN.TimApi.Constants.FinancialTransactions.Rollback);
			protocol2TimApi.Add( 128, SOLVEFEN.TimApi.Constants.FinancialTransactions.Giro);
			protocol2TimApi.Add( 256, SOLVEFEN.TimApi.Constants.FinancialTransactions.Combined);
			protocol2TimApi.Add( 512, SOLVEFEN.TimApi.Constants.FinancialTransactions.AuthorizeCredit);
			protocol2TimApi.Add( 1024, SOLVEFEN.TimApi.Constants.FinancialTransactions.AuthorizeDeposit);
			protocol2TimApi.Add( 2048, SOLVEFEN.TimApi.Constants.FinancialTransactions.FinalizePurchase);
			protocol2TimApi.Add( 4096, SOLVEFEN.TimApi.Constants.FinancialTransactions.Proceed);
			protocol2TimApi.Add( 8192, SOLVEFEN.TimApi.Constants.FinancialTransactions.PurchaseForcedAcceptance);
			protocol2TimApi.Add( 16384, SOLVEFEN.TimApi.Constants.FinancialTransactions.PurchaseWithCashback);
			protocol2TimApi.Add( 32768, SOLVEFEN.TimApi.Constants.FinancialTransactions.PurchasePhoneAuthorized);
			protocol2TimApi.Add( 65536, SOLVEFEN.TimApi.Constants.FinancialTransactions.LoadVoucher);
			protocol2TimApi.Add( 131072, SOLVEFEN.TimApi.Constants.FinancialTransactions.CollectPoints);
		}

		/// <summary>
		/// Builds the mask by OR-ing the bit of each list entry. An empty list gives 0 and a
		/// duplicate entry changes nothing, so [Purchase, Reversal, Purchase] gives 1 | 4 = 5.
		/// </summary>
		public static Int32 convert(List<SOLVEFEN.TimApi.Constants.FinancialTransactions> value)
		{
			Int32 result = 0;

			foreach(SOLVEFEN.TimApi.Constants.FinancialTransactions v in value)
			{
				// The indexer throws KeyNotFoundException for any member that has no entry in
				// timApi2Protocol.
				result = result | timApi2Protocol[v];
			}
			
			return result;
		}

		/// <summary>
		/// Decodes a mask by testing it against each known bit. For example, 5 yields Purchase and
		/// Reversal and 0 yields an empty list. Set bits with no entry, such as 262144, are dropped
		/// silently rather than reported.
		/// </summary>
		public static List<SOLVEFEN.TimApi.Constants.FinancialTransactions> convert(Int32 value)
		{
			List<SOLVEFEN.TimApi.Constants.FinancialTransactions> result = new List<SOLVEFEN.TimApi.Constants.FinancialTransactions>();

			foreach (KeyValuePair<Int32, SOLVEFEN.TimApi.Constants.FinancialTransactions> pair in protocol2TimApi)
			{
				// A nonzero AND means the mask contains this entry's bit.
				if ((value & pair.Key) != 0)
				{
					result.Add(pair.Value);
				}
			}

			return result;
		}

	}
}

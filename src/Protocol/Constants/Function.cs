/*
 * Translates between Function.Enum values and the strings used for them in protocol messages. It
 * does this through two dictionaries that the static constructor builds once, before the class is
 * first used. For all 60 members other than Unknown, the string is the member's own name. Each
 * pair is entered in both directions, so convert(convert(x)) returns x for any of them. Unknown is
 * in neither map. The strict convert overloads throw on anything unmapped, while convertIfValid
 * turns an unmapped string into Unknown. Adding a member means adding it to both maps, or lookups
 * for it fail.
 */
using System;
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
	/// <summary>
	/// A static class, so all its state lives in the two static maps and there is nothing to
	/// construct or dispose.
	/// </summary>
	public static class Function
	{
		/// <summary>
		/// Keyed by enum value and read only by convert(Enum); it holds 60 entries and none for
		/// Unknown.
		/// </summary>
		private static Dictionary<Enum, string> timApi2Protocol;
		/// <summary>
		/// Reverse map, read by convert(string) and convertIfValid. Keys use the default ordinal,
		/// case-sensitive string comparison, so "purchase" does not find Purchase.
		/// </summary>
		private static Dictionary<string, Enum> protocol2TimApi;
		/// <summary>
		/// Inside Function this nested type hides System.Enum for the simple name Enum, even with
		/// using System in scope, so the base class must be written as System.Enum here. Members
		/// have no explicit values, so numbers follow order (Login is 8) and differ from same-named
		/// members of the public Constants enums.
		/// </summary>
		public enum Enum
		{
			Unknown,

			TerminalStatus,
			FeatureRequest,
			SystemInformation,
			ApplicationInformation,
			HardwareInformation,
			KeepAlive,
			LicenseChanged,

			Login,
			Logout,
			Reconfig,
			Reboot,
			SoftwareUpdate,
			ChangeSettings,
			Activate,
			Deactivate,
			CounterRequest,
			Reconciliation,
			Balance,
			DccRates,

			Cancel,
			Purchase,
			Credit,
			Reversal,
			Commit,
			Rollback,
			ReceiptRequest,
			PreAuthorization,
			FinalizePurchase,
			InitTransaction,

			CloseReader,
			OpenReader,
			EjectCard,

			OpenMaintenanceWindow,
			HoldCommit,
			CloseMaintenanceWindow,
			ActivateServiceMenu,

			BalanceInquiry,
			CashAdvance,
			PurchaseForcedAcceptance,
			PurchaseWithCashback,
			PurchasePhoneAuthorized,
			QueryLoyalty,
			BankingBalanceInquiry,
			ClientIdentification,
			Giro,
			Combined,
			AuthorizeCredit,
			AuthorizeDeposit,

			OpenDialogMode,
			CloseDialogMode,
			ShowSignatureCapture,
			ShowDialog,

			TransmitLog,
			Screenshot,

			Reservation,
			AdjustReservation,
			CancelReservation,
			PurchaseReservation,
			LoadVoucher,
			CollectPoints
		}

		/// <summary>
		/// Runs once, before the first access to Function. Dictionary.Add throws on a duplicate
		/// key, so listing one name twice would make this constructor fail, and every later use of
		/// Function would throw TypeInitializationException. Nothing checks that the two blocks
		/// below agree.
		/// </summary>
		static Function()
		{
			// Sixty entries, one per member except Unknown, each paired with the member's own
			// name; convert(Enum) throws for any member left out here.
			timApi2Protocol = new Dictionary<Enum, string>();
			timApi2Protocol.Add(Function.Enum.TerminalStatus, "TerminalStatus");
			timApi2Protocol.Add(Function.Enum.FeatureRequest, "FeatureRequest");
			timApi2Protocol.Add(Function.Enum.SystemInformation, "SystemInformation");
			timApi2Protocol.Add(Function.Enum.ApplicationInformation, "ApplicationInformation");
			timApi2Protocol.Add(Function.Enum.HardwareInformation, "HardwareInformation");
			timApi2Protocol.Add(Function.Enum.KeepAlive, "KeepAlive");
			timApi2Protocol.Add(Function.Enum.LicenseChanged, "LicenseChanged");
			timApi2Protocol.Add(Function.Enum.Login, "Login");
			timApi2Protocol.Add(Function.Enum.Logout, "Logout");
			timApi2Protocol.Add(Function.Enum.Reconfig, "Reconfig");
			timApi2Protocol.Add(Function.Enum.Reboot, "Reboot");
			timApi2Protocol.Add(Function.Enum.SoftwareUpdate, "SoftwareUpdate");
			timApi2Protocol.Add(Function.Enum.ChangeSettings, "ChangeSettings");
			timApi2Protocol.Add(Function.Enum.Activate, "Activate");
			timApi2Protocol.Add(Function.Enum.Deactivate, "Deactivate");
			timApi2Protocol.Add(Function.Enum.CounterRequest, "CounterRequest");
			timApi2Protocol.Add(Function.Enum.Reconciliation, "Reconciliation");
			timApi2Protocol.Add(Function.Enum.Balance, "Balance");
			timApi2Protocol.Add(Function.Enum.DccRates, "DccRates");
			timApi2Protocol.Add(Function.Enum.Cancel, "Cancel");
			timApi2Protocol.Add(Function.Enum.Purchase, "Purchase");
			timApi2Protocol.Add(Function.Enum.Credit, "Credit");
			timApi2Protocol.Add(Function.Enum.Reversal, "Reversal");
			timApi2Protocol.Add(Function.Enum.Commit, "Commit");
			timApi2Protocol.Add(Function.Enum.Rollback, "Rollback");
			timApi2Protocol.Add(Function.Enum.ReceiptRequest, "ReceiptRequest");
			timApi2Protocol.Add(Function.Enum.PreAuthorization, "PreAuthorization");
			timApi2Protocol.Add(Function.Enum.FinalizePurchase, "FinalizePurchase");
			timApi2Protocol.Add(Function.Enum.InitTransaction, "InitTransaction");
			timApi2Protocol.Add(Function.Enum.CloseReader, "CloseReader");
			timApi2Protocol.Add(Function.Enum.OpenReader, "OpenReader");
			timApi2Protocol.Add(Function.Enum.EjectCard, "EjectCard");
			timApi2Protocol.Add(Function.Enum.OpenMaintenanceWindow, "OpenMaintenanceWindow");
			timApi2Protocol.Add(Function.Enum.HoldCommit, "HoldCommit");
			timApi2Protocol.Add(Function.Enum.CloseMaintenanceWindow, "CloseMaintenanceWindow");
			timApi2Protocol.Add(Function.Enum.ActivateServiceMenu, "ActivateServiceMenu");
			timApi2Protocol.Add(Function.Enum.BalanceInquiry, "BalanceInquiry");
			timApi2Protocol.Add(Function.Enum.CashAdvance, "CashAdvance");
			timApi2Protocol.Add(Function.Enum.PurchaseForcedAcceptance, "PurchaseForcedAcceptance");
			timApi2Protocol.Add(Function.Enum.PurchaseWithCashback, "PurchaseWithCashback");
			timApi2Protocol.Add(Function.Enum.PurchasePhoneAuthorized, "PurchasePhoneAuthorized");
			timApi2Protocol.Add(Function.Enum.QueryLoyalty, "QueryLoyalty");
			timApi2Protocol.Add(Function.Enum.BankingBalanceInquiry, "BankingBalanceInquiry");
			timApi2Protocol.Add(Function.Enum.ClientIdentification, "ClientIdentification");
			timApi2Protocol.Add(Function.Enum.Giro, "Giro");
			timApi2Protocol.Add(Function.Enum.Combined, "Combined");
			timApi2Protocol.Add(Function.Enum.AuthorizeCredit, "AuthorizeCredit");
			timApi2Protocol.Add(Function.Enum.AuthorizeDeposit, "AuthorizeDeposit");
			timApi2Protocol.Add(Function.Enum.OpenDialogMode, "OpenDialogMode");
			timApi2Protocol.Add(Function.Enum.CloseDialogMode, "CloseDialogMode");
			timApi2Protocol.Add(Function.Enum.ShowSignatureCapture, "ShowSignatureCapture");
			timApi2Protocol.Add(Function.Enum.ShowDialog, "ShowDialog");
			timApi2Protocol.Add(Function.Enum.TransmitLog, "TransmitLog");
			timApi2Protocol.Add(Function.Enum.Screenshot, "Screenshot");
			timApi2Protocol.Add(Function.Enum.Reservation, "Reservation");
			timApi2Protocol.Add(Function.Enum.AdjustReservation, "AdjustReservation");
			timApi2Protocol.Add(Function.Enum.CancelReservation, "CancelReservation");
			timApi2Protocol.Add(Function.Enum.PurchaseReservation, "PurchaseReservation");
			timApi2Protocol.Add(Function.Enum.LoadVoucher, "LoadVoucher");
			timApi2Protocol.Add(Function.Enum.CollectPoints, "CollectPoints");

			// Built as the exact inverse of the map above, with the same sixty names and values. A
			// name added only above makes convert(Enum) work but leaves convert(string) throwing
			// and convertIfValid returning Unknown for it.
			protocol2TimApi = new Dictionary<string, Enum>();
			protocol2TimApi.Add("TerminalStatus", Function.Enum.TerminalStatus);
			protocol2TimApi.Add("FeatureRequest", Function.Enum.FeatureRequest);
			protocol2TimApi.Add("SystemInformation", Function.Enum.SystemInformation);
			protocol2TimApi.Add("ApplicationInformation", Function.Enum.ApplicationInformation);
			protocol2TimApi.Add("HardwareInformation", Function.Enum.HardwareInformation);
			protocol2TimApi.Add("KeepAlive", Function.Enum.KeepAlive);
			protocol2TimApi.Add("LicenseChanged", Function.Enum.LicenseChanged);
			protocol2TimApi.Add("Login", Function.Enum.Login);
			protocol2TimApi.Add("Logout", Function.Enum.Logout);
			protocol2TimApi.Add("Reconfig", Function.Enum.Reconfig);
			protocol2TimApi.Add("Reboot", Function.Enum.Reboot);
			protocol2TimApi.Add("SoftwareUpdate", Function.Enum.SoftwareUpdate);
			protocol2TimApi.Add("ChangeSettings", Function.Enum.ChangeSettings);
			protocol2TimApi.Add("Activate", Function.Enum.Activate);
			protocol2TimApi.Add("Deactivate", Function.Enum.Deactivate);
			protocol2TimApi.Add("CounterRequest", Function.Enum.CounterRequest);
			protocol2TimApi.Add("Reconciliation", Function.Enum.Reconciliation);
			protocol2TimApi.Add("Balance", Function.Enum.Balance);
			protocol2TimApi.Add("DccRates", Function.Enum.DccRates);
			protocol2TimApi.Add("Cancel", Function.Enum.Cancel);
			protocol2TimApi.Add("Purchase", Function.Enum.Purchase);
			protocol2TimApi.Add("Credit", Function.Enum.Credit);
			protocol2TimApi.Add("Reversal", Function.Enum.Reversal);
			protocol2TimApi.Add("Commit", Function.Enum.Commit);
			protocol2TimApi.Add("Rollback", Function.Enum.Rollback);
			protocol2TimApi.Add("ReceiptRequest", Function.Enum.ReceiptRequest);
			protocol2TimApi.Add("PreAuthorization", Function.Enum.PreAuthorization);
			protocol2TimApi.Add("FinalizePurchase", Function.Enum.FinalizePurchase);
			protocol2TimApi.Add("InitTransaction", Function.Enum.InitTransaction);
			protocol2TimApi.Add("CloseReader", Function.Enum.CloseReader);
			protocol2TimApi.Add("OpenReader", Function.Enum.OpenReader);
			protocol2TimApi.Add("EjectCard", Function.Enum.EjectCard);
			protocol2TimApi.Add("OpenMaintenanceWindow", Function.Enum.OpenMaintenanceWindow);
			protocol2TimApi.Add("HoldCommit", Function.Enum.HoldCommit);
			protocol2TimApi.Add("CloseMaintenanceWindow", Function.Enum.CloseMaintenanceWindow);
			protocol2TimApi.Add("ActivateServiceMenu", Function.Enum.ActivateServiceMenu);
			protocol2TimApi.Add("BalanceInquiry", Function.Enum.BalanceInquiry);
			protocol2TimApi.Add("CashAdvance", Function.Enum.CashAdvance);
			protocol2TimApi.Add("PurchaseForcedAcceptance", Function.Enum.PurchaseForcedAcceptance);
			protocol2TimApi.Add("PurchaseWithCashback", Function.Enum.PurchaseWithCashback);
			protocol2TimApi.Add("PurchasePhoneAuthorized", Function.Enum.PurchasePhoneAuthorized);
			protocol2TimApi.Add("QueryLoyalty", Function.Enum.QueryLoyalty);
			protocol2TimApi.Add("BankingBalanceInquiry", Function.Enum.BankingBalanceInquiry);
			protocol2TimApi.Add("ClientIdentification", Function.Enum.ClientIdentification);
			protocol2TimApi.Add("Giro", Function.Enum.Giro);
			protocol2TimApi.Add("Combined", Function.Enum.Combined);
			protocol2TimApi.Add("AuthorizeCredit", Function.Enum.AuthorizeCredit);
			protocol2TimApi.Add("AuthorizeDeposit", Function.Enum.AuthorizeDeposit);
			protocol2TimApi.Add("OpenDialogMode", Function.Enum.OpenDialogMode);
			protocol2TimApi.Add("CloseDialogMode", Function.Enum.CloseDialogMode);
			protocol2TimApi.Add("ShowSignatureCapture", Function.Enum.ShowSignatureCapture);
			protocol2TimApi.Add("ShowDialog", Function.Enum.ShowDialog);
			protocol2TimApi.Add("TransmitLog", Function.Enum.TransmitLog);
			protocol2TimApi.Add("Screenshot", Function.Enum.Screenshot);
			protocol2TimApi.Add("Reservation", Function.Enum.Reservation);
			protocol2TimApi.Add("AdjustReservation", Function.Enum.AdjustReservation);
			protocol2TimApi.Add("CancelReservation", Function.Enum.CancelReservation);
			protocol2TimApi.Add("PurchaseReservation", Function.Enum.PurchaseReservation);
			protocol2TimApi.Add("LoadVoucher", Function.Enum.LoadVoucher);
			protocol2TimApi.Add("CollectPoints", Function.Enum.CollectPoints);
		}

		/// <summary>
		/// Throws KeyNotFoundException for Unknown or any unmapped member rather than returning a
		/// default; for a mapped member it returns its name, e.g. Enum.Purchase gives "Purchase".
		/// </summary>
		public static string convert(Enum value)
		{
			return timApi2Protocol[value];
		}

		/// <summary>
		/// Strict inverse of the other overload: an unmapped string, including "Unknown" or a case
		/// variant such as "PURCHASE", throws KeyNotFoundException, and null throws
		/// ArgumentNullException.
		/// </summary>
		public static Enum convert(string value)
		{
			return protocol2TimApi[value];
		}

		/// <summary>
		/// Tolerant lookup: "Purchase" gives Enum.Purchase, while "purchase" or "Refund" gives
		/// Enum.Unknown. Since no key maps to Unknown, a result of Unknown always means the name
		/// was not found. Null is still rejected, because ContainsKey throws ArgumentNullException.
		/// </summary>
		public static Enum convertIfValid(string value)
		{
			if (!protocol2TimApi.ContainsKey(value))
			{
				return Enum.Unknown;
			}
			return protocol2TimApi[value];
		}
	}
}

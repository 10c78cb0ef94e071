/*
 * Enumerations shared across the API; none sets explicit values, so each member's number is its
 * position counted from zero. Every enum here except ConnectionMode starts with Unknown, so a
 * field or array element left at its default reads as Unknown rather than as a real state. Several
 * enums reuse member names found in Function.Enum or in one another, but at different numbers, so
 * moving a value between two of these types must go by name, not by casting the integer. Adding a
 * member anywhere but the end renumbers every member after it.
 */
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Constants {
	/// <summary>
	/// Every member other than Unknown and StartReaderCleaning has a namesake in Function.Enum, but
	/// the numbers differ: Login is 1 here and 8 there.
	/// </summary>
	public enum AdminFunctions {
		Unknown,
		Login,
		Logout,
		Reconfig,
		Reboot,
		SoftwareUpdate,
		Activate,
		Deactivate,
		CounterRequest,
		Reconciliation,
		Balance,
		OpenDialogMode,
		CloseDialogMode,
		TransmitLog,
		StartReaderCleaning,
		DccRates,
		ChangeSettings,
		ReceiptRequest,
		CloseReader,
		OpenReader,
		EjectCard,
		OpenMaintenanceWindow,
		CloseMaintenanceWindow,
		ActivateServiceMenu
    }

    public enum BrandBarBrand
    {
        Unknown,
        Amex,       
        Bonuscard,
        Cash,
        Conforama,
        CoopMobile,
        Cup,
        Diners,
        DinerClub,
        Jcb,
        Lebara,
        LycaMobile,
        Maestro,
        MasterCard,
        MbudgetMc,
        Mcard,
        MediaMarkt,
        MyOne,
        Salt,
        Pharmacard,
        Phonecard,
        PostCard,
        PowerCard,
        Reka,
        Sunrise,
        SupercardPlus,
        Swisscom,
        Visa,
        VisaElectron,
        Vpay,
        WirCard,
        Yallo
    }


	public enum BrandMode {
		Unknown,
		All,
		Selected,
		Off
	}

	public enum CardReaderStatus {
		Unknown,
		CardReaderClosed,
		CardManuallyEntered,
		CardSwiped,
		CardNotRemoved,
		CardPresented,
		CardReaderEmpty,
		CardInserted,
		CardEjected
	}

	/// <summary>
	/// The only enum in this file whose first member is not Unknown, so an unset ConnectionMode
	/// reads as BROADCAST.
	/// </summary>
	public enum ConnectionMode {
		/// <summary>
		/// This mode is used in broadcast mode
		/// </summary>
		BROADCAST,
		/// <summary>
		/// This mode is used in fix IP mode
		/// </summary>
		ON_FIX_IP
	}

	public enum ConnectionStatus {
		Unknown,
		Disconnected,
		LoggedOut,
		LoggedIn
	}

	public enum CounterType {
		Unknown,
		Shift,
		Balance
	}

	public enum CurrencyType {
		Unknown,
		Local,
		Foreign,
		Dcc
	}

	public enum Cvm {
		Unknown,
		Pin,
		PinSignature,
		Signature,
		OnDevice,
		NoCvm
	}

	public enum DialogFunctions {
        Unknown,
        ShowSignatureCapture,
		ShowDialog
	}

	public enum EcrInfoType {
		Unknown,
		Os,
		EcrApplication,
		EftApi,
		EftModule
	}

	/// <summary>
	/// Shares nine member names with TransactionType, but the numbers part ways after
	/// PreAuthorization. CashAdvance is 5 here and 6 there, and 5 there is FinalizePurchase, so an
	/// integer cast quietly picks the wrong transaction.
	/// </summary>
	public enum FinancialTransactions {
		Unknown,
		Purchase,
		Credit,
		Reversal,
		PreAuthorization,
		CashAdvance,
		Commit,
		Rollback,
		Giro,
		Combined,
		AuthorizeCredit,
		AuthorizeDeposit,
		FinalizePurchase,
		Proceed,
        PurchaseForcedAcceptance,
        PurchaseWithCashback,
        PurchasePhoneAuthorized,
        LoadVoucher,
        CollectPoints
    }

	/// <summary>
	/// There is no Flags attribute, and values run from 0 to 11, so members cannot be combined
	/// bitwise: Retail | Unattended gives 3, which is AdvancedRetail.
	/// </summary>
	public enum Guides {
		Unknown,
		Retail,
		Unattended,
		AdvancedRetail,
		Banking,
		Petrol,
		Dialog,
		Remote,
		Gastro,
		Hospitality,
		ValueAddedServices,
		AustrianUseCases
	}

	public enum HardwareType {
		Unknown,
		Terminal,
		EftApplication,
		PinPad,
		ContactReader,
		ContactlessReader,
		MagStripeReader
	}

	public enum ImageFileFormat {
		Unknown,
		Jpeg,
		Png
	}

	public enum KernelType {
		Unknown,
		EmvContact,
		EntryPoint,
		Kernel1,
		Kernel2,
		Kernel3,
		Kernel4,
		Kernel5,
		Kernel6,
		Kernel7
	}

	public enum ManagementStatus {
		Unknown,
		Closed,
		Open,
		Dialog
	}

	public enum MerchantAction {
		Unknown,
		Signature,
		None
	}

	public enum MerchantOptionType {
		Unknown,
		AdditionalMerchantData,
		MultiAccountIndex,
		MultiContractIndex,
		MerchantTid
	}

	/// <summary>
	/// All six members besides Unknown have namesakes in Function.Enum at other numbers; Cancel,
	/// for example, is 1 here and 20 there.
	/// </summary>
	public enum NonFinancialTransactions {
		Unknown,
		Cancel,
		BalanceInquiry,
		ClientIdentification,
		InitTransaction,
		HoldCommit,
		QueryLoyalty
    }

	public enum PaymentProtocol {
		Unknown,
		Ep2,
		Ev,
		ValueMaster,
		v3cxml
	}

	public enum PosEntryMode {
		Unknown,
		Unspecified,
		Manual,
		MagStripeIncomplete,
		BarCode,
		Ocr,
		Icc,
		MagStripe,
		MagStripeFallback,
		MagStripeFallbackAgain,
		MagStripeFallbackIccFail,
		EmergencyDataEntry,
		Ecommerce,
		CtlessIcc,
		CtlessMagStrige
	}

	/// <summary>
	/// Despite the name, values are sequential and there is no Flags attribute, so SuppressHeader |
	/// SuppressSignature gives 1 | 2 = 3, which is SuppressEcrInfo; a set of flags needs a
	/// collection.
	/// </summary>
	public enum PrintFlag {
		Unknown,
		SuppressHeader,
		SuppressSignature,
		SuppressEcrInfo,
		SuppressEftInfo
	}

	public enum PrintFormat {
		Unknown,
		NoPrint,
		Normal,
		OnDevice,
		FieldsOnly
	}

	public enum ProcessingDisposition {
		Unknown,
		OnEcr,
		OnEft
	}

	public enum ProtocolLevel {
		Unknown,
		Galtedex2_2
	}

	/// <summary>
	/// This is a separate type from Comm.ProtocolTypes, whose members and numbers differ, so the
	/// two are not interchangeable by cast.
	/// </summary>
	public enum ProtocolType {
		Unknown,
		Galtedex
	}

	public enum Reason {
		Unknown,
		Ok,
		Corr,
		Stop,
		CardReader,
		AutoConfirm,
		Timeout,
		CodeOk,
		CodeNok
	}

	public enum ReceiptItemType {
		Unknown,
		ActId,
		AccPer,
		AcqId,
		Aid,
		Amount,
		AmountDcc,
		AmountOther,
		AuthCode,
		BrandName,
		Currency,
		CurrencyDcc,
		DccDisclaimer,
		Disclaimer,
		Exponent,
		ExponentDcc,
		MarkupDcc,
		MarkupExponentDcc,

		CardNumberPrintableMerchant,
		CardNumberPrintableCardholder,

		RateDcc,
		RateExponentDcc,
		TimeStampDate,
		TimeStampTime,
		TrmId,
		TrxRefNum,
		TrxSeqCnt,
		PosEntryMode,
		CardExpiryDate,
		CardNumberEnc,
		AmountSaldo,
		EcrSeqCounter
	}

	public enum ReceiptRequestType {
		Unknown,
		Reprint,
		List
	}

	public enum ReceiptType {
		Unknown,
		Purchase,
		Credit,
		Reversal
	}

	public enum Recipient {
		Unknown,
		Merchant,
		Cardholder,
		Both
	}

	/// <summary>
	/// Numbered independently of the GalteDexConstants.ResourceId constants: NoRechargeCard here is
	/// 12, while ID1000_NO_RECHARCHE_CARD is 1000, so one cannot be cast to the other.
	/// </summary>
	public enum ResourceId {
		Unknown,
		EnterMileage,
		EnterCarNumber,
		EnterDriverCode,
		EnterFleetId,
		SelectPump,
		SelectWashingStation,
		SelectProgram,
		SelectProduct,
		LoadCard,
		ReadCode,
		CheckCode,
		NoRechargeCard,
        ShowPhoneNumberWithAmount,
        EnterPhoneOrPrepaidNumber,
        PhoneNumberTooLong,
		PhoneNumberTooShort,
		EnterPhoneNumber,
		PleaseWait,
		ProcessingDeclined,
		ProcessingOk,
		RegisterCard,
		WelcomeCard,
		ShowPhoneNumber,
		
		// Banking use cases
		InterAccountTransfer,
		InterAccountTransferConfirmation,
		DisbursementFromAccount,
		DepositOwnAccount,

		EmptyDialog,
		PacketAcknowledgement,
		PinEntry

	}

	/// <summary>
	/// Ok is 1, not 0, so a zero-initialized result is Unknown, and a success test must compare
	/// against Ok rather than against the default.
	/// </summary>
	public enum ResultCode {
		Unknown,
		Ok,
		ApiCancelEcr,
		ApiInvalidAnswer,
		ApiDisabledFeature,
		ApiFunctionDisallowed,
		ApiPersistencyProblem,
		ApiConnectFailServer,
		ApiConnectFailTerminal,
		ApiConnectionLostServer,
		ApiConnectionLostTerminal,
		EthernetDisconnected,
		Rs232Disconnected,
		ApiTimeoutServer,
		ApiTimeoutTerminal,
		ServerInvalidAnswer,
		ServerInvalidRequest,
		ServerDisabledFeature,
		ServerPersistencyProblem,
		ServerConnectFailTerminal,
		ServerConnectionLostTerminal,
		ServerTimeoutTerminal,
		CcrUnavailable,
		McrUnavailable,
		NfcUnavailable,
		DisplayUnavailable,
		PinPadUnavailable,
		Rs232Unavailable,
		Rs232NotConfigured,
		CardReaderErrorCcr,
		CardReaderErrorMcr,
		CardReaderErrorNfc,
		CardErrorCcr,
		CardErrorMcr,
		CardErrorNfc,
		CardReadError,
		CardReadTimeout,
		CardInsertionTimeout,
		CardReaderKeysLost,
		CardReaderSecurityError,
		CardTimeout,
		CardNotReadable,
		CardInvalidData,
		PinPadSecurityError,
		PinPadTampered,
		PinPadKeysLost,
		CardholderStop,
		CardholderTimeout,
		CardRemoved,
		TimTimeoutEcr,
		TimConnectFailPaymentHost,
		TimConnectionLostPaymentHost,
		TimTimeoutAnswerRs232,
		TimCommunicationFailure,
		GaltedexGeneralError,
		GaltedexInvalidRequest,
		GaltedexWrongCashier,
		GaltedexWrongEcrId,
		GaltedexUnknownReferenceNumber,
		GaltedexWrongState,
		BusyOtherController,
		BusyMaintenance,
		RequestPending,
		GaltedexUnsupportedRequest,
		TrxNoCommonApplications,
		TrxLimitExceeded,
		TrxNoCommonCvm,
		DeclinedCvmFailed,
		TrxReferral,
		TrxInvalidAuthResponse,
		DeclinedGeneric,
		DeclinedSaldoTooLow,
		DeclinedWrongPin,
		DeclinedCardBlocked,
		DeclinedSecurityIssue,
		DeclinedUsageControl,
		DeclinedDoubleTransaction,
		DeclinedGenericFirstAc,
		DeclinedGenericSecondAc,
		TrxCommitTimeout,
		TrxRollbackImpossible,
		CashbackAmountTooLow,
		CashbackAmountTooHigh,
		BasketDeclined,
		NoTrxInGroupExceeded
	}

	public enum SecurityStatus {
		Unknown,
		Disabled,
		Active,
		Tampered
	}

	public enum SettingType {
		Unknown,
		DisplayBrightness,
		DisplayContrast,
		KeypadTones,
		AlertTones,
		Language
	}

	public enum SleepModeStatus {
		Unknown,
		EnteringSleep,
		WakingUp
	}

	/// <summary>
	/// The order differs from Function.Enum even among the first entries: FeatureRequest is 1 and
	/// TerminalStatus 2 here, the reverse there.
	/// </summary>
	public enum StatusFunctions {
		Unknown,
		FeatureRequest,
		TerminalStatus,
		SystemInformation,
		ApplicationInformation,
		HardwareInformation,
		KeepAlive,
		LicenseChanged
	}

    public enum Theme
    {
        Unknown,
        Solvefen,
        SwissPost
    }

    public enum TransactionStatus {
		Unknown,
		Busy,
		Idle,
		WaitForCard,
		ReadingCard,
		ApplicationSelection,
		WaitForProceed,
		DccSelection,
		EnterTip,
		PinEntry,
		SignatureCapture,
		Processing,
		WaitForCommit
	}

	/// <summary>
	/// Every member has a same-named member in FinancialTransactions, but from FinalizePurchase
	/// onward the numbers differ.
	/// </summary>
	public enum TransactionType {
		Unknown,
		Purchase,
		Credit,
		Reversal,
		PreAuthorization,
		FinalizePurchase,
		CashAdvance,
        PurchaseForcedAcceptance,
        PurchaseWithCashback,
        PurchasePhoneAuthorized
    }

	public enum UpdateStatus {
		Unknown,
		UpToDate,
		RunningNoReboot,
		RunningReboot
	}
}

namespace SOLVEFEN.TimApi {
	/// <summary>
	/// Const values are copied into calling code at compile time, so changing one takes effect in
	/// callers only after they are rebuilt.
	/// </summary>
	public static class GalteDexConstants {
		/// <summary>
		/// You should normally set to this value when you don't want to set any timeout.
		/// If the payment application exceeds timeout, a TimTimoutEcr error will appear.
		/// </summary>
		public const int INFINITE_TIMEOUT = -1;
		/// <summary>
		/// Resource numbers run from 1000 to 1017 without gaps. They are not the ordinals of the
		/// Constants.ResourceId enum, where NoRechargeCard is 12, so map between them by name.
		/// </summary>
		public static class ResourceId {
			public const int ID1000_NO_RECHARCHE_CARD = 1000;
			public const int ID1001_PHONE_NUMBER_AND_AMOUNT = 1001;
			public const int ID1002_PLEASE_ENTER_PHONE_NUMBER_OR_SWIPE_CARD = 1002;
			public const int ID1003_PHONE_NUMBER_TOO_LONG = 1003;
			public const int ID1004_PHONE_NUMBER_TOO_SHORT = 1004;
			public const int ID1005_PLEASE_ENTER_PHONE_NUMBER = 1005;
			public const int ID1006_PLEASE_WAIT = 1006;
			public const int ID1007_PROCESSING_FAILED = 1007;
			public const int ID1008_PROCESSING_OK = 1008;
			public const int ID1009_REGISTER_CARD = 1009;
			public const int ID1010_WELCOME_CARD_PLEASE = 1010;
			public const int ID1011_YOUR_PHONE_NUMBER_IS = 1011;
			public const int ID1012_FROM_ACCOUNT_TO_ACCOUNT = 1012;
			public const int ID1013_FROM_ACCOUNT_TO_ACCOUNT_WITH_SALDO = 1013;
			public const int ID1014_REQUEST_OK_FOR_DEBIT_ACCOUNT = 1014;
			public const int ID1015_REQUEST_OK_FOR_CREDIT_ACCOUNT = 1015;
			public const int ID1016_CONFIRM_RECEIPT = 1016;
			public const int ID1017_CONFIRM_RECEIPT_WITH_TEXT = 1017;
		}
	}
}

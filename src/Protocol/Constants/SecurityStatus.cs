using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
	/// <summary>
	/// Two-way mapping between SecurityStatus values and attribute strings. A new status needs an
	/// entry in both dictionaries.
	/// </summary>
	public static class SecurityStatus
	{
		private static Dictionary<SOLVEFEN.TimApi.Constants.SecurityStatus, string> timApi2Protocol;
		private static Dictionary<string, SOLVEFEN.TimApi.Constants.SecurityStatus> protocol2TimApi;

		/// <summary>
		/// Converts from SOLVEFEN.TimApi.Constants.SecurityStatus
		/// to a String that can be used in Message attributes.
		/// </summary>
		public static string convert(SOLVEFEN.TimApi.Constants.SecurityStatus value)
		{
			// Only Disabled, Active and Tampered are registered. Unknown and any other value throw
			// KeyNotFoundException.
			return timApi2Protocol[value];
		}

		/// <summary>
		/// Converts a String into a SOLVEFEN.TimApi.Constants.SecurityStatus
		/// constant.
		/// </summary>
		public static SOLVEFEN.TimApi.Constants.SecurityStatus convert(string value)
		{
			// Lookup is case-sensitive. Text not registered below throws instead of yielding
			// Unknown, and null throws ArgumentNullException.
			return protocol2TimApi[value];
		}

		/// <summary>
		/// Converts a String into a SOLVEFEN.TimApi.Constants.SecurityStatus
		/// constant. If the string is unknown, it will instead return the 
		/// constant 'Unknown'.
		/// </summary>
		public static SOLVEFEN.TimApi.Constants.SecurityStatus convertIfValid(string value)
		{
			// A null argument is not caught here and still throws ArgumentNullException.
			if (!protocol2TimApi.ContainsKey(value))
			{
				return SOLVEFEN.TimApi.Constants.SecurityStatus.Unknown;
			}
			return protocol2TimApi[value];
		}

		static SecurityStatus()
		{
			timApi2Protocol = new Dictionary<SOLVEFEN.TimApi.Constants.SecurityStatus, string>();
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.SecurityStatus.Disabled, "Disabled");
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.SecurityStatus.Active, "Active");
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.SecurityStatus.Tampered, "Tampered");

			protocol2TimApi = new Dictionary<string, SOLVEFEN.TimApi.Constants.SecurityStatus>();
			protocol2TimApi.Add("Disabled", SOLVEFEN.TimApi.Constants.SecurityStatus.Disabled);
			protocol2TimApi.Add("Active", SOLVEFEN.TimApi.Constants.SecurityStatus.Active);
			protocol2TimApi.Add("Tampered", SOLVEFEN.TimApi.Constants.SecurityStatus.Tampered);
		}
	}
}

using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
	/// <summary>
	/// Two-way mapping for SleepModeStatus. Only EnteringSleep and WakingUp are registered, and
	/// both dictionaries must list the same pairs.
	/// </summary>
	public static class SleepModeStatus
	{
		private static Dictionary<SOLVEFEN.TimApi.Constants.SleepModeStatus, string> timApi2Protocol;
		private static Dictionary<string, SOLVEFEN.TimApi.Constants.SleepModeStatus> protocol2TimApi;

		/// <summary>
		/// Converts from SOLVEFEN.TimApi.Constants.SleepModeStatus
		/// to a String that can be used in Message attributes.
		/// </summary>
		public static string convert(SOLVEFEN.TimApi.Constants.SleepModeStatus value)
		{
			// Unknown has no string form here, so converting it throws KeyNotFoundException.
			return timApi2Protocol[value];
		}

		/// <summary>
		/// Converts a String into a SOLVEFEN.TimApi.Constants.SleepModeStatus
		/// constant.
		/// </summary>
		public static SOLVEFEN.TimApi.Constants.SleepModeStatus convert(string value)
		{
			// Case-sensitive. Unlisted text throws KeyNotFoundException and null throws
			// ArgumentNullException, so use convertIfValid for untrusted input.
			return protocol2TimApi[value];
		}

		/// <summary>
		/// Converts a String into a SOLVEFEN.TimApi.Constants.SleepModeStatus
		/// constant. If the string is unknown, it will instead return the 
		/// constant 'Unknown'.
		/// </summary>
		public static SOLVEFEN.TimApi.Constants.SleepModeStatus convertIfValid(string value)
		{
			// Null is not covered by this check and still throws.
			if (!protocol2TimApi.ContainsKey(value))
			{
				return SOLVEFEN.TimApi.Constants.SleepModeStatus.Unknown;
			}
			return protocol2TimApi[value];
		}

		static SleepModeStatus()
		{
			timApi2Protocol = new Dictionary<SOLVEFEN.TimApi.Constants.SleepModeStatus, string>();
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.SleepModeStatus.EnteringSleep, "EnteringSleep");
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.SleepModeStatus.WakingUp, "WakingUp");

			protocol2TimApi = new Dictionary<string, SOLVEFEN.TimApi.Constants.SleepModeStatus>();
			protocol2TimApi.Add("EnteringSleep", SOLVEFEN.TimApi.Constants.SleepModeStatus.EnteringSleep);
			protocol2TimApi.Add("WakingUp", SOLVEFEN.TimApi.Constants.SleepModeStatus.WakingUp);
		}
	}
}

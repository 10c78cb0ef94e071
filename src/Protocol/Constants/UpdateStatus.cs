/*
 * Converts the software update status enum to and from the strings used in protocol messages. The
 * three mapped members, UpToDate, RunningNoReboot and RunningReboot, are spelled as their names.
 */
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
	public static class UpdateStatus
	{
		/// <summary>
		/// Both maps are filled once by the static constructor and only read afterwards, so a new
		/// status needs a matching pair of entries in both.
		/// </summary>
		private static Dictionary<SOLVEFEN.TimApi.Constants.UpdateStatus, string> timApi2Protocol = new Dictionary<SOLVEFEN.TimApi.Constants.UpdateStatus, string>();
		private static Dictionary<string, SOLVEFEN.TimApi.Constants.UpdateStatus> protocol2TimApi = new Dictionary<string, SOLVEFEN.TimApi.Constants.UpdateStatus>();

		static UpdateStatus()
		{
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.UpdateStatus.UpToDate, "UpToDate");
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.UpdateStatus.RunningNoReboot, "RunningNoReboot");
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.UpdateStatus.RunningReboot, "RunningReboot");

			protocol2TimApi.Add("UpToDate", SOLVEFEN.TimApi.Constants.UpdateStatus.UpToDate);
			protocol2TimApi.Add("RunningNoReboot", SOLVEFEN.TimApi.Constants.UpdateStatus.RunningNoReboot);
			protocol2TimApi.Add("RunningReboot", SOLVEFEN.TimApi.Constants.UpdateStatus.RunningReboot);
		}

		public static string convert(SOLVEFEN.TimApi.Constants.UpdateStatus value)
		{
			return timApi2Protocol[value];
		}

		public static SOLVEFEN.TimApi.Constants.UpdateStatus convert(string value)
		{
			return protocol2TimApi[value];
		}

		/// <summary>
		/// Falls back to UpdateStatus.Unknown for any unmapped string, where the plain convert
		/// overload throws KeyNotFoundException for the same input.
		/// </summary>
		public static SOLVEFEN.TimApi.Constants.UpdateStatus convertIfValid(string value)
		{
			if (!protocol2TimApi.ContainsKey(value))
			{
				return SOLVEFEN.TimApi.Constants.UpdateStatus.Unknown;
			}
			return protocol2TimApi[value];
		}

	}
}

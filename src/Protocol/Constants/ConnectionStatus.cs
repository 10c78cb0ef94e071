/*
 * Translates the connection status enum to and from the strings used in the protocol. Two lookup
 * tables, one for each direction, are filled once by the static constructor. convert throws for
 * any unmapped value, while convertIfValid turns an unknown string into Unknown.
 */
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
	/// <summary>
	/// Values for Constants.ConnectionStatus
	/// </summary>
	public static class ConnectionStatus
	{
		// Static constructor sets up the conversion table
		static ConnectionStatus() {
			// TimApi2Protocol
				timApi2Protocol.Add(TimApi.Constants.ConnectionStatus.Disconnected, "Disconnected");
				timApi2Protocol.Add(TimApi.Constants.ConnectionStatus.LoggedOut, "LoggedOut");
				timApi2Protocol.Add(TimApi.Constants.ConnectionStatus.LoggedIn, "LoggedIn");
			// Protocol2TimApi
				protocol2TimApi.Add("Disconnected", TimApi.Constants.ConnectionStatus.Disconnected);
				protocol2TimApi.Add("LoggedOut", TimApi.Constants.ConnectionStatus.LoggedOut);
				protocol2TimApi.Add("LoggedIn", TimApi.Constants.ConnectionStatus.LoggedIn);
		}

		/// <summary>
		/// Static field initializers run before the static constructor body, so both dictionaries
		/// exist when the Add calls run even though they are declared below it.
		/// </summary>
		private static Dictionary<TimApi.Constants.ConnectionStatus, string> timApi2Protocol = new Dictionary<TimApi.Constants.ConnectionStatus, string>();
		private static Dictionary<string, TimApi.Constants.ConnectionStatus> protocol2TimApi = new Dictionary<string, TimApi.Constants.ConnectionStatus>();

		public static string convert(TimApi.Constants.ConnectionStatus value) {
			return timApi2Protocol[value];
		}

		public static TimApi.Constants.ConnectionStatus convert(string value) {
			return protocol2TimApi[value];
		}

		public static TimApi.Constants.ConnectionStatus convertIfValid(string value) {
			// Only this overload tolerates unmapped input: "Busy" returns Unknown instead of
			// throwing KeyNotFoundException, but a null string still throws from ContainsKey.
			if (! protocol2TimApi.ContainsKey(value)) {
				return TimApi.Constants.ConnectionStatus.Unknown;
			}
			return protocol2TimApi[value];
		}
	}
}

/*
 * Maps the function group enum to and from the exact strings carried in protocol messages, using
 * two mirrored dictionaries that the static constructor fills once.
 */
using System;
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
	public static class FunctionGroup
	{
		public enum Enum
		{
			/// <summary>
			/// Has no protocol string, so convert(Enum.Unknown) throws KeyNotFoundException; it
			/// only comes back from convertIfValid for an unrecognised string.
			/// </summary>
			Unknown,
			Status,
			Admin,
			FinTransaction,
			NonFinTransaction,
			Dialog,
			Remote
		}

		private static Dictionary<Enum, string> timApi2Protocol = new Dictionary<Enum, string>();
		private static Dictionary<string, Enum> protocol2TimApi = new Dictionary<string, Enum>();

		static FunctionGroup()
		{
			timApi2Protocol.Add(Enum.Status, "Status");
			timApi2Protocol.Add(Enum.Admin, "Admin");
			timApi2Protocol.Add(Enum.FinTransaction, "FinTransaction");
			timApi2Protocol.Add(Enum.NonFinTransaction, "NonFinTransaction");
			timApi2Protocol.Add(Enum.Dialog, "Dialog");
			timApi2Protocol.Add(Enum.Remote, "Remote");

			protocol2TimApi.Add("Status", Enum.Status);
			protocol2TimApi.Add("Admin", Enum.Admin);
			protocol2TimApi.Add("FinTransaction", Enum.FinTransaction);
			protocol2TimApi.Add("NonFinTransaction", Enum.NonFinTransaction);
			protocol2TimApi.Add("Dialog", Enum.Dialog);
			protocol2TimApi.Add("Remote", Enum.Remote);
		}

		public static string convert(Enum value)
		{
			return timApi2Protocol[value];
		}

		public static Enum convert(string value)
		{
			return protocol2TimApi[value];
		}

		/// <summary>
		/// Lenient lookup for received text: any unmatched string, including one in a different
		/// letter case such as "status", returns Unknown instead of throwing. A null string still
		/// throws from ContainsKey.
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

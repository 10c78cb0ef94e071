/*
 * Converts the library's protocol level enum to the integer level used in the protocol, and back.
 * Only one pair is mapped, Galtedex2_2 to 3, and it is set up in the static constructor.
 */
using SOLVEFEN.TimApi.Constants;
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
	public static class ProtocolLevel
	{
		private static Dictionary<SOLVEFEN.TimApi.Constants.ProtocolLevel, int> timApi2Protocol;
		private static Dictionary<int, SOLVEFEN.TimApi.Constants.ProtocolLevel> protocol2TimApi;

		/// <summary>
		/// Any level other than Galtedex2_2, for example Unknown, throws KeyNotFoundException.
		/// </summary>
		public static int convert(SOLVEFEN.TimApi.Constants.ProtocolLevel value)
		{
			return timApi2Protocol[value];
		}

		public static SOLVEFEN.TimApi.Constants.ProtocolLevel convert(int value)
		{
			return protocol2TimApi[value];
		}

		/// <summary>
		/// Any number other than 3, for example 2, gives Unknown, whereas convert(int) would throw.
		/// </summary>
		public static SOLVEFEN.TimApi.Constants.ProtocolLevel convertIfValid(int value)
		{
			if (!protocol2TimApi.ContainsKey(value))
			{
				return SOLVEFEN.TimApi.Constants.ProtocolLevel.Unknown;
			}
			return protocol2TimApi[value];
		}

		static ProtocolLevel()
		{
			timApi2Protocol = new Dictionary<SOLVEFEN.TimApi.Constants.ProtocolLevel, int>();
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ProtocolLevel.Galtedex2_2, 3);
			protocol2TimApi = new Dictionary<int, SOLVEFEN.TimApi.Constants.ProtocolLevel>();
			protocol2TimApi.Add(3, SOLVEFEN.TimApi.Constants.ProtocolLevel.Galtedex2_2);
		}
	}
}

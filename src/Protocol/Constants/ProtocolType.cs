/*
 * Converts the library's protocol type enum to the integer used in the protocol, and back. Only
 * one pair is mapped, Galtedex to 1, and it is set up in the static constructor.
 */
using SOLVEFEN.TimApi.Constants;
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
	public static class ProtocolType
	{
		private static Dictionary<SOLVEFEN.TimApi.Constants.ProtocolType, int> timApi2Protocol;
		private static Dictionary<int, SOLVEFEN.TimApi.Constants.ProtocolType> protocol2TimApi;

		/// <summary>
		/// Any type other than Galtedex, for example Unknown, throws KeyNotFoundException.
		/// </summary>
		public static int convert(SOLVEFEN.TimApi.Constants.ProtocolType value)
		{
			return timApi2Protocol[value];
		}

		public static SOLVEFEN.TimApi.Constants.ProtocolType convert(int value)
		{
			return protocol2TimApi[value];
		}

		/// <summary>
		/// Any number other than 1, for example 0, gives Unknown, whereas convert(int) would throw.
		/// </summary>
		public static SOLVEFEN.TimApi.Constants.ProtocolType convertIfValid(int value)
		{
			if (!protocol2TimApi.ContainsKey(value))
			{
				return SOLVEFEN.TimApi.Constants.ProtocolType.Unknown;
			}
			return protocol2TimApi[value];
		}

		static ProtocolType()
		{
			timApi2Protocol = new Dictionary<SOLVEFEN.TimApi.Constants.ProtocolType, int>();
			timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.ProtocolType.Galtedex, 1);
			protocol2TimApi = new Dictionary<int, SOLVEFEN.TimApi.Constants.ProtocolType>();
			protocol2TimApi.Add(1, SOLVEFEN.TimApi.Constants.ProtocolType.Galtedex);
		}
	}
}

/*
 * Performs the same two-way conversion as the admin-function tables, for the four
 * receipt-suppression flags, which take bits 1, 2, 4 and 8 of the protocol mask.
 */
using System; using System.Collections.Generic; namespace SOLVEFEN.TimApi.Protocol.Constants {
public static class PrintFlag {
	private static Dictionary<TimApi.Constants.PrintFlag, int> timApi2Protocol;
	private static Dictionary<int, TimApi.Constants.PrintFlag> protocol2TimApi;
	/// <summary>
	/// OR-combines the flag bits, so SuppressHeader plus SuppressEftInfo gives 1 | 8 = 9 and an
	/// empty list gives 0; a flag with no entry throws KeyNotFoundException.
	/// </summary>
	public static int convert(List<TimApi.Constants.PrintFlag> value) {
		int result = 0;
		foreach(TimApi.Constants.PrintFlag flag in value) {
			result |= timApi2Protocol[flag];
		}
		return result;
	}
	/// <summary>
	/// Bits with no entry match nothing and are dropped, so 25 (16 + 8 + 1) decodes to
	/// SuppressHeader and SuppressEftInfo only.
	/// </summary>
	public static List<TimApi.Constants.PrintFlag> convert(int value) {
		List<TimApi.Constants.PrintFlag> result = new List<TimApi.Constants.PrintFlag>();
		foreach(KeyValuePair<int, TimApi.Constants.PrintFlag> en in protocol2TimApi) {
			if ((value & en.Key) != 0) { result.Add(en.Value); }
		}
		return result;
	}
	static PrintFlag() {
		timApi2Protocol = new Dictionary<TimApi.Constants.PrintFlag, int>();
		timApi2Protocol.Add(TimApi.Constants.PrintFlag.SuppressHeader, 1);
		timApi2Protocol.Add(TimApi.Constants.PrintFlag.SuppressSignature, 2);
		timApi2Protocol.Add(TimApi.Constants.PrintFlag.SuppressEcrInfo, 4);
		timApi2Protocol.Add(TimApi.Constants.PrintFlag.SuppressEftInfo, 8);
		protocol2TimApi = new Dictionary<int, TimApi.Constants.PrintFlag>();
		protocol2TimApi.Add(1, TimApi.Constants.PrintFlag.SuppressHeader);
		protocol2TimApi.Add(2, TimApi.Constants.PrintFlag.SuppressSignature);
		protocol2TimApi.Add(4, TimApi.Constants.PrintFlag.SuppressEcrInfo);
		protocol2TimApi.Add(8, TimApi.Constants.PrintFlag.SuppressEftInfo);
	}
}
} // end namespace

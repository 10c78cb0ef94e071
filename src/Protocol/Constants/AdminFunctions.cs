/*
 * Translates between a list of TimApi.Constants.AdminFunctions values and the single integer bit
 * mask used on the protocol side, with each function owning one power-of-two bit from 1 up to
 * 4194304. Two static dictionaries hold the mapping in both directions, and the static constructor
 * fills both once, before either convert overload first runs. Encoding ORs each flag's bit into an
 * int, and decoding tests every known bit against the mask and collects the matching functions, so
 * the pair round-trips any set of mapped flags.
 */
using System; using System.Collections.Generic; namespace SOLVEFEN.TimApi.Protocol.Constants {
public static class AdminFunctions {
	/// <summary>
	/// Function-to-bit table read by the encoding overload; it must hold the same pairs as
	/// protocol2TimApi in reverse, or a flag could encode to a bit that decodes to something else
	/// or to nothing.
	/// </summary>
	private static Dictionary<TimApi.Constants.AdminFunctions, int> timApi2Protocol;
	private static Dictionary<int, TimApi.Constants.AdminFunctions> protocol2TimApi;
	/// <summary>
	/// Builds the mask by OR-ing bits, so duplicates in the list add nothing and an empty list
	/// gives 0. For example, Login and Reboot give 1 | 8 = 9. A flag with no entry in
	/// timApi2Protocol makes the indexer throw KeyNotFoundException.
	/// </summary>
	public static int convert(List<TimApi.Constants.AdminFunctions> value) {
		int result = 0;
		foreach(TimApi.Constants.AdminFunctions flag in value) {
			result |= timApi2Protocol[flag];
		}
		return result;
	}
	/// <summary>
	/// Checks the mask against every bit in protocol2TimApi; bits with no entry are ignored, and 0
	/// yields an empty list. For example, 9 matches 1 and 8, giving Login and Reboot.
	/// </summary>
	public static List<TimApi.Constants.AdminFunctions> convert(int value) {
		List<TimApi.Constants.AdminFunctions> result = new List<TimApi.Constants.AdminFunctions>();
		foreach(KeyValuePair<int, TimApi.Constants.AdminFunctions> en in protocol2TimApi) {
			if ((value & en.Key) != 0) { result.Add(en.Value); }
		}
		return result;
	}
	/// <summary>
	/// Each bit appears once per table, and Dictionary.Add throws on a repeated key, so a new
	/// function needs an unused bit added to both tables.
	/// </summary>
	static AdminFunctions() {
		timApi2Protocol = new Dictionary<TimApi.Constants.AdminFunctions, int>();
		timApi2Protocol.Add(TimApi.Constants.AdminFunctions.Login, 1);
		timApi2Protocol.Add(TimApi.Constants.AdminFunctions.Logout, 2);
		timApi2Protocol.Add(TimApi.Constants.AdminFunctions.Reconfig, 4);
		timApi2Protocol.Add(TimApi.Constants.AdminFunctions.Reboot, 8);
		timApi2Protocol.Add(TimApi.Constants.AdminFunctions.SoftwareUpdate, 16);
		timApi2Protocol.Add(TimApi.Constants.AdminFunctions.Activate, 32);
		timApi2Protocol.Add(TimApi.Constants.AdminFunctions.Deactivate, 64);
		timApi2Protocol.Add(TimApi.Constants.AdminFunctions.CounterRequest, 128);
		timApi2Protocol.Add(TimApi.Constants.AdminFunctions.Reconciliation, 256);
		timApi2Protocol.Add(TimApi.Constants.AdminFunctions.Balance, 512);
		timApi2Protocol.Add(TimApi.Constants.AdminFunctions.OpenDialogMode, 1024);
		timApi2Protocol.Add(TimApi.Constants.AdminFunctions.CloseDialogMode, 2048);
		timApi2Protocol.Add(TimApi.Constants.AdminFunctions.TransmitLog, 4096);
		timApi2Protocol.Add(TimApi.Constants.AdminFunctions.StartReaderCleaning, 8192);
		timApi2Protocol.Add(TimApi.Constants.AdminFunctions.DccRates, 16384);
		timApi2Protocol.Add(TimApi.Constants.AdminFunctions.ChangeSettings, 32768);
		timApi2Protocol.Add(TimApi.Constants.AdminFunctions.ReceiptRequest, 65536);
		timApi2Protocol.Add(TimApi.Constants.AdminFunctions.CloseReader, 131072);
		timApi2Protocol.Add(TimApi.Constants.AdminFunctions.OpenReader, 262144);
		timApi2Protocol.Add(TimApi.Constants.AdminFunctions.EjectCard, 524288);
		timApi2Protocol.Add(TimApi.Constants.AdminFunctions.OpenMaintenanceWindow, 1048576);
		timApi2Protocol.Add(TimApi.Constants.AdminFunctions.CloseMaintenanceWindow, 2097152);
		timApi2Protocol.Add(TimApi.Constants.AdminFunctions.ActivateServiceMenu, 4194304);
		protocol2TimApi = new Dictionary<int, TimApi.Constants.AdminFunctions>();
		protocol2TimApi.Add(1, TimApi.Constants.AdminFunctions.Login);
		protocol2TimApi.Add(2, TimApi.Constants.AdminFunctions.Logout);
		protocol2TimApi.Add(4, TimApi.Constants.AdminFunctions.Reconfig);
		protocol2TimApi.Add(8, TimApi.Constants.AdminFunctions.Reboot);
		protocol2TimApi.Add(16, TimApi.Constants.AdminFunctions.SoftwareUpdate);
		protocol2TimApi.Add(32, TimApi.Constants.AdminFunctions.Activate);
		protocol2TimApi.Add(64, TimApi.Constants.AdminFunctions.Deactivate);
		protocol2TimApi.Add(128, TimApi.Constants.AdminFunctions.CounterRequest);
		protocol2TimApi.Add(256, TimApi.Constants.AdminFunctions.Reconciliation);
		protocol2TimApi.Add(512, TimApi.Constants.AdminFunctions.Balance);
		protocol2TimApi.Add(1024, TimApi.Constants.AdminFunctions.OpenDialogMode);
		protocol2TimApi.Add(2048, TimApi.Constants.AdminFunctions.CloseDialogMode);
		protocol2TimApi.Add(4096, TimApi.Constants.AdminFunctions.TransmitLog);
		protocol2TimApi.Add(8192, TimApi.Constants.AdminFunctions.StartReaderCleaning);
		protocol2TimApi.Add(16384, TimApi.Constants.AdminFunctions.DccRates);
		protocol2TimApi.Add(32768, TimApi.Constants.AdminFunctions.ChangeSettings);
		protocol2TimApi.Add(65536, TimApi.Constants.AdminFunctions.ReceiptRequest);
		protocol2TimApi.Add(131072, TimApi.Constants.AdminFunctions.CloseReader);
		protocol2TimApi.Add(262144, TimApi.Constants.AdminFunctions.OpenReader);
		protocol2TimApi.Add(524288, TimApi.Constants.AdminFunctions.EjectCard);
		protocol2TimApi.Add(1048576, TimApi.Constants.AdminFunctions.OpenMaintenanceWindow);
		protocol2TimApi.Add(2097152, TimApi.Constants.AdminFunctions.CloseMaintenanceWindow);
		protocol2TimApi.Add(4194304, TimApi.Constants.AdminFunctions.ActivateServiceMenu);
	}
}
} // end namespace

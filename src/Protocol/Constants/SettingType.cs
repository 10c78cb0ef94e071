/*
 * Maps each of five setting types to a protocol string of the same name and back again. Two
 * dictionaries, one for each direction, are filled once in the static constructor. convert throws
 * on any unmapped key, while convertIfValid falls back to Unknown for an unrecognised string.
 */
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
	/// <summary>
	/// Values for Constants.SettingType
	/// </summary>
	public static class SettingType
	{
		// Static constructor sets up the conversion table
		static SettingType() {
			// TimApi2Protocol
				timApi2Protocol.Add(TimApi.Constants.SettingType.DisplayBrightness, "DisplayBrightness");
				timApi2Protocol.Add(TimApi.Constants.SettingType.DisplayContrast, "DisplayContrast");
				timApi2Protocol.Add(TimApi.Constants.SettingType.KeypadTones, "KeypadTones");
				timApi2Protocol.Add(TimApi.Constants.SettingType.AlertTones, "AlertTones");
				timApi2Protocol.Add(TimApi.Constants.SettingType.Language, "Language");
			// Protocol2TimApi
				protocol2TimApi.Add("DisplayBrightness", TimApi.Constants.SettingType.DisplayBrightness);
				protocol2TimApi.Add("DisplayContrast", TimApi.Constants.SettingType.DisplayContrast);
				protocol2TimApi.Add("KeypadTones", TimApi.Constants.SettingType.KeypadTones);
				protocol2TimApi.Add("AlertTones", TimApi.Constants.SettingType.AlertTones);
				protocol2TimApi.Add("Language", TimApi.Constants.SettingType.Language);
		}

		/// <summary>
		/// These initializers run before the static constructor body, so the tables are ready for
		/// its Add calls; a duplicate key there would throw ArgumentException.
		/// </summary>
		private static Dictionary<TimApi.Constants.SettingType, string> timApi2Protocol = new Dictionary<TimApi.Constants.SettingType, string>();
		private static Dictionary<string, TimApi.Constants.SettingType> protocol2TimApi = new Dictionary<string, TimApi.Constants.SettingType>();

		/// <summary>
		/// Throws KeyNotFoundException for any enum value that has no entry, such as Unknown, which
		/// is never added.
		/// </summary>
		public static string convert(TimApi.Constants.SettingType value) {
			return timApi2Protocol[value];
		}

		public static TimApi.Constants.SettingType convert(string value) {
			return protocol2TimApi[value];
		}

		public static TimApi.Constants.SettingType convertIfValid(string value) {
			// An unrecognised string such as "Volume" yields Unknown instead of an exception; a
			// null string still throws from ContainsKey.
			if (! protocol2TimApi.ContainsKey(value)) {
				return TimApi.Constants.SettingType.Unknown;
			}
			return protocol2TimApi[value];
		}
	}
}

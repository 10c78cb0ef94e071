/*
 * Translates feature identifiers between the library's FeatureType.Enum and the colon-separated
 * strings used on the protocol side, in both directions. Two static dictionaries hold the pairs,
 * one per direction, and both are filled before the class is first used. convert(Enum) reads the
 * first table, while convert(String) and convertIfValid(String) read the second. The strict
 * overloads throw on an unmapped key, and convertIfValid falls back to Enum.Unknown. The tables
 * are separate literals, so a pair added to one has to be mirrored in the other by hand.
 */
using System;
using System.Collections.Generic;
using E = SOLVEFEN.TimApi.Constants;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
    public static class FeatureType
    {
        /// <summary>
        /// Feature values known to the library, grouped by the prefix their protocol string
        /// carries: galtedex, pay, pp:ep2 and hw.
        /// </summary>
        public enum Enum
        {
            /// <summary>
            /// Unknown is the first member and therefore the enum default of 0. It has no entry in
            /// either dictionary, so it only serves as the fallback result of convertIfValid, and
            /// passing it to convert(Enum) throws.
            /// </summary>
            Unknown,
            GaltedexGuides,
            GaltedexProtocolLevel,
            GaltedexStatusFunctions,
            GaltedexAdminFunctions,
            GaltedexFinancialTransactions,
            GaltedexNonFinancialTransactions,
            GaltedexRemoteFunctions,
            GaltedexDialogFunctions,
            GaltedexAutoCommit,
            GaltedexAutoShiftManagement,
            GaltedexAutoShutterManagement,
            GaltedexSleepTimer,
            GaltedexSwUpdateInformation,

            /// <summary>
            /// PaymentDcc through PaymentPartialCommit map to strings under the "pay:" prefix.
            /// </summary>
            PaymentDcc,
            PaymentDeclinedReceipts,
            PaymentPartialApproval,
            PaymentPartialCommit,

            /// <summary>
            /// The Ep2 members map to strings under the "pp:ep2:" prefix.
            /// </summary>
            Ep2Available,
            Ep2Dcc,
            Ep2DeclinedReceipts,
            Ep2MultiAccountSelection,
            Ep2MultiContractSelection,

            /// <summary>
            /// The Hardware members map to strings under "hw:", with further colon-separated levels
            /// below it.
            /// </summary>
            HardwarePrinterInstalled,
            HardwareDisplayCardholderInstalled,
            HardwareDisplayMerchantInstalled,
            HardwareSettingDisplayBrightness,
            HardwareSettingDisplayContrast,
            HardwareSettingTonesAlert,
            HardwareSettingTonesKeypad,
        }

        /// <summary>
        /// Enum-to-string table read by convert(Enum). Every member except Unknown has one entry,
        /// and each string is the feature name prefixed with its group; for example,
        /// HardwareDisplayCardholderInstalled becomes "hw:Display:Cardholder:Installed".
        /// </summary>
        private static Dictionary<FeatureType.Enum, String> timApi2Protocol = new Dictionary<FeatureType.Enum, string>()
        {
            { FeatureType.Enum.GaltedexGuides, "galtedex:Guides"},
            { FeatureType.Enum.GaltedexProtocolLevel, "galtedex:ProtocolLevel"},
            { FeatureType.Enum.GaltedexStatusFunctions, "galtedex:StatusFunctions"},
            { FeatureType.Enum.GaltedexAdminFunctions, "galtedex:AdminFunctions"},
            { FeatureType.Enum.GaltedexFinancialTransactions, "galtedex:FinancialTransactions"},
            { FeatureType.Enum.GaltedexNonFinancialTransactions, "galtedex:NonFinancialTransactions"},
            { FeatureType.Enum.GaltedexRemoteFunctions, "galtedex:RemoteFunctions"},
            { FeatureType.Enum.GaltedexDialogFunctions, "galtedex:DialogFunctions"},
            { FeatureType.Enum.GaltedexAutoCommit, "galtedex:AutoCommit"},
            { FeatureType.Enum.GaltedexAutoShiftManagement, "galtedex:AutoShiftManagement"},
            { FeatureType.Enum.GaltedexAutoShutterManagement, "galtedex:AutoShutterManagement"},
            { FeatureType.Enum.GaltedexSleepTimer, "galtedex:SleepTimer"},
            { FeatureType.Enum.GaltedexSwUpdateInformation, "galtedex:SwUpdateInformation"},

            { FeatureType.Enum.PaymentDcc, "pay:Dcc"},
            { FeatureType.Enum.PaymentDeclinedReceipts, "pay:DeclinedReceipts"},
            { FeatureType.Enum.PaymentPartialApproval, "pay:PartialApproval"},
            { FeatureType.Enum.PaymentPartialCommit, "pay:PartialCommit"},

            { FeatureType.Enum.Ep2Available, "pp:ep2:Available"},
            { FeatureType.Enum.Ep2Dcc, "pp:ep2:Dcc"},
            { FeatureType.Enum.Ep2DeclinedReceipts, "pp:ep2:DeclinedReceipts"},
            { FeatureType.Enum.Ep2MultiAccountSelection, "pp:ep2:MultiAccountSelection"},
            { FeatureType.Enum.Ep2MultiContractSelection, "pp:ep2:MultiContractSelection"},

            { FeatureType.Enum.HardwarePrinterInstalled, "hw:Printer:Installed"},
            { FeatureType.Enum.HardwareDisplayCardholderInstalled, "hw:Display:Cardholder:Installed"},
            { FeatureType.Enum.HardwareDisplayMerchantInstalled, "hw:Display:Merchant:Installed"},
            { FeatureType.Enum.HardwareSettingDisplayBrightness, "hw:Setting:Display:Brightness"},
            { FeatureType.Enum.HardwareSettingDisplayContrast, "hw:Setting:Display:Contrast"},
            { FeatureType.Enum.HardwareSettingTonesAlert, "hw:Setting:Tones:Alert"},
            { FeatureType.Enum.HardwareSettingTonesKeypad, "hw:Setting:Tones:Keypad"},
        };

        /// <summary>
        /// String-to-enum table, the inverse of timApi2Protocol. It uses the default string
        /// comparer, so lookups are ordinal and case-sensitive: "pay:Dcc" finds PaymentDcc, but
        /// "pay:dcc" is not a key. A duplicate string added here makes the collection initializer
        /// throw when the class is initialised.
        /// </summary>
        private static Dictionary<String, FeatureType.Enum> protocol2TimApi = new Dictionary<String, FeatureType.Enum>()
        {
            { "galtedex:Guides", FeatureType.Enum.GaltedexGuides},
            { "galtedex:ProtocolLevel",FeatureType.Enum.GaltedexProtocolLevel},
            { "galtedex:StatusFunctions",FeatureType.Enum.GaltedexStatusFunctions},
            { "galtedex:AdminFunctions",FeatureType.Enum.GaltedexAdminFunctions},
            { "galtedex:FinancialTransactions",FeatureType.Enum.GaltedexFinancialTransactions},
            { "galtedex:NonFinancialTransactions",FeatureType.Enum.GaltedexNonFinancialTransactions},
            { "galtedex:RemoteFunctions",FeatureType.Enum.GaltedexRemoteFunctions},
            { "galtedex:DialogFunctions",FeatureType.Enum.GaltedexDialogFunctions},
            { "galtedex:AutoCommit",FeatureType.Enum.GaltedexAutoCommit},
            { "galtedex:AutoShiftManagement",FeatureType.Enum.GaltedexAutoShiftManagement},
            { "galtedex:AutoShutterManagement",FeatureType.Enum.GaltedexAutoShutterManagement},
            { "galtedex:SleepTimer",FeatureType.Enum.GaltedexSleepTimer},
            { "galtedex:SwUpdateInformation",FeatureType.Enum.GaltedexSwUpdateInformation},

            { "pay:Dcc" , FeatureType.Enum.PaymentDcc},
            { "pay:DeclinedReceipts",FeatureType.Enum.PaymentDeclinedReceipts},
            { "pay:PartialApproval",FeatureType.Enum.PaymentPartialApproval},
            { "pay:PartialCommit",FeatureType.Enum.PaymentPartialCommit},

            { "pp:ep2:Available",FeatureType.Enum.Ep2Available},
            { "pp:ep2:Dcc",FeatureType.Enum.Ep2Dcc},
            { "pp:ep2:DeclinedReceipts",FeatureType.Enum.Ep2DeclinedReceipts},
            { "pp:ep2:MultiAccountSelection",FeatureType.Enum.Ep2MultiAccountSelection},
            { "pp:ep2:MultiContractSelection",FeatureType.Enum.Ep2MultiContractSelection},

            { "hw:Printer:Installed",FeatureType.Enum.HardwarePrinterInstalled},
            { "hw:Display:Cardholder:Installed", FeatureType.Enum.HardwareDisplayCardholderInstalled},
            { "hw:Display:Merchant:Installed",FeatureType.Enum.HardwareDisplayMerchantInstalled},
            { "hw:Setting:Display:Brightness",FeatureType.Enum.HardwareSettingDisplayBrightness},
            { "hw:Setting:Display:Contrast",FeatureType.Enum.HardwareSettingDisplayContrast},
            { "hw:Setting:Tones:Alert",FeatureType.Enum.HardwareSettingTonesAlert},
            { "hw:Setting:Tones:Keypad",FeatureType.Enum.HardwareSettingTonesKeypad},
        };

        /// <summary>
        /// Throws KeyNotFoundException for Unknown or for any value missing from timApi2Protocol,
        /// such as an integer cast to the enum outside its members.
        /// </summary>
        public static String convert(FeatureType.Enum value)
        {
            return timApi2Protocol[value];
        }

        /// <summary>
        /// Strict reverse lookup: an unlisted string throws KeyNotFoundException, and a null string
        /// throws ArgumentNullException.
        /// </summary>
        public static FeatureType.Enum convert(String value)
        {
            return protocol2TimApi[value];
        }

        /// <summary>
        /// Lenient reverse lookup: "pay:Dcc" yields PaymentDcc, and an unlisted string such as
        /// "pay:Future" yields Unknown instead of an exception. A null value still throws, from
        /// ContainsKey.
        /// </summary>
        public static FeatureType.Enum convertIfValid(String value)
        {
            if (!protocol2TimApi.ContainsKey(value)) return FeatureType.Enum.Unknown;
            return protocol2TimApi[value];
        }
    }
}

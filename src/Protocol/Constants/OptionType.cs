/*
 * Names the option types as an enum and maps each one to its protocol key string, "galtedex:"
 * followed by the option name. The static constructor fills a forward and a reverse dictionary
 * once. The convert overloads look up in one direction and throw KeyNotFoundException when the key
 * is missing. convertIfValid returns Enum.Unknown for any string not in the reverse table.
 * Enum.Unknown has no string form, so converting it to a string throws. String keys use the
 * default comparer, so matching is exact and case-sensitive.
 */
using System;
using System.Collections.Generic;
using SOLVEFEN.TimApi.Constants;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
    public static class OptionType
    {
        /// <summary>
        /// The numeric values 1 to 15 are never used to build the strings; every key comes from the
        /// explicit entries in the static constructor.
        /// </summary>
        public enum Enum {
            Unknown = 0,
            GaltedexAutoCommit = 1,
            GaltedexProtocolLevel = 2,
            GaltedexCommitTimeout = 3,
            GaltedexProceedTimeout = 4,
            GaltedexGuides = 5,
            GaltedexCardInsertionTimeout = 6,
            GaltedexCardRemovalTimeout = 7,
            GaltedexAutoShiftManagement = 8,
            GaltedexAutoShutterManagement = 9,
            GaltedexPartialApproval = 10,
            GaltedexDcc = 11,
            GaltedexTip = 12,
            GaltedexPartialCommit = 13,
            GaltedexProceedRequired = 14,
            GaltedexAllowClosedCardInsert = 15,
        }

        /// <summary>
        /// Enum-to-string table, holding every member except Unknown.
        /// </summary>
        private static Dictionary<OptionType.Enum, String> timApi2Protocol;
        private static Dictionary<String, OptionType.Enum> protocol2TimApi;

        public static String convert(OptionType.Enum value)
        {
            return timApi2Protocol[value];
        }

        public static OptionType.Enum convert(String value)
        {
            return protocol2TimApi[value];
        }

        /// <summary>
        /// Example: "galtedex:Tip" gives GaltedexTip, while "galtedex:tip" or "Tip" gives Unknown
        /// because the match is case-sensitive. A null argument makes ContainsKey throw
        /// ArgumentNullException.
        /// </summary>
        public static OptionType.Enum convertIfValid(String value) 
        {
            if (!protocol2TimApi.ContainsKey(value))
            {
                return OptionType.Enum.Unknown;
            }
            else {
            	return protocol2TimApi[value];
            }
        }
        
        /// <summary>
        /// Any duplicate Add throws ArgumentException, which breaks type initialization for every
        /// member of this class.
        /// </summary>
        static OptionType()
        {
            timApi2Protocol = new Dictionary<OptionType.Enum, string>();
            // Each key is the enum member name with its "Galtedex" prefix replaced by "galtedex:".
            timApi2Protocol.Add(Enum.GaltedexAutoCommit, "galtedex:AutoCommit");
            timApi2Protocol.Add(Enum.GaltedexProtocolLevel, "galtedex:ProtocolLevel");
            timApi2Protocol.Add(Enum.GaltedexCommitTimeout, "galtedex:CommitTimeout");
            timApi2Protocol.Add(Enum.GaltedexProceedTimeout, "galtedex:ProceedTimeout");
            timApi2Protocol.Add(Enum.GaltedexGuides, "galtedex:Guides");
            timApi2Protocol.Add(Enum.GaltedexCardInsertionTimeout, "galtedex:CardInsertionTimeout");
            timApi2Protocol.Add(Enum.GaltedexCardRemovalTimeout, "galtedex:CardRemovalTimeout");
            timApi2Protocol.Add(Enum.GaltedexAutoShiftManagement, "galtedex:AutoShiftManagement");
            timApi2Protocol.Add(Enum.GaltedexAutoShutterManagement, "galtedex:AutoShutterManagement");
            timApi2Protocol.Add(Enum.GaltedexPartialApproval, "galtedex:PartialApproval");
            timApi2Protocol.Add(Enum.GaltedexDcc, "galtedex:Dcc");
            timApi2Protocol.Add(Enum.GaltedexTip, "galtedex:Tip");
            timApi2Protocol.Add(Enum.GaltedexPartialCommit, "galtedex:PartialCommit");
            timApi2Protocol.Add(Enum.GaltedexProceedRequired, "galtedex:ProceedRequired");
            timApi2Protocol.Add(Enum.GaltedexAllowClosedCardInsert, "galtedex:AllowClosedCardInsert");
            // Mirror of the table above; a new option needs an enum member plus an entry in both
            // tables.
            protocol2TimApi = new Dictionary<string, Enum>();
            protocol2TimApi.Add("galtedex:AutoCommit", Enum.GaltedexAutoCommit);
            protocol2TimApi.Add("galtedex:ProtocolLevel", Enum.GaltedexProtocolLevel);
            protocol2TimApi.Add("galtedex:CommitTimeout", Enum.GaltedexCommitTimeout);
            protocol2TimApi.Add("galtedex:ProceedTimeout", Enum.GaltedexProceedTimeout);
            protocol2TimApi.Add("galtedex:Guides", Enum.GaltedexGuides);
            protocol2TimApi.Add("galtedex:CardInsertionTimeout", Enum.GaltedexCardInsertionTimeout);
            protocol2TimApi.Add("galtedex:CardRemovalTimeout", Enum.GaltedexCardRemovalTimeout);
            protocol2TimApi.Add("galtedex:AutoShiftManagement", Enum.GaltedexAutoShiftManagement);
            protocol2TimApi.Add("galtedex:AutoShutterManagement", Enum.GaltedexAutoShutterManagement);
            protocol2TimApi.Add("galtedex:PartialApproval", Enum.GaltedexPartialApproval);
            protocol2TimApi.Add("galtedex:Dcc", Enum.GaltedexDcc);
            protocol2TimApi.Add("galtedex:Tip", Enum.GaltedexTip);
            protocol2TimApi.Add("galtedex:PartialCommit", Enum.GaltedexPartialCommit);
            protocol2TimApi.Add("galtedex:ProceedRequired", Enum.GaltedexProceedRequired);
            protocol2TimApi.Add("galtedex:AllowClosedCardInsert", Enum.GaltedexAllowClosedCardInsert);
        }
    }
}

/*
 * Maps currencies between their three-letter name, numeric code and number of decimal digits,
 * using one static table, and formats whole-number minor-unit amounts as decimal strings. Every
 * lookup scans CurrencyCodeTable in declaration order and returns the first row that matches,
 * comparing names with case-sensitive ordinal string equality and codes with int equality. A miss
 * never throws: each lookup has its own fallback of -1, 0, 2, 100 or the empty string. The
 * fallbacks 2 and 100 agree, because 100 is 10 to the power 2. DisplayAmount takes the digit count
 * as a parameter, so a caller can take it from getExp first and then pass it in.
 */
using System;

namespace SOLVEFEN.TimApi
{
    /// <summary>
    /// CurrencyCodeTable is a public static array, so any row a caller replaces is seen by every
    /// later lookup in the process.
    /// </summary>
    public static class CurrencyFunctions
    {
        /// <summary>
        /// One table row holds three values. The name is what the string lookups match. The code is
        /// returned by getCode and searched by getName. The exp is the count of digits after the
        /// decimal point. Because this is a struct, each foreach below gets a read-only copy of the
        /// row and cannot change the table.
        /// </summary>
        public struct CurrencyCodeEntry
        {
            /// <summary>
            /// Three upper-case letters in every row; lookups compare them exactly, so "usd" does
            /// not match "USD".
            /// </summary>
            public string name;
            /// <summary>
            /// Numeric code; getCode returns it and getName searches on it.
            /// </summary>
            public int code;
            /// <summary>
            /// Digits after the decimal point, 0, 2 or 3 in this table; with 3, an amount of 1500
            /// minor units reads as 1.500.
            /// </summary>
            public int exp;
            
            /// <summary>
            /// Positional constructor: n, c and e fill name, code and exp in that order, which is
            /// the argument order every table row uses.
            /// </summary>
            public CurrencyCodeEntry(string n, int c, int e)
            {
                this.name = n;
                this.code = c;
                this.exp = e;
            }
        }

        /// <summary>
        /// Row order matters only for ties: each scan stops at the first matching row, so the
        /// earliest row holding a given name or code decides the result.
        /// </summary>
        public static CurrencyCodeEntry[] CurrencyCodeTable = new CurrencyCodeEntry[] {
            new CurrencyCodeEntry("AED", 784, 2), 
            new CurrencyCodeEntry("AFN", 971, 2),	
            new CurrencyCodeEntry("ALL", 8, 2),		
            new CurrencyCodeEntry("AMD", 51, 2),   	
            new CurrencyCodeEntry("ANG", 532, 2),  
            new CurrencyCodeEntry("AOA", 973, 2),  
            new CurrencyCodeEntry("ARS", 32, 2),   	
            new CurrencyCodeEntry("ATS", 40, 2),	
            new CurrencyCodeEntry("AUD", 36, 2),	
            new CurrencyCodeEntry("AWG", 533, 2),  
            new CurrencyCodeEntry("AZM", 31, 2), 	
            new CurrencyCodeEntry("BAM", 977, 2), 	
            new CurrencyCodeEntry("BBD", 52, 2), 	
            new CurrencyCodeEntry("BDT", 50, 2), 	
            new CurrencyCodeEntry("BEF", 56, 2), 	
            new CurrencyCodeEntry("BGN", 975, 2),	
            new CurrencyCodeEntry("BGL", 100, 2),	
            new CurrencyCodeEntry("BHD", 48, 3), 	
            new CurrencyCodeEntry("BIF", 108, 0),	
            new CurrencyCodeEntry("BMD", 60, 2), 	
            new CurrencyCodeEntry("BND", 96, 2), 	
            new CurrencyCodeEntry("BOB", 68, 2), 	
            new CurrencyCodeEntry("BOV", 984, 2), 	
            new CurrencyCodeEntry("BRL", 986, 2), 	
            new CurrencyCodeEntry("BSD", 44, 2), 	
            new CurrencyCodeEntry("BTN", 64, 2), 	
            new CurrencyCodeEntry("BWP", 72, 2), 	
            new CurrencyCodeEntry("BYR", 974, 0), 	
            new CurrencyCodeEntry("BZD", 84, 2), 	
            new CurrencyCodeEntry("CAD", 124, 2), 	
            new CurrencyCodeEntry("CDF", 976, 2), 	
            new CurrencyCodeEntry("CHE", 947, 2), 	
            new CurrencyCodeEntry("CHF", 756, 2), 	
            new CurrencyCodeEntry("CHW", 948, 2), 	
            new CurrencyCodeEntry("CHE", 947, 2), 	
            new CurrencyCodeEntry("CLF", 990, 0), 	
            new CurrencyCodeEntry("CLP", 152, 0), 	
            new CurrencyCodeEntry("CNY", 156, 2), 	
            new CurrencyCodeEntry("COP", 170, 2), 	
            new CurrencyCodeEntry("COU", 970, 2), 	
            new CurrencyCodeEntry("CRC", 188, 2), 	
            new CurrencyCodeEntry("CUP", 192, 2), 	
            new CurrencyCodeEntry("CVE", 132, 2), 	
            new CurrencyCodeEntry("CZK", 203, 2), 	
            new CurrencyCodeEntry("CYP", 196, 2), 	
            new CurrencyCodeEntry("CZK", 203, 2), 	
            new CurrencyCodeEntry("DCC", 999, 2), 	
            new CurrencyCodeEntry("DJF", 262, 0), 	
            new CurrencyCodeEntry("DKK", 208, 2), 	
            new CurrencyCodeEntry("DOP", 214, 2), 	
            new CurrencyCodeEntry("DZD", 12, 2), 	
            new CurrencyCodeEntry("ECS", 218, 2), 	
            new CurrencyCodeEntry("EEK", 233, 2), 	
            new CurrencyCodeEntry("EGP", 818, 2), 	
            new CurrencyCodeEntry("ERN", 232, 2), 	
            new CurrencyCodeEntry("ESP", 724, 2), 	
            new CurrencyCodeEntry("ETB", 230, 2), 	
            new CurrencyCodeEntry("EUR", 978, 2), 	
            new CurrencyCodeEntry("FJD", 242, 2), 	
            new CurrencyCodeEntry("FKP", 238, 2), 	
            new CurrencyCodeEntry("FRF", 250, 2), 	
            new CurrencyCodeEntry("GBP", 826, 2), 	
            new CurrencyCodeEntry("GEL", 981, 2), 	
            new CurrencyCodeEntry("GHS", 936, 2), 	
            new CurrencyCodeEntry("GIP", 292, 2), 	
            new CurrencyCodeEntry("GMD", 270, 2), 	
            new CurrencyCodeEntry("GNF", 324, 0), 	
            new CurrencyCodeEntry("GRD", 300, 2), 	
            new CurrencyCodeEntry("GTQ", 320, 2), 	
            new CurrencyCodeEntry("GYD", 328, 2), 	
            new CurrencyCodeEntry("HKD", 344, 2), 	
            new CurrencyCodeEntry("HNL", 340, 2), 	
            new CurrencyCodeEntry("HRK", 191, 2), 	
            new CurrencyCodeEntry("HTG", 332, 2), 	
            new CurrencyCodeEntry("HUF", 348, 2), 	
            new CurrencyCodeEntry("IDR", 360, 2), 	
            new CurrencyCodeEntry("IEP", 372, 2), 	
            new CurrencyCodeEntry("ILS", 376, 2), 	
            new CurrencyCodeEntry("INR", 356, 2), 	
            new CurrencyCodeEntry("IQD", 368, 3), 	
            new CurrencyCodeEntry("IRR", 364, 2), 	
            new CurrencyCodeEntry("JMD", 388, 2), 	
            new CurrencyCodeEntry("JOD", 400, 3), 	
            new CurrencyCodeEntry("JPY", 392, 0), 	
            new CurrencyCodeEntry("KES", 404, 2), 	
            new CurrencyCodeEntry("KGS", 417, 2), 	
            new CurrencyCodeEntry("KHR", 116, 2), 	
            new CurrencyCodeEntry("KMF", 174, 0), 	
            new CurrencyCodeEntry("KPW", 408, 2), 	
            new CurrencyCodeEntry("KRW", 410, 0), 	
            new CurrencyCodeEntry("KWD", 414, 3), 	
            new CurrencyCodeEntry("KYD", 136, 2), 	
            new CurrencyCodeEntry("KZT", 398, 2), 	
            new CurrencyCodeEntry("LAK", 418, 2), 	
            new CurrencyCodeEntry("LBP", 422, 2), 	
            new CurrencyCodeEntry("LKR", 144, 2), 	
            new CurrencyCodeEntry("LRD", 430, 2), 	
            new CurrencyCodeEntry("LSL", 426, 2), 	
            new CurrencyCodeEntry("LTL", 440, 2), 	
            new CurrencyCodeEntry("LYD", 434, 3), 	
            new CurrencyCodeEntry("LVL", 428, 2), 	
            new CurrencyCodeEntry("MAD", 504, 2), 	
            new CurrencyCodeEntry("MDL", 498, 2), 	
            new CurrencyCodeEntry("MGA", 969, 2), 	
            new CurrencyCodeEntry("MKD", 807, 2), 	
            new CurrencyCodeEntry("MMK", 104, 2), 	
            new CurrencyCodeEntry("MNT", 496, 2), 	
            new CurrencyCodeEntry("MOP", 446, 2), 	
            new CurrencyCodeEntry("MRO", 478, 2), 	
            new CurrencyCodeEntry("MTL", 470, 2), 	
            new CurrencyCodeEntry("MUR", 480, 2), 	
            new CurrencyCodeEntry("MVR", 462, 2), 	
            new CurrencyCodeEntry("MWK", 454, 2), 	
            new CurrencyCodeEntry("MXN", 484, 2), 	
            new CurrencyCodeEntry("MXV", 979, 2), 	
            new CurrencyCodeEntry("MYR", 458, 2), 	
            new CurrencyCodeEntry("MZN", 943, 2), 	
            new CurrencyCodeEntry("NAD", 516, 2), 	
            new CurrencyCodeEntry("NGN", 566, 2), 	
            new CurrencyCodeEntry("NIO", 558, 2), 	
            new CurrencyCodeEntry("NOK", 578, 2), 	
            new CurrencyCodeEntry("NPR", 524, 2), 	
            new CurrencyCodeEntry("NZD", 554, 2), 	
            new CurrencyCodeEntry("OMR", 512, 3), 	
            new CurrencyCodeEntry("PAB", 590, 2), 	
            new CurrencyCodeEntry("PEN", 604, 2), 	
            new CurrencyCodeEntry("PGK", 598, 2), 	
            new CurrencyCodeEntry("PHP", 608, 2), 	
            new CurrencyCodeEntry("PKR", 586, 2), 	
            new CurrencyCodeEntry("PLN", 985, 2), 	
            new CurrencyCodeEntry("PTE", 620, 2), 	
            new CurrencyCodeEntry("PYG", 600, 2), 	
            new CurrencyCodeEntry("QAR", 634, 2), 	
            new CurrencyCodeEntry("RON", 946, 2), 	
            new CurrencyCodeEntry("RSD", 941, 2), 	
            new CurrencyCodeEntry("RUB", 643, 2), 	
            new CurrencyCodeEntry("RWF", 646, 0), 	
            new CurrencyCodeEntry("RUR", 810, 2), 	
            new CurrencyCodeEntry("SAR", 682, 2), 	
            new CurrencyCodeEntry("SBD", 90, 2),  	
            new CurrencyCodeEntry("SCR", 690, 2), 	
            new CurrencyCodeEntry("SDG", 938, 2), 	
            new CurrencyCodeEntry("SEK", 752, 2), 	
            new CurrencyCodeEntry("SGD", 702, 2), 	
            new CurrencyCodeEntry("SHP", 654, 2), 	
            new CurrencyCodeEntry("SKK", 703, 2), 	
            new CurrencyCodeEntry("SLL", 694, 2), 	
            new CurrencyCodeEntry("SOS", 706, 2), 	
            new CurrencyCodeEntry("SRD", 968, 2), 	
            new CurrencyCodeEntry("STD", 678, 2), 	
            new CurrencyCodeEntry("SYP", 760, 2), 	
            new CurrencyCodeEntry("SZL", 748, 2), 	
            new CurrencyCodeEntry("THB", 764, 2), 	
            new CurrencyCodeEntry("TJS", 972, 2), 	
            new CurrencyCodeEntry("TMM", 795, 2), 	
            new CurrencyCodeEntry("TND", 788, 3), 	
            new CurrencyCodeEntry("TOP", 776, 2), 	
            new CurrencyCodeEntry("TRY", 949, 2), 	
            new CurrencyCodeEntry("TTD", 780, 2), 	
            new CurrencyCodeEntry("TWD", 901, 2), 	
            new CurrencyCodeEntry("TZS", 834, 2), 	
            new CurrencyCodeEntry("UAH", 980, 2), 	
            new CurrencyCodeEntry("UGX", 800, 2), 	
            new CurrencyCodeEntry("USD", 840, 2), 	
            new CurrencyCodeEntry("USN", 997, 2), 	
            new CurrencyCodeEntry("USS", 998, 2), 	
            new CurrencyCodeEntry("UYU", 858, 2), 	
            new CurrencyCodeEntry("UZS", 860, 2), 	
            new CurrencyCodeEntry("VEF", 937, 2), 
            new CurrencyCodeEntry("VND", 704, 2), 	
            new CurrencyCodeEntry("VUV", 548, 0), 	
            new CurrencyCodeEntry("WST", 882, 2), 	
            new CurrencyCodeEntry("XAF", 950, 2), 	
            new CurrencyCodeEntry("XCD", 951, 2), 	
            new CurrencyCodeEntry("XOF", 952, 0), 	
            new CurrencyCodeEntry("XPF", 953, 2), 	
            new CurrencyCodeEntry("YER", 886, 2), 	
            new CurrencyCodeEntry("ZAR", 710, 2), 	
            new CurrencyCodeEntry("ZMK", 894, 2), 	
            new CurrencyCodeEntry("ZWD", 716, 2) 
        };

        /// <summary>
        /// Returns the zero-based position of the first row whose name equals the argument, or -1
        /// for null or no match. The variable i counts rows in step with the foreach, which gives
        /// no index of its own; for example, "AED" is row 0 and "AFN" is row 1.
        /// </summary>
        public static int getIndex(string name)
        {
            int i = 0;
            // For null this gives the same -1 the loop would reach anyway, because == against each
            // non-null table name is false.
            if (name == null)
                return -1;

            foreach (CurrencyCodeEntry entry in CurrencyCodeTable)
            {
                if (name == entry.name)
                    return i;
                i++;
            }
            return -1;
        }

        /// <summary>
        /// Returns the numeric code of the first row with this name; for example, "EUR" gives 978.
        /// Null or an unknown name gives 0, which no row in the table uses, so a caller can treat 0
        /// as not found.
        /// </summary>
        public static int getCode(string name)
        {
            if (name == null)
                return 0;

            foreach (CurrencyCodeEntry entry in CurrencyCodeTable)
            {
                if (name == entry.name)
                    return entry.code;
            }
            return 0;
        }

        /// <summary>
        /// Returns the digit count for the name; for example, "JPY" gives 0 and "KWD" gives 3. Null
        /// and unknown names fall back to 2, the value most rows carry.
        /// </summary>
        public static int getExp(string name)
        {
            if (name == null)
                return 2;

            foreach (CurrencyCodeEntry entry in CurrencyCodeTable)
            {
                if (name == entry.name)
                    return entry.exp;
            }
            return 2;
        }

        /// <summary>
        /// Returns 10 raised to the row's exp, built by repeated multiplication, which is the
        /// divisor from minor units to whole units. For "BHD" (exp 3) the loop runs three times,
        /// going 1 to 10 to 100 to 1000. For "JPY" (exp 0) the loop does not run and 1 is returned.
        /// Null and unknown names give 100, which matches getExp's fallback of 2.
        /// </summary>
        public static int getExpFactor(string name)
        {
            if (name == null)
                return 100;

            foreach (CurrencyCodeEntry entry in CurrencyCodeTable)
            {
                if (name == entry.name)
                {
                    int tmp = 1;
                    for (int q = 0;q < entry.exp;q++)
                        tmp *= 10;
                    return tmp;
                }
            }
            return 100;
        }

        /// <summary>
        /// Turns a whole-number amount in minor units into a string with exactly exp digits after
        /// the separator. The amount is divided by 10, exp times, as a double, and the "F" + exp
        /// format then rounds to exp digits, which hides small binary errors from the divisions.
        /// For example, amount 12345 with exp 2 goes 12345 to 1234.5 to 123.45, and format "F2"
        /// gives "123.45". With exp 0 nothing is divided and "F0" gives "12345".
        /// </summary>
        public static String DisplayAmount(int amount, int exp)
        {
            double tmp = amount;

            for (int cnt = 0;cnt < exp;cnt++)
                tmp /= 10;

            // ToString with no format provider uses the current culture, so the decimal separator
            // can be a comma, giving "123,45" for example.
            return tmp.ToString("F" + exp);
        }

        /// <summary>
        /// Reverse lookup from numeric code to name; for example, 840 gives "USD". An unknown code
        /// gives the empty string rather than null, so the result can be used without a null check.
        /// </summary>
        public static string getName(int code)
        {
            int i = 0;

            foreach (CurrencyCodeEntry entry in CurrencyCodeTable)
            {
                if (code == entry.code)
                    return entry.name;
                i++;
            }
            return "";
        }

    }
}

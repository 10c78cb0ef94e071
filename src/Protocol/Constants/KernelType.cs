/*
 * Translates between the library's KernelType enum and the integer kernel codes used in the
 * protocol, in both directions. Two dictionaries hold the translation and are filled once by the
 * static constructor. The convert overloads use the Dictionary indexer, so a value with no entry
 * throws KeyNotFoundException. convertIfValid handles protocol integers without an entry by
 * returning Unknown instead. Every pair is listed twice, once per table, and both tables must be
 * changed together.
 */
using System.Collections.Generic;
using SOLVEFEN.TimApi.Constants;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
    public static class KernelType
    {
        /// <summary>
        /// Enum-to-integer table; Unknown has no entry here, so convert(Unknown) throws
        /// KeyNotFoundException.
        /// </summary>
        private static Dictionary<SOLVEFEN.TimApi.Constants.KernelType, int> timApi2Protocol;
        private static Dictionary<int, SOLVEFEN.TimApi.Constants.KernelType> protocol2TimApi;

        public static int convert(SOLVEFEN.TimApi.Constants.KernelType value)
        {
            return timApi2Protocol[value];
        }

        public static SOLVEFEN.TimApi.Constants.KernelType convert(int value)
        {
            return protocol2TimApi[value];
        }

        /// <summary>
        /// Checks ContainsKey before using the indexer; for example 3 yields Kernel3, while 8 or -2
        /// yields Unknown instead of throwing.
        /// </summary>
        public static SOLVEFEN.TimApi.Constants.KernelType convertIfValid(int value) 
        {
            if (!protocol2TimApi.ContainsKey(value))
            {
                return SOLVEFEN.TimApi.Constants.KernelType.Unknown;
            }
            else {
            	return protocol2TimApi[value];
            }
        }
        
        /// <summary>
        /// Runs once before the first use of any member; a repeated key makes Add throw
        /// ArgumentException, which surfaces as a TypeInitializationException on first use.
        /// </summary>
        static KernelType()
        {
            timApi2Protocol = new Dictionary<SOLVEFEN.TimApi.Constants.KernelType, int>();
            // EmvContact takes -1, the only negative code; EntryPoint is 0 and each KernelN maps
            // to N.
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.KernelType.EmvContact, -1);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.KernelType.EntryPoint, 0);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.KernelType.Kernel1, 1);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.KernelType.Kernel2, 2);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.KernelType.Kernel3, 3);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.KernelType.Kernel4, 4);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.KernelType.Kernel5, 5);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.KernelType.Kernel6, 6);
            timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.KernelType.Kernel7, 7);
            // Reverse of the table above, entry for entry; a code added to one table but not the
            // other converts only one way.
            protocol2TimApi = new Dictionary<int, SOLVEFEN.TimApi.Constants.KernelType>();
            protocol2TimApi.Add(-1, SOLVEFEN.TimApi.Constants.KernelType.EmvContact);
            protocol2TimApi.Add(0, SOLVEFEN.TimApi.Constants.KernelType.EntryPoint);
            protocol2TimApi.Add(1, SOLVEFEN.TimApi.Constants.KernelType.Kernel1);
            protocol2TimApi.Add(2, SOLVEFEN.TimApi.Constants.KernelType.Kernel2);
            protocol2TimApi.Add(3, SOLVEFEN.TimApi.Constants.KernelType.Kernel3);
            protocol2TimApi.Add(4, SOLVEFEN.TimApi.Constants.KernelType.Kernel4);
            protocol2TimApi.Add(5, SOLVEFEN.TimApi.Constants.KernelType.Kernel5);
            protocol2TimApi.Add(6, SOLVEFEN.TimApi.Constants.KernelType.Kernel6);
            protocol2TimApi.Add(7, SOLVEFEN.TimApi.Constants.KernelType.Kernel7);
        }
    }
}

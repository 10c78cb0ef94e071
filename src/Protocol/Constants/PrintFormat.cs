/*
 * Translates between the API's PrintFormat enum and the protocol strings used on the wire, using
 * two lookup tables that the static constructor fills once. The tables hold the same four pairs in
 * opposite directions, so converting a value to its string and back returns the original value.
 * Both convert overloads throw KeyNotFoundException for a value with no entry. convertIfValid maps
 * an unrecognised string to Unknown instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using SOLVEFEN.TimApi.Constants;

namespace SOLVEFEN.TimApi.Protocol.Constants
{
    public static class PrintFormat
    {
        private static Dictionary<SOLVEFEN.TimApi.Constants.PrintFormat, String> timApi2Protocol;
        private static Dictionary<String, SOLVEFEN.TimApi.Constants.PrintFormat> protocol2TimApi;

        /// <summary>
        /// Unknown has no entry in this table, so passing it here throws KeyNotFoundException.
        /// </summary>
        public static String convert(SOLVEFEN.TimApi.Constants.PrintFormat value)
        {
          return timApi2Protocol[value];
        }

        public static SOLVEFEN.TimApi.Constants.PrintFormat convert(String value)
        {
          return protocol2TimApi[value];
        }

        /// <summary>
        /// Meant for incoming text, where any string may appear. For example, "Duplicate" yields
        /// Unknown instead of an exception. The match is case-sensitive, so "normal" also yields
        /// Unknown, and a null string throws ArgumentNullException from ContainsKey.
        /// </summary>
        public static SOLVEFEN.TimApi.Constants.PrintFormat convertIfValid(String value)
        {
            if(!protocol2TimApi.ContainsKey(value))
                return SOLVEFEN.TimApi.Constants.PrintFormat.Unknown ;
            return protocol2TimApi[value];
        }



        /// <summary>
        /// A new format must be added to both tables, or the round trip fails in one direction.
        /// </summary>
        static PrintFormat()
        {
          timApi2Protocol = new Dictionary<SOLVEFEN.TimApi.Constants.PrintFormat, String>();
          timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.PrintFormat.NoPrint, "NoPrint");
          timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.PrintFormat.Normal, "Normal");
          timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.PrintFormat.OnDevice, "OnDevice");
          timApi2Protocol.Add(SOLVEFEN.TimApi.Constants.PrintFormat.FieldsOnly, "FieldsOnly");

          protocol2TimApi = new Dictionary<String, SOLVEFEN.TimApi.Constants.PrintFormat>();
          protocol2TimApi.Add("NoPrint", SOLVEFEN.TimApi.Constants.PrintFormat.NoPrint);
          protocol2TimApi.Add("Normal", SOLVEFEN.TimApi.Constants.PrintFormat.Normal);
          protocol2TimApi.Add("OnDevice", SOLVEFEN.TimApi.Constants.PrintFormat.OnDevice);
          protocol2TimApi.Add("FieldsOnly", SOLVEFEN.TimApi.Constants.PrintFormat.FieldsOnly);
        }
  
    }
}

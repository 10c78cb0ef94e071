using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SOLVEFEN.TimApi.Constants;
using SOLVEFEN.TimApi;

namespace SOLVEFEN.TimApi
{
    /// <summary>
    /// This class provides methods to get an error message for a given error code. The error
    /// messages are loaded from the file "ErrorMessages.csv" in the directory of the library,
    /// whose header line names the languages of the message columns.
    /// </summary>
    public class ErrorMessages {
        /// <summary>
        /// Column used whenever the requested language has no column for a result code.
        /// </summary>
        public static String DEFAULT_LANGUAGE = "English";

        /// <summary>
        /// Filled on the first lookup and never reloaded. The loader assigns it before reading the
        /// file, so a missing or unreadable file leaves it empty rather than null.
        /// </summary>
        private static Dictionary<ResultCode, Dictionary<String, String>> messageMap = null;


        /// <summary>
        /// Returns the error message for a TimApi error code.
        /// The message will be returned in the language specified in the given terminal's 
        /// config data.
        /// </summary>
        public static String GetErrorMessage(ResultCode resultCode, Terminal terminal) {

            if (terminal.ConfigData == null) {
                return GetErrorMessage(resultCode, "");
            } else {
                return GetErrorMessage(resultCode, terminal.ConfigData.Language);
            }
        }

        /// <summary>
        /// Returns the error message for a TimApi error code in the given language.
        /// </summary>
        public static String GetErrorMessage(ResultCode resultCode, String language) {
            try {
                if (messageMap == null)
                    loadMessageMap();

                // Codes absent from the file are reported by number. When the file was not loaded,
                // this applies to every code.
                if (!messageMap.ContainsKey(resultCode)) {
                    return "ErrorCode " + resultCode;
                }

                Dictionary<String, String> msgMap = messageMap[resultCode];
                if (msgMap.ContainsKey(language)) {
                    return msgMap[language];
                } else {
                    return msgMap[DEFAULT_LANGUAGE];
                }
            } catch (Exception) {

            }

            // Reached when any lookup step throws, e.g. a row that lacks a DEFAULT_LANGUAGE
            // column.
            return "faulty message";
        }

        /// <summary>
        /// Expected layout: a header line naming each column, then one line per result code. Column
        /// 0 holds the numeric code and messages start at column 2, each keyed by the header name
        /// at the same index. Column 1 is never read.
        /// </summary>
        private static void loadMessageMap() {
            messageMap = new Dictionary<ResultCode, Dictionary<String, String>>();

            // The file is looked up in the assembly's directory, not the working directory.
            String name = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
            name = Path.Combine(name, "ErrorMessages.csv");

            if (File.Exists(name)) {

                try {
                    using (StreamReader rdr = new StreamReader(name)) {
                        String line;
                        List<String> languageList = new List<String>();
                        Dictionary<String, String> localeMeessageMap = null;
                        int lineCounter = 0;

                        while ((line = rdr.ReadLine()) != null) {
                            // Every comma splits a field, quoted or not, so message text must not
                            // contain commas.
                            String[] fields = line.Split(',');

                            ++lineCounter;

                            if (lineCounter == 1) {
                                // read header first
                                for (int i = 0; i < fields.Length; ++i)
                                    languageList.Add(convertField(fields[i]));
                            } else {

                                localeMeessageMap = new Dictionary<String, String>();

                                ResultCode resultCode = Protocol.Constants.ResultCode.convert(Convert.ToInt32(convertField(fields[0])));

                                for (int i = 2; i < fields.Length; ++i)
                                    localeMeessageMap.Add(languageList[i], convertField(fields[i]));

                                // Any exception ends loading for the rest of the file, e.g. a
                                // duplicate result code or a row with more columns than the
                                // header. Rows added before it stay in the map.
                                messageMap.Add(resultCode, localeMeessageMap);
                            }
                        }
                    }
                } catch {
                }
            }
        }


        /// <summary>
        /// Strips quoting, so "\"Fehler\"" becomes Fehler. Fields shorter than two characters, or
        /// not starting with a quote, are returned unchanged.
        /// </summary>
        private static String convertField(String field) {
            if (field.Length < 2) {
                return field;
            }

            if (field[0] != '\"') {
                return field;
            }

            // Drops the leading quote, then removes every remaining quote, including the closing
            // one.
            return field.Substring(1, field.Length - 1).Replace("\"", "");

        }

    }
}

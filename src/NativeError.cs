using System.Text;

namespace SOLVEFEN.TimApi {
	/// <summary>
	/// Used when there has occured an error. The NativeError object contains information 
	/// about the error.
	/// </summary>
	public class NativeError {

        /// <summary>
        /// These fields are internal, so code in this assembly can change them after construction.
        /// The initial values are always overwritten by the only constructor.
        /// </summary>
        internal int m_errorCode = 0;

		/// <summary>
		/// Returns an error code related to the error that has occured.
		/// Valid error codes are defined in <a href="../../user/b_trans_err_codes.html"><i>Transaction Status Codes</i></a> for transaction error codes 
        /// and <a href="../../user/b_api_err_codes.html"><i>API Status Codes</i></a> for API error codes.
		/// </summary>
		public int Code {
			get {
                return m_errorCode;
			}
		}

        /// <summary>
        /// Returns the error message.
        /// </summary>
        public string Message {
            get {
                return m_errorMessage;
            }
        }

        /// <summary>
        /// Returns the error source.
        /// </summary>
        public string Source {
            get {
                return m_errorSource;
            }
        }

        internal string m_errorMessage = "";
        internal string m_errorSource = "";

        /// <summary>
        /// Only this assembly can create instances. A null message or source is stored as given, so
        /// Message and Source can return null.
        /// </summary>
        internal NativeError(string message, string source, int code) { 
            m_errorMessage = message;
            m_errorSource = source;
            m_errorCode = code;
        }

        /// <summary>
        /// Standard implementation of ToString().
        /// 
        /// Returns a string containing all members and their values.
        /// The names match the name of the properties.
        /// </summary>
        /// <returns>All properties with their values.</returns>
        public override string ToString() {
            StringBuilder b = new StringBuilder("NativeError("); 

            if (!string.IsNullOrEmpty(m_errorMessage)) {
                b.Append("errorMessage=" + m_errorMessage);
            }

            if (!string.IsNullOrEmpty(m_errorSource)) {
                b.Append(" m_errorSource="+m_errorSource);
            }
            // The code is always written, even 0, while message and source are skipped when empty.
            // With both empty, the output is "NativeError( errorCode=0)".
            b.Append(" errorCode=");
            b.Append(m_errorCode);
            b.Append(")"); 
            return b.ToString();
        }

	}
}

namespace SOLVEFEN.TimApi {
    using System.Text;

    /// <summary>
    /// This class holds merchant options information.
    /// </summary>
    public class MerchantOption {

        /// <summary>
        /// The type and value are set once by the constructor; nothing here checks that the value
        /// suits the type.
        /// </summary>
        private SOLVEFEN.TimApi.Constants.MerchantOptionType m_merchantOptionType;
        private string m_MerchantOptionValue;

        /// <summary>
        /// Returns the merchant option type.
        /// </summary>
        public SOLVEFEN.TimApi.Constants.MerchantOptionType MerchantOptionType {
            get {
                return m_merchantOptionType;
            }
        }

        /// <summary>
        /// Returns the merchant option value.
        /// </summary>
        public string MerchantOptionValue {
            get {
                return m_MerchantOptionValue;
            }
        }

        /// <summary>
        /// Used when sending a request.
        /// </summary>
        /// <param name="type">The merchant option type</param>
        /// <param name="value">The merchant option value</param>
        public MerchantOption(SOLVEFEN.TimApi.Constants.MerchantOptionType type, string value) {
            m_merchantOptionType = type;
            m_MerchantOptionValue = value;
        }

        /// <summary>
        /// Standard implementation of ToString().
        /// 
        /// Returns a string containing all members and their values.
        /// The names match the name of the properties.
        /// </summary>
        /// <returns>All properties with their values.</returns>
        public override string ToString() {
            StringBuilder b = new StringBuilder("MerchantOption(");

            b.Append("merchantOptionType=");
            // The enum goes through Append(object), so a defined value prints its name and an
            // undefined one prints its number.
            b.Append(m_merchantOptionType);

            if (!string.IsNullOrEmpty(m_MerchantOptionValue)) {
                b.Append(" m_MerchantOptionValue=");
            }            
            // This append is outside the check, but a null or empty value adds nothing, so only
            // the label depends on the check.
            b.Append(m_MerchantOptionValue);

            b.Append(")");

            return b.ToString();
        }

    }
}

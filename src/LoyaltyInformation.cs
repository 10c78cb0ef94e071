namespace SOLVEFEN.TimApi {
    using System.Text;

    /// <summary>
    /// This class holds loyalty information.
    /// </summary>
    public class LoyaltyInformation {
        private string m_loyaltyInformationType;
        private string m_loyaltyInformationValue;


        /// <summary>
        /// Returns the loyalty information type.
        /// </summary>
        public string LoyaltyInformationType {
            get {
                return m_loyaltyInformationType;
            }
        }

        /// <summary>
        /// Returns the loyalty information value.
        /// </summary>
        public string LoyaltyInformationValue {
            get {
                return m_loyaltyInformationValue;
            }
        }

        /// <summary>
        /// Used when sending a request.
        /// </summary>
        /// <param name="type">The loyaltyInformation type</param>
        /// <param name="value">The loyaltyInformation value</param>
        public LoyaltyInformation(string type, string value) {
            m_loyaltyInformationType = type;
            m_loyaltyInformationValue = value;
        }

        /// <summary>
        /// Standard implementation of ToString().
        /// 
        /// Returns a string containing all members and their values.
        /// The names match the name of the properties.
        /// </summary>
        /// <returns>All properties with their values.</returns>
        public override string ToString() {
            StringBuilder b = new StringBuilder("LoyaltyInformation(");

            // Each part is written only when non-empty. The type label has no leading space, but
            // the value label does, so an empty type gives "LoyaltyInformation(
            // loyaltyInformationValue=x)".
            if (!string.IsNullOrEmpty(m_loyaltyInformationType)) {
                b.Append("loyaltyInformationType=" + m_loyaltyInformationType);
            }
            if (!string.IsNullOrEmpty(m_loyaltyInformationValue)) {
                b.Append(" loyaltyInformationValue=");
            }
            // This append sits outside the check, but a null or empty string adds nothing to a
            // StringBuilder, so the output is the same either way.
            b.Append(m_loyaltyInformationValue);

            b.Append(")");

            return b.ToString();
        }

    }
}

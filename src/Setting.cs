namespace SOLVEFEN.TimApi {
    using System.Text;

    /// <summary>
    /// Holds a setting pertaining to the environment. Settings are used to configure
    /// the environment once with a set of data instead of having to supply those data 
    /// for each command. 
    /// </summary>
    public class Setting {

        private SOLVEFEN.TimApi.Constants.SettingType m_settingType;
        private string m_settingValue;

        /// <summary>
        /// Returns the type of the setting.
        /// </summary>
        public SOLVEFEN.TimApi.Constants.SettingType SettingType {
            get {
                return m_settingType;
            }
        }

        /// <summary>
        /// Returns the value of the setting.
        /// </summary>
        public string SettingValue {
            get {
                return m_settingValue;
            }
        }

        /// <summary>
        /// Creates a Setting object.
        /// </summary>
        /// <param name="type">The type of the setting. Can be any type of SettingType</param>
        /// <param name="value">The value of the setting. This setting assumes a string value in the parameter</param>
        public Setting(SOLVEFEN.TimApi.Constants.SettingType type, string value) {
            // Any string is accepted for any SettingType. Nothing checks that the value fits the
            // type.
            m_settingType = type;
            m_settingValue = value;
        }

        /// <summary>
        /// Creates a Setting object.
        /// </summary>
        /// <param name="type">The type of the setting. Can be any type of SettingType</param>
        /// <param name="value">The value of the setting. This setting assumes an int value in the parameter</param>
        public Setting(SOLVEFEN.TimApi.Constants.SettingType type, int value) {
            m_settingType = type;
            // The int is kept as its decimal text, so 30 becomes "30". SettingValue never returns
            // an int, and callers needing one must parse it back.
            m_settingValue = value.ToString();
        }

        /// <summary>
        /// Standard implementation of ToString().
        /// 
        /// Returns a string containing all members and their values.
        /// The names match the name of the properties.
        /// </summary>
        /// <returns>All properties with their values.</returns>
        public override string ToString() {
            // The prefix differs from the class name, so log searches must use this text.
            StringBuilder b = new StringBuilder("GalteDexSetting("); 

            b.Append("SettingType=");
            b.Append(m_settingType);
            // The value is appended even when null or empty, which gives output like "Value=)".
            b.Append(" Value=" + m_settingValue);
            
            b.Append(")");
            return b.ToString();
        }

    }
}

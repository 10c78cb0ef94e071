/*
 * Holds the connection, logging and payment behaviour settings for one terminal, and can fill them
 * from a TimApi.cfg file next to the executing assembly. Both constructors call loadConfigFile to
 * split the file into named sections of key and value pairs, pick one section and pass it to
 * applyLoadedConfig. That method maps each key onto a property setter, converting the text to an
 * enum, a boolean or an integer. Fields not named in the chosen section keep their initializer
 * defaults, and every property can still be changed afterwards. ToString renders most settings on
 * one line for logging.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace SOLVEFEN.TimApi
{
    public class TerminalSettings
    {
        /// <summary>
        /// Applies only the section named "global". A missing file or missing section leaves every
        /// default in place, while a bad key or value in that section makes construction throw.
        /// </summary>
        public TerminalSettings()
        {
            Dictionary<string, Dictionary<string, string>> allConfig = loadConfigFile("TimApi.cfg");

            if (allConfig.ContainsKey("global"))
            {
                Dictionary<string, string> globalConfig = allConfig["global"];
                if (globalConfig != null)
                {
                    applyLoadedConfig(globalConfig);
                }
            }
        }

        /// <summary>
        /// Applies the section named by deviceId, and the global section only when that section is
        /// absent, so a device section replaces global rather than merging with it. For example,
        /// with [global] holding Dcc=Off and [t1] holding only TerminalId=5, new
        /// TerminalSettings("t1") keeps Dcc true. A null deviceId makes TryGetValue throw
        /// ArgumentNullException.
        /// </summary>
        public TerminalSettings(string deviceId)
        {
            Dictionary<string, Dictionary<string, string>> allConfig = loadConfigFile("TimApi.cfg");
            Dictionary<string, string> deviceConfig;
            allConfig.TryGetValue(deviceId, out deviceConfig);

            if (deviceConfig == null)
            {
                allConfig.TryGetValue("global", out deviceConfig);
            }

            if (deviceConfig != null)
            {
                applyLoadedConfig(deviceConfig);
            }
        }

        protected string terminalId = "";

        public string TerminalId
        {
            get { return terminalId; }
            set { this.terminalId = value; }
        }

        internal Constants.ConnectionMode connectionMode;

        public Constants.ConnectionMode ConnectionMode
        {
            get { return connectionMode; }
            set { this.connectionMode = value; }
        }

        internal string connectionIPString = "";

        public string ConnectionIPString
        {
            get { return connectionIPString; }
            set { this.connectionIPString = value; }
        }

        /// <summary>
        /// The default port comes from the socket endpoint constant; only a ConnectionIPPort key or
        /// the setter replaces it.
        /// </summary>
        internal int connectionIPPort = Comm.SocketCommEndpoint.DEFAULT_SIXMLTCP_TERMINAL_PORT;

        public int ConnectionIPPort
        {
            get { return connectionIPPort; }
            set { this.connectionIPPort = value; }
        }

        internal string broadcastInterface = "";
        public string BroadcastInterface
        {
            get { return broadcastInterface; }
            set { this.broadcastInterface = value; }
        }
        /// <summary>
        /// Galtedex is the default and also the only value the config file can select, via
        /// ProtocolType=SIXMLTCP.
        /// </summary>
        internal Constants.ProtocolType protocolType = Constants.ProtocolType.Galtedex;

        public Constants.ProtocolType ProtocolType
        {
            get { return protocolType; }
            set { this.protocolType = value; }
        }
        /// <summary>
        /// These five log fields stay null until a config key or a setter fills them.
        /// </summary>
        internal string logDir;
        private string logTerminal;
        private string logBackend;
        private string logStateMachine;
        private string logComm;
        /// <summary>
        /// The integrator id is text defaulting to "0" and has no config key, so only the setter
        /// changes it.
        /// </summary>
        private string integratorId = "0";
        private List<Constants.Guides> guides = new List<Constants.Guides>();
        /// <summary>
        /// Fields without an initializer start at 0 or false. ManufacturerFlags, AutoActivate,
        /// AutoDeactivate, AutoLogout and AutoDisconnect have no config key, and the last four are
        /// internal, so only code in this assembly sets them.
        /// </summary>
        private int manufacturerFlags;
        private bool autoConnect;
        private bool autoLogin;
        private bool fetchBrands = true;
        private bool autoActivate;
        private bool autoCommit = true;
        private bool autoDeactivate;
        private bool autoLogout;
        private bool autoDisconnect;
        private bool autoShiftManagement = true;
        private bool autoShutterManagement = true;
        /// <summary>
        /// All four timeouts default to 60 and accept any integer, negative included, from the
        /// setters or the config file.
        /// </summary>
        private int cardInsertionTimeout = 60;
        private int cardRemovalTimeout = 60;
        private int commitTimeout = 60;
        private bool dcc = true;
        private bool partialApproval;
        private int proceedTimeout = 60;
        private bool tipAllowed;

        public string LogDir
        {
            get { return logDir; }
            set { this.logDir = value; }
        }

        public string LogTerminal
        {
            get { return logTerminal; }
            set { this.logTerminal = value; }
        }

        public string LogBackend
        {
            get { return logBackend; }
            set { this.logBackend = value; }

        }

        public string LogStateMachine
        {
            get { return logStateMachine; }
            set { this.logStateMachine = value; }
        }

        public string LogComm
        {
            get { return logComm; }
            set { this.logComm = value; }
        }

        public string IntegratorId
        {
            get { return this.integratorId; }
            set { this.integratorId = value; }
        }

        public List<Constants.Guides> Guides
        {
            // Reading the list adds Retail if it is missing, so a getter call changes the stored
            // list and Retail is always present in what callers receive.
            get
            {
                if (!guides.Contains(Constants.Guides.Retail))
                {
                    guides.Add(Constants.Guides.Retail);
                }
                return this.guides;
            }
            set
            {
                // The given list is stored as is and Retail is appended to it, so the caller's own
                // list gains Retail too. A null value throws NullReferenceException at the
                // Contains call.
                this.guides = value;
                if (!guides.Contains(Constants.Guides.Retail))
                {
                    guides.Add(Constants.Guides.Retail);
                }
            }
        }

        public int ManufacturerFlags
        {
            get { return this.manufacturerFlags; }
            set { this.manufacturerFlags = value; }
        }

        public bool AutoConnect
        {
            get { return this.autoConnect; }
            set { this.autoConnect = value; }
        }

        public bool AutoLogin
        {
            get { return this.autoLogin; }
            set { this.autoLogin = value; }
        }

        public bool FetchBrands
        {
            get { return this.fetchBrands; }
            set { this.fetchBrands = value; }
        }

        internal bool AutoActivate
        {
            get { return this.autoActivate; }
            set { this.autoActivate = value; }
        }

        public bool AutoCommit
        {
            get { return this.autoCommit; }
            set { this.autoCommit = value; }
        }

        internal bool AutoDeactivate
        {
            get { return this.autoDeactivate; }
            set { this.autoDeactivate = value; }
        }

        internal bool AutoLogout
        {
            get { return this.autoLogout; }
            set { this.autoLogout = value; }
        }

        internal bool AutoDisconnect
        {
            get { return this.autoDisconnect; }
            set { this.autoDisconnect = value; }
        }

        public bool AutoShiftManagement
        {
            get { return this.autoShiftManagement; }
            set { this.autoShiftManagement = value; }
        }

        public bool AutoShutterManagement
        {
            get { return this.autoShutterManagement; }
            set { this.autoShutterManagement = value; }
        }

        /**
         * no usage currently, but must be contained due backend compatibility
         */
        public int CardInsertionTimeout
        {
            get { return this.cardInsertionTimeout; }
            set { this.cardInsertionTimeout = value; }
        }

        public int CardRemovalTimeout
        {
            get { return this.cardRemovalTimeout; }
            set { this.cardRemovalTimeout = value; }
        }

        /**
         * no usage currently, but must be contained due backend compatibility
         */
        public int CommitTimeout
        {
            get { return this.commitTimeout; }
            set { this.commitTimeout = value; }
        }

        public bool Dcc
        {
            get { return this.dcc; }
            set { this.dcc = value; }
        }

        public bool PartialApproval
        {
            get { return this.partialApproval; }
            set { this.partialApproval = value; }
        }

        public int ProceedTimeout
        {
            get { return this.proceedTimeout; }
            set { this.proceedTimeout = value; }
        }

        public bool TipAllowed
        {
            get { return this.tipAllowed; }
            set { this.tipAllowed = value; }
        }

        /// <summary>
        /// Parses an INI style file into a map from section name to key and value pairs. Each line
        /// is trimmed, and lines shorter than three characters or starting with '#' are skipped. A
        /// '[name]' line opens a new section, and a line that splits on '=' into exactly two parts
        /// becomes a trimmed entry in the current section. Key lines before any header are dropped,
        /// as is a value that itself contains '=', e.g. "Url=a=b" splits into three parts.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> loadConfigFile(string filename)
        {
            Dictionary<string, Dictionary<string, string>> allConfig = new Dictionary<string, Dictionary<string, string>>();

            //assembly path of this class or dll
            string configDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);

            string configFile = Path.Combine(configDir, filename);

            // A missing file yields an empty map, so both constructors keep every default.
            if (!File.Exists(configFile))
            {
                return allConfig;
            }

            // Any read or parse error stops reading but keeps what was collected so far, so a
            // partly read file is still applied without notice.
            try
            {
                using (System.IO.StreamReader file = new System.IO.StreamReader(configFile))
                {
                    string line;
                    Dictionary<string, string> deviceConfig = null;
                    while ((line = file.ReadLine()) != null)
                    {
                        line = line.Trim();
                        if (line.Length >= 3 && line[0] != '#')
                        {
                            if (line[0] == '[')
                            {
                                // A '[' line without a closing ']' is skipped, but the previous
                                // section stays current, so the keys that follow still land in it.
                                if (line[line.Length - 1] != ']')
                                {
                                    // corrupt line
                                    continue;
                                }
                                // For example, "[ term1 ]" becomes section "term1". A second
                                // section with the same name makes Add throw, and the catch below
                                // then returns the sections read so far.
                                string deviceId = line.Substring(1, line.Length - 2).Trim();
                                deviceConfig = new Dictionary<string, string>();
                                allConfig.Add(deviceId, deviceConfig);
                            }
                            // Header lines reach this split too, but "[term1]" contains no '=', so
                            // it yields one part and adds nothing.
                            string[] keyValue = line.Split('=');
                            if (keyValue.Length == 2 && deviceConfig != null)
                            {
                                // A key repeated within a section also makes Add throw, which ends
                                // the parse at that line.
                                deviceConfig.Add(keyValue[0].Trim(), keyValue[1].Trim());
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return allConfig;
        }

        /// <summary>
        /// Sets properties from one section's entries in dictionary enumeration order, matching
        /// keys and values exactly and case sensitively. An unknown key, an unknown ConnectionMode
        /// or ProtocolType value, or an integer that Convert.ToInt32 cannot parse makes it throw,
        /// which aborts the calling constructor.
        /// </summary>
        private void applyLoadedConfig(Dictionary<string, string> config)
        {
            foreach (KeyValuePair<string, string> keyValue in config)
            {
                switch (keyValue.Key)
                {
                    case "LogDir":
                        LogDir = keyValue.Value;
                        break;
                    case "LogTerminal":
                        LogTerminal = keyValue.Value;
                        break;
                    case "LogBackend":
                        LogBackend = keyValue.Value;
                        break;
                    case "LogStateMachine":
                        LogStateMachine = keyValue.Value;
                        break;
                    case "LogComm":
                        LogComm = keyValue.Value;
                        break;
                    case "TerminalId":
                        TerminalId = keyValue.Value;
                        break;
                    case "ConnectionMode":
                        // Only "Broadcast" and "OnFixIP" are known; "broadcast" in lower case, for
                        // example, throws ArgumentException.
                        switch (keyValue.Value)
                        {
                            case "Broadcast":
                                ConnectionMode = Constants.ConnectionMode.BROADCAST;
                                break;
                            case "OnFixIP":
                                ConnectionMode = Constants.ConnectionMode.ON_FIX_IP;
                                break;
                            default:
                                throw new ArgumentException("Unknown value '" + keyValue.Value + "'");
                        }
                        break;
                    case "ConnectionIPString":
                        ConnectionIPString = keyValue.Value;
                        break;
                    case "ConnectionIPPort":
                        // Convert.ToInt32 parses decimal text such as "4100"; an empty or
                        // non-numeric value throws FormatException.
                        ConnectionIPPort = Convert.ToInt32(keyValue.Value);
                        break;
                    case "BroadcastInterface":
                        BroadcastInterface = keyValue.Value;
                        break;
                    case "ProtocolType":
                        switch (keyValue.Value)
                        {
                            case "SIXMLTCP":
                                {
                                    ProtocolType = Constants.ProtocolType.Galtedex;
                                    break;
                                }
                            default:
                                throw new ArgumentException("Unknown value '" + keyValue.Value + "'");
                        }
                        break;
                    case "AutoConnect":
                        // A boolean key is true only for the exact text "On"; "on", "Yes" and "1"
                        // all give false. So FetchBrands=Yes, for example, turns a default-true
                        // setting off.
                        AutoConnect = keyValue.Value.Equals("On");
                        break;
                    case "AutoLogin":
                        AutoLogin = keyValue.Value.Equals("On");
                        break;
                    case "FetchBrands":
                        FetchBrands = keyValue.Value.Equals("On");
                        break;
                    case "AutoCommit":
                        AutoCommit = keyValue.Value.Equals("On");
                        break;
                    case "AutoShiftManagement":
                        AutoShiftManagement = keyValue.Value.Equals("On");
                        break;
                    case "AutoShutterManagement":
                        AutoShutterManagement = keyValue.Value.Equals("On");
                        break;
                    case "CardInsertionTimeout":
                        CardInsertionTimeout = Convert.ToInt32(keyValue.Value);
                        break;
                    case "CardRemovalTimeout":
                        CardRemovalTimeout = Convert.ToInt32(keyValue.Value);
                        break;
                    case "CommitTimeout":
                        CommitTimeout = Convert.ToInt32(keyValue.Value);
                        break;
                    case "Dcc":
                        Dcc = keyValue.Value.Equals("On");
                        break;
                    case "PartialApproval":
                        PartialApproval = keyValue.Value.Equals("On");
                        break;
                    case "ProceedTimeout":
                        ProceedTimeout = Convert.ToInt32(keyValue.Value);
                        break;
                    case "TipAllowed":
                        // Unlike the other boolean keys, TipAllowed also accepts "Yes" as true.
                        TipAllowed = (keyValue.Value.Equals("On") || keyValue.Value.Equals("Yes")) ? true : false;
                        break;
                    default:
                        throw new ArgumentException("Unknown key '" + keyValue.Key + "'");
                }
            }
        }
        /// <summary>
        /// Prints the guides field directly rather than through the Guides getter, so Retail shows
        /// only if already stored, with each guide followed by a comma, e.g. "guides={Retail,}".
        /// The log fields other than logDir, AutoConnect, AutoLogin and the internal auto flags are
        /// not printed.
        /// </summary>
        override public string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("TerminalSettings(");
            builder.Append("(logdir='").Append(logDir);
            builder.Append("' terminalId='").Append(terminalId);
            builder.Append("' connectionMode=").Append(connectionMode);
            builder.Append(" connectionIPString='").Append(connectionIPString);
            builder.Append("' connectionIPPort=").Append(connectionIPPort);
            builder.Append(" broadcastInterface=").Append(broadcastInterface);
            builder.Append(" protocolType=").Append(protocolType);
            builder.Append(" integratorId=").Append(integratorId);
            builder.Append(" guides={");
            foreach (Constants.Guides guide in guides)
            {
                builder.Append(guide).Append(",");
            }
            builder.Append("}");
            builder.Append(" manufacturerFlags=").Append(manufacturerFlags);
            builder.Append(" fetchBrands=").Append(fetchBrands);
            builder.Append(" autoCommit=").Append(autoCommit);
            builder.Append(" autoShiftManagement=").Append(autoShiftManagement);
            builder.Append(" autoShutterManagement=").Append(autoShutterManagement);
            builder.Append(" cardInsertionTimeout=").Append(cardInsertionTimeout);
            builder.Append(" cardRemovalTimeout=").Append(cardRemovalTimeout);
            builder.Append(" commitTimeout=").Append(commitTimeout);
            builder.Append(" dcc=").Append(dcc);
            builder.Append(" partialApproval=").Append(partialApproval);
            builder.Append(" proceedTimeout=").Append(proceedTimeout);
            builder.Append(" tipAllowed=").Append(tipAllowed);
            builder.Append(")");
            return builder.ToString();
        }
    }
}

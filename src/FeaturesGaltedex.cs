/*
 * Holds the feature set a terminal reports: lists of supported function groups, three Support
 * levels and a sleep-timer flag. Every value is set once in the constructor, and there are no
 * setters. Lists are stored as the references the caller passed, not copies. So changing a list
 * obtained from a getter changes what this object reports. ToString builds a one-line diagnostic
 * text from all the fields.
 */
using System.Collections.Generic;
using System.Text;
using SOLVEFEN.TimApi.Constants;
using System.Xml.Serialization;

namespace SOLVEFEN.TimApi
{
    /// <summary>
    /// Class FeaturesGaltedex
    /// </summary>
    public class FeaturesGaltedex
    {
        private List<AdminFunctions> adminFunctions;

        /// <summary>
        /// Support levels for the automatic behaviours. The explicit values 0, 1 and 2 fix the
        /// numeric form of each level. Casting an int to Support and back yields these numbers, and
        /// an int outside 0 to 2 still casts without error.
        /// </summary>
        public enum Support
        {
            DISABLED = 0,
            SUPPORTED = 1,
            MANDATORY = 2
        }
        
        /// <summary>
        /// These three settings use the three-level Support scale, while sleepTimer below is only a
        /// yes/no flag.
        /// </summary>
        private Support autoCommit;
        private Support autoShiftManagement;
        private Support autoShutterManagement;
        private List<FinancialTransactions> financialFunctions;
        private List<Guides> guides;
        private List<NonFinancialTransactions> nonFinancialFunctions;
        private List<ProtocolLevel> protocolLevels;
        private bool sleepTimer;
        private List<StatusFunctions> statusFunctions;
        private List<DialogFunctions> dialogFunctions;

        /// <summary>
        /// class constructor
        /// </summary>
        public FeaturesGaltedex(List<AdminFunctions> adminFunctions, Support autoCommit, 
            Support autoShiftManagement, Support autoShutterManagement,
            List<FinancialTransactions> financialFunctions, List<Guides> guides,
            List<NonFinancialTransactions> nonFinancialFunctions, List<ProtocolLevel> protocolLevels,
            bool sleepTimer, List<StatusFunctions> statusFunctions, List<DialogFunctions> dialogFunctions)
        {
            // No argument is checked or copied. A null list argument makes the matching getter
            // return null, and later changes to a passed list show through this object.
            this.adminFunctions = adminFunctions;
            this.autoCommit = autoCommit;
            this.autoShiftManagement = autoShiftManagement;
            this.autoShutterManagement = autoShutterManagement;
            this.financialFunctions = financialFunctions;
            this.guides = guides;
            this.nonFinancialFunctions = nonFinancialFunctions;
            this.protocolLevels = protocolLevels;
            this.sleepTimer = sleepTimer;
            this.statusFunctions = statusFunctions;
            this.dialogFunctions = dialogFunctions;
        }

        public List<AdminFunctions> AdminFunctions
        {
            get
            {
                return this.adminFunctions;
            }
        }

        public Support AutoCommit
        {
            get
            {
                return this.autoCommit;
            }
        }

        public Support AutoShiftManagement
        {
            get
            {
                return this.autoShiftManagement;
            }
        }

        /// <summary>
        /// Unlike the other settings, this one is exposed as a method rather than a property. No
        /// AutoShutterManagement property exists, so callers must use this call.
        /// </summary>
        public Support getAutoShutterManagement()
        {
            return this.autoShutterManagement;
        }

        public List<FinancialTransactions> FinancialFunctions
        {
            get
            {
                return this.financialFunctions;
            }
        }

        public List<Guides> Guides
        {
            get
            {
                return this.guides;
            }
        }

        public List<NonFinancialTransactions> NonFinancialFunctions
        {
            get
            {
                return this.nonFinancialFunctions;
            }
        }

        public List<ProtocolLevel> ProtocolLevels
        {
            get
            {
                return this.protocolLevels;
            }
        }

        public bool SleepTimer
        {
            get
            {
                return this.sleepTimer;
            }
        }

        public List<StatusFunctions> StatusFunctions
        {
            get
            {
                return this.statusFunctions;
            }
        }

        public List<DialogFunctions> DialogFunctions
        {
            get
            {
                return this.dialogFunctions;
            }
        }

        /// <summary>
        /// Method ToString
        /// </summary>
        public override string ToString()
        {
            // Appending a List uses its default ToString, which yields the list's type name and
            // not its items. The output therefore shows which lists are set but not what they
            // hold. A null field appends nothing after its label, and Support values appear by
            // member name.
            StringBuilder sb = new StringBuilder();
            sb.Append("FeaturesGaltedex");
            sb.Append("(");
            sb.Append("adminFunctions=");
            sb.Append(this.adminFunctions);
            sb.Append(" autoCommit=");
            sb.Append(this.autoCommit);
            sb.Append(" autoShiftManagement=");
            sb.Append(this.autoShiftManagement);
            sb.Append(" autoShutterManagement=");
            sb.Append(this.autoShutterManagement);
            sb.Append(" financialFunctions=");
            sb.Append(this.financialFunctions);
            sb.Append(" guides=");
            sb.Append(this.guides);
            sb.Append(" nonFinancialFunctions=");
            sb.Append(this.nonFinancialFunctions);
            sb.Append(" protocolLevel=");
            sb.Append(this.protocolLevels);
            sb.Append(" sleepTimer=");
            sb.Append(this.sleepTimer);
            sb.Append(" statusFunctions=");
            sb.Append(this.statusFunctions);
            sb.Append(" dialogFunctions=");
            sb.Append(this.dialogFunctions);
            sb.Append(")");
            return sb.ToString();
        }

    }
}

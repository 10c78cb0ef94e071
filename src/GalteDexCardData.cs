/*
 * Holds three data types. TerminalStatus is a snapshot of terminal state: connection, management,
 * card reader, transaction and sleep mode, plus display lines and optional card data. CardData
 * holds what was read from a card, including clear, printable and encrypted card numbers, track
 * data and loyalty entries. CardTrackData pairs a track number with its raw bytes. Fields are
 * internal, so code in the same assembly can update them directly, while the public members are
 * mostly getters. The internal TerminalStatus constructor starts in the disconnected state through
 * setDisconnected.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SOLVEFEN.TimApi.Constants;
using System.Xml.Serialization;

namespace SOLVEFEN.TimApi
{
    /// <summary>
    /// Class GalteDexTerminalStatus
    /// </summary>
    public class TerminalStatus
    {
        /// <summary>
        /// Only ConnectionStatus has a public setter. Every other field changes only through
        /// internal access, setDisconnected or the constructors.
        /// </summary>
        internal ConnectionStatus m_ConnectionStatus;
        internal ManagementStatus m_managementStatus;
        internal CardReaderStatus m_cardReaderStatus;
        internal TransactionStatus m_transactionStatus;
        /// <summary>
        /// This initial empty list is replaced by the caller's list in the public constructor. If
        /// that list is null, Copy, ToString and setDisconnected throw NullReferenceException.
        /// </summary>
        internal List<string> m_displayContent = new List<string>();
        /// <summary>
        /// WakingUp is the starting value, and setDisconnected leaves it unchanged.
        /// </summary>
        internal SleepModeStatus m_sleepModeStatus = SleepModeStatus.WakingUp;
        internal bool m_receiptInformation;
        internal CardData m_cardData;
        internal bool swUpdateAvailable;

        public ConnectionStatus ConnectionStatus
        {
            get
            {
                return this.m_ConnectionStatus;
            }
            // The comparison guards only the assignment; nothing else runs when the value changes.
            set
            {
                if (this.m_ConnectionStatus != value)
                {
                    this.m_ConnectionStatus = value;
                }
            }
        }

        public ManagementStatus ManagementStatus
        {
            get
            {
                return this.m_managementStatus;
            }
        }

        public CardReaderStatus CardReaderStatus
        {
            get
            {
                return this.m_cardReaderStatus;
            }
        }

        public TransactionStatus TransactionStatus
        {
            get
            {
                return this.m_transactionStatus;
            }
        }

        public SleepModeStatus SleepModeStatus
        {
            get
            {
                return this.m_sleepModeStatus;
            }
        }

        public bool ReceiptInformation
        {
            get
            {
                return this.m_receiptInformation;
            }
        }

        public CardData CardData
        {
            get
            {
                return this.m_cardData;
            }
        }

        public bool SwUpdateAvailable
        {
            get
            {
                return this.swUpdateAvailable;
            }
        }

        /// <summary>
        /// Returns the live list, so changes made by a caller alter this status.
        /// </summary>
        public List<string> DisplayContent
        {
            get
            {
                return m_displayContent;
            }
        }

        /// <summary>
        /// Returns a copy of the terminalStatus
        /// </summary>
        public TerminalStatus Copy()
        {
            // The new instance runs setDisconnected, which puts "Disconnected" into its display
            // list. That list is cleared before the source lines are added, so the copy does not
            // start with an extra line.
            TerminalStatus clonedTerminalStatus = new TerminalStatus();
            clonedTerminalStatus.m_ConnectionStatus = this.m_ConnectionStatus;
            clonedTerminalStatus.m_managementStatus = this.m_managementStatus;
            clonedTerminalStatus.m_cardReaderStatus = this.m_cardReaderStatus;
            clonedTerminalStatus.m_transactionStatus = this.m_transactionStatus;
            clonedTerminalStatus.m_receiptInformation = this.m_receiptInformation;
            clonedTerminalStatus.m_sleepModeStatus = this.m_sleepModeStatus;
            clonedTerminalStatus.swUpdateAvailable = this.swUpdateAvailable;
            // The copy never carries card data: CardData is null even when the source has a value.
            clonedTerminalStatus.m_cardData = null;
            clonedTerminalStatus.m_displayContent.Clear();

            // The copy gets its own list holding the same strings. Strings are immutable, so later
            // changes to either list do not affect the other.
            foreach (string line in this.m_displayContent)
            {
                clonedTerminalStatus.m_displayContent.Add(line);
            }
            return clonedTerminalStatus;
        }

        internal TerminalStatus()
        {
            setDisconnected();
        }

        /// <summary>
        /// class constructor
        /// </summary>
        /// <param name="displayContent"></param>
        /// <param name="connectionStatus"></param>
        /// <param name="managementStatus"></param>
        /// <param name="cardReaderStatus"></param>
        /// <param name="transactionStatus"></param>
        /// <param name="sleepModeStatus"></param>
        /// <param name="receiptInformation"></param>
        /// <param name="cardData"></param>
        /// <param name="swUpdateAvailable"></param>
        public TerminalStatus(List<string> displayContent, ConnectionStatus connectionStatus, 
            ManagementStatus managementStatus, CardReaderStatus cardReaderStatus, 
            TransactionStatus transactionStatus, SleepModeStatus sleepModeStatus, 
            bool receiptInformation, CardData cardData, 
            bool swUpdateAvailable)
        {
            // Every argument is stored as given, with no copy or null check.
            m_displayContent = displayContent;
            m_ConnectionStatus = connectionStatus;
            m_managementStatus = managementStatus;
            m_cardReaderStatus = cardReaderStatus;
            m_transactionStatus = transactionStatus;
            m_sleepModeStatus = sleepModeStatus;
            m_receiptInformation = receiptInformation;
            m_cardData = cardData;
            this.swUpdateAvailable = swUpdateAvailable;
        }
        
        /// <summary>
        /// Resets the four statuses, replaces the display with the single line "Disconnected" and
        /// drops card data. Sleep mode, receipt information and the update flag keep their values.
        /// </summary>
        internal void setDisconnected()
        {
            m_ConnectionStatus = ConnectionStatus.Disconnected;
            m_managementStatus = ManagementStatus.Closed;
            m_cardReaderStatus = CardReaderStatus.CardReaderClosed;
            m_transactionStatus = TransactionStatus.Idle;
            m_displayContent.Clear();
            m_displayContent.Add("Disconnected");
            m_cardData = null;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("GalteDexTerminalStatus");
            sb.Append("(");
            sb.Append(" ConnectionStatus=");
            sb.Append(this.m_ConnectionStatus);
            sb.Append(" ManagementStatus=");
            sb.Append(this.m_managementStatus);
            sb.Append(" CardReaderStatus=");
            sb.Append(this.m_cardReaderStatus);
            sb.Append(" TransactionStatus=");
            sb.Append(this.m_transactionStatus);
            // A null CardData appends nothing, so only a present value gets its label.
            if (m_cardData != null) { sb.Append(" CardData="); }
            sb.Append(this.m_cardData);
            // The update flag is written inside the display parentheses, and each display line is
            // followed by a backslash. A freshly disconnected status ends with " DisplayContent=(
            // SwUpdateAvailable=FalseDisconnected\))".
            sb.Append(" DisplayContent=( ");
            sb.Append(" SwUpdateAvailable=");
            sb.Append(this.swUpdateAvailable);
            foreach (string line in this.m_displayContent) 
            {
                sb.Append(line);
                sb.Append(@"\");
            }
            sb.Append(")");
            sb.Append(")");
            return sb.ToString();
        }
        
    }

    /// <summary>
    /// Class GalteDexCardData
    /// </summary>
    public class CardData
    {
        /// <summary>
        /// Holds the clear card number, two printable forms, and an encrypted form with the index
        /// of the key used. All are set only by the constructor.
        /// </summary>
        internal string m_cardNumber;
        internal string m_cardNumberPrintable;
        internal string m_cardNumberPrintableCh;
        internal byte[] m_cardNumberEnc;
        internal int m_cardNumberEncKeyIndex;
        internal DateTime? m_cardExpiryDate;
        internal string m_brandName;
        internal string m_tenderName;
        internal PosEntryMode m_posEntryMode;
        internal string m_aid;
        internal string m_acc;
        /// <summary>
        /// This initial list is replaced by the constructor argument, which may be null.
        /// </summary>
        internal List<CardTrackData> childNodes = new List<CardTrackData>();

        internal Dictionary<string, string> m_LoyaltyInformations;

        private string cardRef;
        private ProcessingDisposition processingDisposition;
        private string language;

        /// <summary>
        /// Empties the list in place, so any reference obtained from CardTrackDatas is emptied too.
        /// </summary>
        internal void ClearChilds()
        {
            childNodes.Clear();
        }

        /// <summary>
        /// Every argument is stored as given, with no copy or null check. A null track list or
        /// loyalty dictionary makes the matching getter return null.
        /// </summary>
        public CardData(
            PosEntryMode posEntryMode, string aid, string acc, string cardNumber, string cardNumberPrintable,
            string cardNumberPrintableCardholder, byte[] cardNumberEnc, int cardNumberEncKeyIndex, DateTime? cardExpiryDate,
            string brandName, string tenderName, List<CardTrackData> cardTrackDatas, Dictionary<string, string> loyaltyInformations,
            String cardRef, ProcessingDisposition processingDisposition, string language)
        {
            this.m_posEntryMode = posEntryMode;
            this.m_aid = aid;
            this.m_acc = acc;
            this.m_cardNumber = cardNumber;
            this.m_cardNumberPrintable = cardNumberPrintable;
            this.m_cardNumberPrintableCh = cardNumberPrintableCardholder;
            this.m_cardNumberEnc = cardNumberEnc;
            this.m_cardNumberEncKeyIndex = cardNumberEncKeyIndex;
            this.m_cardExpiryDate = cardExpiryDate;
            this.m_brandName = brandName;
            this.m_tenderName = tenderName;
            this.childNodes = cardTrackDatas;
            this.m_LoyaltyInformations = loyaltyInformations;
            this.cardRef = cardRef;
            this.processingDisposition = processingDisposition;
            this.language = language;
        }

        public string CardNumber
        {
            get
            {
                return this.m_cardNumber;
            }
        }

        public string CardNumberPrintable
        {
            get
            {
                return this.m_cardNumberPrintable;
            }
        }

        /// <summary>
        /// CardNumberPrintableCh
        /// </summary>
        public string CardNumberPrintableCh
        {
            get
            {
                return this.m_cardNumberPrintableCh;
            }
        }

        public byte[] CardNumberEnc
        {
            get
            {
                return this.m_cardNumberEnc;
            }
        }

        public int CardNumberEncKeyIndex
        {
            get
            {
                return this.m_cardNumberEncKeyIndex;
            }
        }

        public DateTime? CardExpiryDate
        {
            get
            {
                return this.m_cardExpiryDate;
            }
        }

        public string BrandName
        {
            get
            {
                return this.m_brandName;
            }
        }

        public string TenderName
        {
            get
            {
                return this.m_tenderName;
            }
        }

        public PosEntryMode PosEntryMode
        {
            get
            {
                return this.m_posEntryMode;
            }
        }

        public string Aid
        {
            get
            {
                return this.m_aid;
            }
        }

        public string Acc
        {
            get
            {
                return this.m_acc;
            }
        }

        public List<CardTrackData> CardTrackDatas
        {
            get
            {
                return childNodes;
            }
        }

        /// <summary>
        /// LoyaltyInformation
        /// </summary>
        public Dictionary<string, string> LoyaltyInformations
        {
            get
            {
                return this.m_LoyaltyInformations;
            }
        }

        /// <summary>
        /// CardRef, ProcessingDisposition and Language are the only CardData members that can be
        /// changed after construction.
        /// </summary>
        public String CardRef
        {
            get { return this.cardRef; }
            set { this.cardRef = value; }
        }

        public ProcessingDisposition ProcessingDisposition
        {
            get { return this.processingDisposition; }
            set { this.processingDisposition = value; }
        }

        public string Language
        {
            get { return this.language; }
            set { this.language = value; }
        }

        public override String ToString()
        {
            StringBuilder sb = new StringBuilder("GalteDexCardData ");
            sb.Append("[");
            // Masks all but the last four characters. For example, a 16-digit number shows twelve
            // '*' and then its last four digits. When the length is 4 or less, no '*' is added and
            // Substring(0) shows the whole number.
            if ((m_cardNumber != null) && (m_cardNumber.Length > 0)) { sb.Append(" CardNumber=" + new string('*', Math.Max(0, m_cardNumber.Length - 4)) + m_cardNumber.Substring(Math.Max(0, m_cardNumber.Length - 4))); }
            if ((m_cardNumberPrintable != null) && (m_cardNumberPrintable.Length > 0)) { sb.Append(" CardNumberPrintable=" + m_cardNumberPrintable); }
            if ((m_cardNumberPrintableCh != null) && (m_cardNumberPrintableCh.Length > 0)) { sb.Append(" CardNumberPrintableCh=" + m_cardNumberPrintableCh); }
            // Concatenating a byte array with a string uses the array's ToString, which prints
            // "System.Byte[]" and not the bytes.
            if ((m_cardNumberEnc != null) && (m_cardNumberEnc.Length > 0)) { sb.Append(" CardNumberEnc=" + m_cardNumberEnc); }
            // A key index of 0 is left out of the text.
            if (m_cardNumberEncKeyIndex != 0) { sb.Append(" CardNumberEncKeyIndex=" + m_cardNumberEncKeyIndex); }
            // The expiry date is formatted by DateTime's default conversion, which depends on the
            // current culture.
            if ((m_cardExpiryDate.HasValue) && (m_cardExpiryDate.HasValue)) { sb.Append(" CardExpiryDate=" + m_cardExpiryDate); }
            if ((m_brandName != null) && (m_brandName.Length > 0)) { sb.Append(" BrandName=" + m_brandName); }
            if ((m_tenderName != null) && (m_tenderName.Length > 0)) { sb.Append(" TenderName=" + m_tenderName); }
            if ((cardRef != null) && (cardRef.Length > 0)) { sb.Append(" CardRef=" + cardRef); }
            // Unknown disposition is left out, so the text names only a set disposition.
            if (processingDisposition != ProcessingDisposition.Unknown) { sb.Append(" ProcessingDisposition=" + processingDisposition); }
            if ((language != null) && (language.Length > 0)) { sb.Append(" Language=" + language); }
            sb.Append("]");
            return sb.ToString();
        }

    }

    /// <summary>
    /// Class GalteDexCardTrackData
    /// </summary>
    public class CardTrackData
    {
        internal byte[] m_cardTrackData;
        internal int m_trackNum;

        /// <summary>
        /// The byte array reference is stored as given, not copied.
        /// </summary>
        public CardTrackData(int trackNum, byte[] data)
        {
            this.m_trackNum = trackNum;
            this.m_cardTrackData = data;
        }

        public byte[] TrackData
        {
            get
            {
                return this.m_cardTrackData;
            }
        }

        public int TrackNum
        {
            get
            {
                return this.m_trackNum;
            }
        }

        /// <summary>
        /// Appending the byte array gives the type name "System.Byte[]", not its contents. A null
        /// array appends nothing.
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder("CardTrackData(");
            sb.Append("trackNum=");
            sb.Append(this.m_trackNum);
            if (this.m_cardTrackData != null) { sb.Append(" cardTrackData="); }
            sb.Append(this.m_cardTrackData);
            return sb.ToString();
        }

    }
}

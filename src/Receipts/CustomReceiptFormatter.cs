/*
 * Builds printable cardholder and merchant receipt text from a terminal's receipt items, following
 * line layouts the caller supplies. The three setters fill the cardholder, merchant and saldo
 * layout lists, which formatReceipt later reads. formatReceipt splits the items by recipient and
 * calls formatReceiptText once per receipt. That method writes the terminal's header lines, then
 * the recipient's layout lines, then the saldo lines when a saldo amount is present. Each layout
 * line is resolved element by element into left, center and right text, which the string overload
 * of formatReceiptAddLine pads to the print width and ends with CRLF.
 */
#region

using System;
using System.Text;
using SOLVEFEN.TimApi.Constants;
using System.Collections.Generic;

#endregion

namespace SOLVEFEN.TimApi.Receipts
{
    /// <summary>
    /// Implementation of the <see cref="ReceiptFormatter"/> interface for custom receipt formatting.
    /// </summary>
    internal class CustomReceiptFormatter : ReceiptFormatter
    {

        /// <summary>
        /// Layout lines for the cardholder receipt, in print order; empty until
        /// setLineFormatsCardholder is called.
        /// </summary>
        private List<LineFormat> lineFormatsCardholder = new List<LineFormat>();

        /// <summary>
        /// Layout lines for the merchant receipt, in print order; empty until
        /// setLineFormatsMerchant is called.
        /// </summary>
        private List<LineFormat> lineFormatsMerchant = new List<LineFormat>();

        /// <summary>
        /// Extra layout lines shared by both receipts and printed after the recipient's own lines,
        /// but only when the receipt's items include an AmountSaldo item.
        /// </summary>
        private List<LineFormat> lineFormatsSaldo = new List<LineFormat>();

        /// <summary>
        /// Replaces the cardholder layout with the entries of the given list. The entries are
        /// copied into the existing field list, so later changes to the caller's list are not seen
        /// here, though the LineFormat objects themselves are shared.
        /// </summary>
        public void setLineFormatsCardholder(List<LineFormat> lines)
        {
            this.lineFormatsCardholder.Clear();
            foreach (LineFormat lf in lines)
            {
                this.lineFormatsCardholder.Add(lf);
            }
        }

        /// <summary>
        /// Replaces the merchant layout the same way as the cardholder setter: the list is cleared
        /// and refilled, and the LineFormat objects stay shared with the caller.
        /// </summary>
        public void setLineFormatsMerchant(List<LineFormat> lines)
        {
            this.lineFormatsMerchant.Clear();
            foreach (LineFormat lf in lines)
            {
                this.lineFormatsMerchant.Add(lf);
            }
        }

        /// <summary>
        /// Replaces the saldo layout; the same clear-and-copy rule applies.
        /// </summary>
        public void setLineFormatsSaldo(List<LineFormat> lines)
        {
            this.lineFormatsSaldo.Clear();
            foreach (LineFormat lf in lines)
            {
                this.lineFormatsSaldo.Add(lf);
            }
        }

        /// <summary>
        /// This method formats a list of <see cref="Receipt"/>'s based upon the received <see cref="Terminal"/> status and the provided <see cref="ReceiptItems"/>.
        /// </summary>
        /// <param name="terminal">The received <see cref="Terminal"/> status of the device that is involved.</param>
        /// <param name="receiptItems">The list of <see cref="ReceiptItem"/>'s to be formatted into receipts.</param>
        /// <returns>A list of formatted <see cref="Receipt"/>'s.</returns>
        public List<Receipt> formatReceipt(Terminal terminal, ReceiptItems receiptItems)
        {
            // Each of these three calls builds a new list. Items marked Both are left out of the
            // cardholder and merchant lists, so they reach a receipt only through the else branch
            // below.
            var cardholderReceiptItems = filterRecipient(receiptItems, Recipient.Cardholder);
            var merchantReceiptItems = filterRecipient(receiptItems, Recipient.Merchant);
            var bothReceiptItems = filterRecipient(receiptItems, Recipient.Both);
            // Only TRANSACTION_TYPE elements use the receipt type; it is passed through to every
            // line.
            var receiptType = receiptItems.ReceiptType;

            var receipts = new List<Receipt>();

            // Without Both items, each recipient gets a receipt only if it has its own items. With
            // at least one Both item, both receipts are always formatted, even when a recipient
            // has no items of its own.
            if (bothReceiptItems.Count == 0)
            {
                // Create two separate receipts.
                if (cardholderReceiptItems.Count > 0)
                {
                    var builder = new StringBuilder();
                    // Width and flags come from the cardholder print option; getPrintOption
                    // returns null only for Both, which is never passed here.
                    formatReceiptText(builder, terminal, getPrintOption(terminal, Recipient.Cardholder).PrintWidth, getPrintOption(terminal, Recipient.Cardholder).PrintFlags, cardholderReceiptItems, receiptType, lineFormatsCardholder);

                    var receiptText = builder.ToString();
                    // A receipt is kept only when some text was produced. An empty layout, no
                    // header and no saldo lines would give an empty string, and that recipient
                    // would be dropped from the result.
                    if (receiptText.Length > 0)
                        receipts.Add(new Receipt(Recipient.Cardholder, receiptText));
                }

                if (merchantReceiptItems.Count > 0)
                {
                    var builder = new StringBuilder();
                    formatReceiptText(builder, terminal, getPrintOption(terminal, Recipient.Merchant).PrintWidth, getPrintOption(terminal, Recipient.Merchant).PrintFlags, merchantReceiptItems, receiptType, lineFormatsMerchant);

                    var receiptText = builder.ToString();
                    if (receiptText.Length > 0)
                        receipts.Add(new Receipt(Recipient.Merchant, receiptText));
                }
            }
            else
            {
                // Create one receipt for cardholder and optionally create one for merchant.
                cardholderReceiptItems.AddRange(bothReceiptItems);
                // The Both items are appended after each recipient's own items. resolveField
                // returns the first item of a matching type, so a recipient-specific item wins
                // over a Both item of the same type.
                merchantReceiptItems.AddRange(bothReceiptItems);
                var builder = new StringBuilder();
                formatReceiptText(builder, terminal, getPrintOption(terminal, Recipient.Cardholder).PrintWidth, getPrintOption(terminal, Recipient.Cardholder).PrintFlags, cardholderReceiptItems, receiptType, lineFormatsCardholder);

                var receiptText = builder.ToString();
                if (receiptText.Length > 0)
                    receipts.Add(new Receipt(Recipient.Cardholder, receiptText));

                // A new builder keeps the merchant text separate from the cardholder text, which
                // was already added.
                builder = new StringBuilder();
                formatReceiptText(builder, terminal, getPrintOption(terminal, Recipient.Merchant).PrintWidth, getPrintOption(terminal, Recipient.Merchant).PrintFlags, merchantReceiptItems, receiptType, lineFormatsMerchant);

                receiptText = builder.ToString();
                if (receiptText.Length > 0)
                    receipts.Add(new Receipt(Recipient.Merchant, receiptText));
            }

            // The result holds zero, one or two receipts, and the cardholder receipt, when
            // present, is always first.
            return receipts;
        }

        /// <summary>
        /// Writes one whole receipt into builder, in three parts. First come the header lines from
        /// the terminal config, then every line of lineFormats, then the saldo lines when they
        /// apply. All lines are padded to width.
        /// </summary>
        protected void formatReceiptText(StringBuilder builder, Terminal terminal, int width, List<PrintFlag> flags, List<ReceiptItem> receiptItems, ReceiptType receiptType, List<LineFormat> lineFormats)
        {
            var configData = terminal.ConfigData;

            // The header is skipped when the terminal has no config data or the recipient's flags
            // contain SuppressHeader.
            if (configData != null && !flags.Contains(PrintFlag.SuppressHeader))
            {
                foreach (var item in configData.ReceiptHeader)
                {
                    // Each header string is printed as left-only text with space padding. A header
                    // string longer than width is wrapped onto several lines by the string
                    // overload.
                    formatReceiptAddLine(builder, width, item, "", "", ' ');
                }
            }

            foreach (var lineFormat in lineFormats)
            {
                formatReceiptAddLine(builder, terminal, width, flags, lineFormat, receiptItems, receiptType);
            }

            // Saldo lines depend only on an AmountSaldo item being present, not on its value. An
            // empty AmountSaldo value still triggers them, and fields resolve to "NA".
            if (hasReceiptItemType(receiptItems, ReceiptItemType.AmountSaldo))
            {
                foreach (var lineFormat in lineFormatsSaldo)
                {
                    formatReceiptAddLine(builder, terminal, width, flags, lineFormat, receiptItems, receiptType);
                }
            }
        }

        /// <summary>
        /// Linear scan that stops at the first item of the given type; false for an empty list.
        /// </summary>
        protected bool hasReceiptItemType(List<ReceiptItem> receiptItems, ReceiptItemType type)
        {
            foreach (var receiptItem in receiptItems)
            {
                if (receiptItem.ReceiptItemType == type)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Keeps the items whose Recipient equals the given one exactly, in their original order.
        /// Returns an empty list when none match.
        /// </summary>
        protected List<ReceiptItem> filterRecipient(ReceiptItems receiptItems, Recipient recipient)
        {
            var result = new List<ReceiptItem>();
            foreach (var receiptItem in receiptItems.ReceiptItem)
            {
                if (receiptItem.Recipient == recipient)
                    result.Add(receiptItem);
            }

            return result;
        }

        /// <summary>
        /// Maps a recipient to the terminal's matching print option. Any other recipient, such as
        /// Both, gives null.
        /// </summary>
        protected PrintOption getPrintOption(Terminal terminal, Recipient recipient)
        {
            if (recipient == Recipient.Cardholder)
                return terminal.PrintOptions.Cardholder;
            if (recipient == Recipient.Merchant)
                return terminal.PrintOptions.Merchant;
            return null;
        }

        /// <summary>
        /// Turns one LineFormat into one output line, or into nothing when its condition is
        /// suppressed by the flags. Each element's value is appended to the left, center or right
        /// text by its alignment. Elements with the same alignment are concatenated in list order,
        /// with no separator.
        /// </summary>
        protected void formatReceiptAddLine(StringBuilder builder, Terminal terminal, int width, List<PrintFlag> flags, LineFormat lineFormat, List<ReceiptItem> receiptItems, ReceiptType receiptType)
        {
            String textLeft = "";
            String textCenter = "";
            String textRight = "";

            foreach (TextElement textElement in lineFormat.getElements())
            {
                // Stays null only for a TRANSACTION_TYPE element whose receipt type has no label
                // below, or for a type with no case. Such an element adds nothing to the line.
                String value = null;

                switch (textElement.getType())
                {
                    case TextType.FIELD_ACC_PER:
                        // Each FIELD_ case reads the first receipt item of the matching type;
                        // resolveField returns "NA" when none exists or its value is empty.
                        value = resolveField(receiptItems, ReceiptItemType.AccPer);
                        break;
                    case TextType.FIELD_ACQ_ID:
                        value = resolveField(receiptItems, ReceiptItemType.AcqId);
                        break;
                    case TextType.FIELD_ACT_ID:
                        value = resolveField(receiptItems, ReceiptItemType.ActId);
                        break;
                    case TextType.FIELD_AID:
                        value = resolveField(receiptItems, ReceiptItemType.Aid);
                        break;
                    case TextType.FIELD_AMOUNT:
                        value = resolveField(receiptItems, ReceiptItemType.Amount);
                        break;
                    case TextType.FIELD_AMOUNT_DCC:
                        value = resolveField(receiptItems, ReceiptItemType.AmountDcc);
                        break;
                    case TextType.FIELD_AMOUNT_OTHER:
                        value = resolveField(receiptItems, ReceiptItemType.AmountOther);
                        break;
                    case TextType.FIELD_AMOUNT_SALDO:
                        value = resolveField(receiptItems, ReceiptItemType.AmountSaldo);
                        break;
                    case TextType.FIELD_AUTH_CODE:
                        value = resolveField(receiptItems, ReceiptItemType.AuthCode);
                        break;
                    case TextType.FIELD_BRAND_NAME:
                        value = resolveField(receiptItems, ReceiptItemType.BrandName);
                        break;
                    case TextType.FIELD_CARD_EXPIRY_DATE:
                        value = resolveField(receiptItems, ReceiptItemType.CardExpiryDate);
                        break;
                    case TextType.FIELD_CARD_NUMBER_ENC:
                        value = resolveField(receiptItems, ReceiptItemType.CardNumberEnc);
                        break;
                    case TextType.FIELD_CARD_NUMBER_PRINTABLE_CARDHOLDER:
                        value = resolveField(receiptItems, ReceiptItemType.CardNumberPrintableCardholder);
                        break;
                    case TextType.FIELD_CARD_NUMBER_PRINTABLE_MERCHANT:
                        value = resolveField(receiptItems, ReceiptItemType.CardNumberPrintableMerchant);
                        break;
                    case TextType.FIELD_CURRENCY:
                        value = resolveField(receiptItems, ReceiptItemType.Currency);
                        break;
                    case TextType.FIELD_CURRENCY_DCC:
                        value = resolveField(receiptItems, ReceiptItemType.CurrencyDcc);
                        break;
                    case TextType.FIELD_DCC_DISCLAIMER:
                        value = resolveField(receiptItems, ReceiptItemType.DccDisclaimer);
                        break;
                    case TextType.FIELD_DISCLAIMER:
                        value = resolveField(receiptItems, ReceiptItemType.Disclaimer);
                        break;
                    case TextType.FIELD_EXPONENT:
                        value = resolveField(receiptItems, ReceiptItemType.Exponent);
                        break;
                    case TextType.FIELD_EXPONENT_DCC:
                        value = resolveField(receiptItems, ReceiptItemType.ExponentDcc);
                        break;
                    case TextType.FIELD_MARKUP_DCC:
                        value = resolveField(receiptItems, ReceiptItemType.MarkupDcc);
                        break;
                    case TextType.FIELD_MARKUP_EXPONENT_DCC:
                        value = resolveField(receiptItems, ReceiptItemType.MarkupExponentDcc);
                        break;
                    case TextType.FIELD_POS_ENTRY_MODE:
                        value = resolveField(receiptItems, ReceiptItemType.PosEntryMode);
                        break;
                    case TextType.FIELD_RATE_DCC:
                        value = resolveField(receiptItems, ReceiptItemType.RateDcc);
                        break;
                    case TextType.FIELD_RATE_EXPONENT_DCC:
                        value = resolveField(receiptItems, ReceiptItemType.RateExponentDcc);
                        break;
                    case TextType.FIELD_TIME_STAMP_DATE:
                        value = resolveField(receiptItems, ReceiptItemType.TimeStampDate);
                        break;
                    case TextType.FIELD_TIME_STAMP_TIME:
                        value = resolveField(receiptItems, ReceiptItemType.TimeStampTime);
                        break;
                    case TextType.FIELD_TRM_ID:
                        value = resolveField(receiptItems, ReceiptItemType.TrmId);
                        break;
                    case TextType.FIELD_TRX_REF_NUM:
                        value = resolveField(receiptItems, ReceiptItemType.TrxRefNum);
                        break;
                    case TextType.FIELD_TRX_SEQ_CNT:
                        value = resolveField(receiptItems, ReceiptItemType.TrxSeqCnt);
                        break;
                    case TextType.FIELD_ECR_SEQ_CNT:
                        value = resolveField(receiptItems, ReceiptItemType.EcrSeqCounter);
                        break;
                    case TextType.POS_ID:
                        // POS_ID and USER_ID come from the terminal, not from the receipt items.
                        value = terminal.PosId;
                        break;
                    case TextType.TEXT:
                        value = textElement.getText();
                        break;
                    case TextType.TRANSACTION_TYPE:
                        // Only Credit, Purchase and Reversal receive a fixed label; any other
                        // receipt type leaves value null.
                        switch (receiptType)
                        {
                            case ReceiptType.Credit:
                                value = "Gutschrift";
                                break;
                            case ReceiptType.Purchase:
                                value = "Buchung";
                                break;
                            case ReceiptType.Reversal:
                                value = "Storno";
                                break;
                        }
                        break;
                    case TextType.USER_ID:
                        // Concatenating with an empty string turns the user id into its string
                        // form; a null id yields an empty string, so the element adds nothing.
                        value = terminal.UserId + "";
                        break;
                }

                if (value != null)
                    switch (textElement.getAlignment())
                    {
                        case TextAlignment.CENTER:
                            textCenter += value;
                            break;
                        case TextAlignment.LEFT:
                            textLeft += value;
                            break;
                        case TextAlignment.RIGHT:
                            textRight += value;
                            break;
                    }
            }

            // The whole line is resolved before this check. A line tied to a condition is then
            // dropped without appending anything when the flag listed for that condition is set.
            // NONE matches no case, so such a line is always printed.
            switch (lineFormat.condition)
            {
                case Condition.ECR_INFO:
                    if (flags.Contains(PrintFlag.SuppressEcrInfo))
                        return;
                    break;
                case Condition.EFT_INFO:
                    if (flags.Contains(PrintFlag.SuppressEftInfo))
                        return;
                    break;
                case Condition.SIGNATURE:
                    if (flags.Contains(PrintFlag.SuppressHeader))
                        return;
                    break;
            }

            // Hands the three parts to the string overload, which spaces them across the width
            // with this line's padding character.
            formatReceiptAddLine(builder, width, textLeft, textCenter, textRight, lineFormat.getPadding());
        }

        /// <summary>
        /// Returns the value of the first item with the given type. The string "NA" stands in both
        /// when no item matches and when the match has a null or empty value, so callers never
        /// receive null.
        /// </summary>
        protected string resolveField(List<ReceiptItem> receiptItems, ReceiptItemType field)
        {
            foreach (ReceiptItem receiptItem in receiptItems)
            {
                if (receiptItem.ReceiptItemType == field)
                {
                    if (receiptItem.Value == null || receiptItem.Value.Length == 0)
                        return "NA";
                    return receiptItem.Value;
                }
            }

            return "NA";
        }

        /// <summary>
        /// Lays out one line: left text, padding, center text, padding, right text, then CRLF. At
        /// least one padding character separates each pair of non-empty neighbours. The rest of the
        /// width is split between the two gaps, with the odd character going right. Example: width
        /// 20, left "Total", right "12.50": the minimum gap is 1, leaving 20-5-5-1 = 9, so 4 goes
        /// left and 5 right, giving 5 padding characters on each side of the empty center.
        /// </summary>
        protected void formatReceiptAddLine(StringBuilder builder, int width, string left, string center, string right, char paddingChar)
        {
            int l = left.Length;
            int c = center.Length;
            int r = right.Length;
            int spaceLeft = 0;
            int spaceRight = 0;

            // Separators only between neighbours that both have text; left and right with an empty
            // center still need one.
            if (l > 0 && c > 0)
                spaceLeft = 1;

            if (c > 0 && r > 0)
                spaceRight = 1;

            if (l > 0 && c == 0 && r > 0)
                spaceLeft = 1;

            // Space left over after texts and separators. It can be zero or negative when the
            // texts fill or exceed the width; the line then keeps only the minimum separators and
            // may be longer than width.
            int spaceLeftRight = width - l - c - r - spaceLeft - spaceRight;

            if (spaceLeftRight > 0)
            {
                // Example: left 3, center 4, right 3, width 20 gives 20-10-2 = 8 spare, so sl = 4
                // and both gaps become 5, for a total of 20. The center is truly centered only
                // when left and right have the same length.
                int sl = spaceLeftRight/2;
                spaceLeft += sl;
                spaceRight += spaceLeftRight - sl;
            }

            // if we got only text left and it is too long, we make a new line
            if (l > width && c == 0 && r == 0)
            {
                // Cuts the left text into width-sized pieces, each ending in CRLF. Example: width
                // 10 and 25 characters give lines of 10, 10 and 5.
                while (left.Length > width)
                {
                    builder.Append(left.Substring(0, width));
                    builder.Append("\r\n");
                    left = left.Substring(width);
                }
                builder.Append(left);
                builder.Append("\r\n");
                return;
            }

            builder.Append(left);
            if (spaceLeft > 0)
                builder.Append(new string(new char[spaceLeft]).Replace('\0', paddingChar));
            builder.Append(center);
            if (spaceRight > 0)
                builder.Append(new string(new char[spaceRight]).Replace('\0', paddingChar));
            builder.Append(right);
            builder.Append("\r\n");
            return;
        }

        /// <summary>
        /// One piece of a layout line: either literal text or a placeholder resolved when the line
        /// is formatted, plus the side of the line it goes to.
        /// </summary>
        public class TextElement
        {
            private TextType type;
            private TextAlignment alignment;
            private String text;

            public TextType getType()
            {
                return type;
            }

            public TextAlignment getAlignment()
            {
                return alignment;
            }

            public String getText()
            {
                return text;
            }

            /// <summary>
            /// Literal-text element; its type is always TEXT, so getText supplies the printed
            /// value.
            /// </summary>
            public TextElement(String text, TextAlignment alignment)
            {
                type = TextType.TEXT;
                this.alignment = alignment;
                this.text = text;
            }

            /// <summary>
            /// Placeholder element; its text is set to empty, because only the type decides the
            /// value.
            /// </summary>
            public TextElement(TextType type, TextAlignment alignment)
            {
                this.type = type;
                this.alignment = alignment;
                this.text = "";
            }
        }

        /// <summary>
        /// One layout line: its elements, the character used to fill gaps and an optional condition
        /// that can suppress it. Example: no elements with padding '-' at width 20 gives 10 + 10
        /// gap characters, a full line of dashes.
        /// </summary>
        public class LineFormat
        {
            private List<TextElement> elements;
            /// <summary>
            /// Public field read by formatReceiptAddLine; NONE, the default in every constructor
            /// without a condition argument, never suppresses the line.
            /// </summary>
            public Condition condition;

            /// <summary>
            /// Fill character for the gaps between left, center and right text; a space unless a
            /// constructor receives another.
            /// </summary>
            private char padding;

            public List<TextElement> getElements()
            {
                return elements;
            }

            public char getPadding()
            {
                return padding;
            }

            public LineFormat()
            {
                elements = new List<TextElement>();
                padding = ' ';
                condition = Condition.NONE;
            }

            /// <summary>
            /// Every constructor taking elements copies them into a new list, so later changes to
            /// the caller's list do not alter this line.
            /// </summary>
            public LineFormat(List<TextElement> elements)
            {
                this.elements = new List<TextElement>(elements);
                padding = ' ';
                condition = Condition.NONE;
            }

            public LineFormat(List<TextElement> elements, char padding)
            {
                this.elements = new List<TextElement>(elements);
                this.padding = padding;
                condition = Condition.NONE;
            }

            public LineFormat(Condition condition)
            {
                this.elements = new List<TextElement>();
                padding = ' ';
                this.condition = condition;
            }

            public LineFormat(Condition condition, List<TextElement> elements)
            {
                this.elements = new List<TextElement>(elements);
                padding = ' ';
                this.condition = condition;
            }

            public LineFormat(Condition condition, List<TextElement> elements, char padding)
            {
                this.elements = new List<TextElement>(elements);
                this.padding = padding;
                this.condition = condition;
            }
        }

        /// <summary>
        /// Links a layout line to a print flag: ECR_INFO to SuppressEcrInfo, EFT_INFO to
        /// SuppressEftInfo and SIGNATURE to SuppressHeader.
        /// </summary>
        public enum Condition
        {
            NONE,
            ECR_INFO,
            EFT_INFO,
            SIGNATURE    
        }

        /// <summary>
        /// What an element prints. TEXT means literal text, USER_ID, POS_ID and TRANSACTION_TYPE
        /// come from the terminal or receipt type, and each FIELD_ value maps to one receipt item
        /// type in formatReceiptAddLine.
        /// </summary>
        public enum TextType
        {
            TEXT,

            USER_ID,
            POS_ID,
            TRANSACTION_TYPE,

            FIELD_ACT_ID,
            FIELD_ACC_PER,
            FIELD_ACQ_ID,
            FIELD_AID,
            FIELD_AMOUNT,
            FIELD_AMOUNT_DCC,
            FIELD_AMOUNT_OTHER,
            FIELD_AUTH_CODE,
            FIELD_BRAND_NAME,
            FIELD_CURRENCY,
            FIELD_CURRENCY_DCC,
            FIELD_DCC_DISCLAIMER,
            FIELD_DISCLAIMER,
            FIELD_EXPONENT,
            FIELD_EXPONENT_DCC,
            FIELD_MARKUP_DCC,
            FIELD_MARKUP_EXPONENT_DCC,
            FIELD_CARD_NUMBER_PRINTABLE_MERCHANT,
            FIELD_CARD_NUMBER_PRINTABLE_CARDHOLDER,
            FIELD_RATE_DCC,
            FIELD_RATE_EXPONENT_DCC,
            FIELD_TIME_STAMP_DATE,
            FIELD_TIME_STAMP_TIME,
            FIELD_TRM_ID,
            FIELD_TRX_REF_NUM,
            FIELD_TRX_SEQ_CNT,
            FIELD_POS_ENTRY_MODE,
            FIELD_CARD_EXPIRY_DATE,
            FIELD_CARD_NUMBER_ENC,
            FIELD_AMOUNT_SALDO,
            FIELD_ECR_SEQ_CNT
        }

        /// <summary>
        /// Chooses which of the three text parts of a line an element's value is appended to.
        /// </summary>
        public enum TextAlignment
        {
            LEFT,
            RIGHT,
            CENTER
        }

    }
}

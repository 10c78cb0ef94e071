/*
 * Defines the layout of a standard receipt as three lists of row formats: one for the merchant
 * copy, one for the cardholder copy and one for a saldo block. All three are built once in the
 * constructor and handed to the base formatter through its three setters. Each row is a LineFormat
 * made of TextElements, each either fixed label text or a TextType field, with a left or right
 * alignment; a LineFormat with no elements is a blank row. Some rows also carry a Condition. This
 * class only describes the layout and does not fill or print it.
 */
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Receipts
{
    internal class NormalReceiptFormatter : CustomReceiptFormatter
    {
        public NormalReceiptFormatter()
        {
            // lineElements is pointed at a fresh list before every row rather than cleared, so no
            // two LineFormats share an element list and later rows cannot alter earlier ones.
            List<TextElement> lineElements;
            // Reused for all three sections. It is replaced with a new list after each setter
            // call, so the list given to one setter is not extended by the next section.
            List<LineFormat> lines = new List<LineFormat>(); 
            //**********************************************
            //*************** Merchant Start ***************
            //**********************************************
            // print blank line
            lines.Add(new LineFormat());

            //Attendant_Id
            lineElements = new List<TextElement>();
            // A fixed label and a field share the row, with the label left-aligned and the USER_ID
            // field right-aligned; most rows below follow this pattern.
            lineElements.Add(new TextElement($"Attendant-Id: ", TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.USER_ID, TextAlignment.RIGHT));
            lines.Add(new LineFormat(lineElements));

            //Ecr_id
            lineElements = new List<TextElement>();
            lineElements.Add(new TextElement($"ECR-Id: ", TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.POS_ID, TextAlignment.RIGHT));
            // Built with Condition.ECR_INFO, as is the ECR-Seq row after it. The EFT Ref-No row
            // uses Condition.EFT_INFO, and every other row in this section has no condition.
            lines.Add(new LineFormat(Condition.ECR_INFO, lineElements));

            //ECR_Seq-Cnt
            lineElements = new List<TextElement>();
            lineElements.Add(new TextElement($"ECR-Seq: ", TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_ECR_SEQ_CNT, TextAlignment.RIGHT));
            lines.Add(new LineFormat(Condition.ECR_INFO, lineElements));

            //EFT Reference
            lineElements = new List<TextElement>();
            lineElements.Add(new TextElement($"EFT Ref-No: ", TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_TRX_SEQ_CNT, TextAlignment.RIGHT));
            lines.Add(new LineFormat(Condition.EFT_INFO, lineElements));

            // print blank line
            lines.Add(new LineFormat());

            //transaction typ + brand 
            lineElements = new List<TextElement>();
            // Both elements are fields with no label: the transaction type on the left and the
            // brand name on the right.
            lineElements.Add(new TextElement(TextType.TRANSACTION_TYPE, TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_BRAND_NAME, TextAlignment.RIGHT));
            lines.Add(new LineFormat(lineElements));

            //cardnumber + entyrymode
            lineElements = new List<TextElement>();
            // The merchant copy uses the merchant variant of the printable card number and adds
            // the entry mode beside it; the cardholder section uses the cardholder variant alone.
            lineElements.Add(new TextElement(TextType.FIELD_CARD_NUMBER_PRINTABLE_MERCHANT, TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_POS_ENTRY_MODE, TextAlignment.RIGHT));
            lines.Add(new LineFormat(lineElements));

            //expiry date
            lineElements = new List<TextElement>();
            // The expiry date row appears only in the merchant section.
            lineElements.Add(new TextElement("Expiration Date: ", TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_CARD_EXPIRY_DATE, TextAlignment.RIGHT));
            lines.Add(new LineFormat(lineElements));

            // print blank line
            lines.Add(new LineFormat());

            //Date + Time
            lineElements = new List<TextElement>();
            // Date and time come from two separate fields and sit at the two ends of one row.
            lineElements.Add(new TextElement(TextType.FIELD_TIME_STAMP_DATE, TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_TIME_STAMP_TIME, TextAlignment.RIGHT));
            lines.Add(new LineFormat(lineElements));

            //Trm_Id
            lineElements = new List<TextElement>();
            // From Trm-Id to Auth. Code, the rows match the cardholder section, except that the
            // cardholder section has no Trx. Ref-No row.
            lineElements.Add(new TextElement($"Trm-Id: ", TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_TRM_ID, TextAlignment.RIGHT));
            lines.Add(new LineFormat(lineElements));

            //Act_Id
            lineElements = new List<TextElement>();
            lineElements.Add(new TextElement($"Act-Id: ", TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_ACT_ID, TextAlignment.RIGHT));
            lines.Add(new LineFormat(lineElements));

            //Aid
            lineElements = new List<TextElement>();
            lineElements.Add(new TextElement($"AID: ", TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_AID, TextAlignment.RIGHT));
            lines.Add(new LineFormat(lineElements));

            //Trx_Seq_Cnt
            lineElements = new List<TextElement>();
            lineElements.Add(new TextElement($"Trx. Seq-Cnt: ", TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_TRX_SEQ_CNT, TextAlignment.RIGHT));
            lines.Add(new LineFormat(lineElements));

            //Trx_Ref_Num
            lineElements = new List<TextElement>();
            // This row has no counterpart in the cardholder section.
            lineElements.Add(new TextElement($"Trx. Ref-No: ", TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_TRX_REF_NUM, TextAlignment.RIGHT));
            lines.Add(new LineFormat(lineElements));

            //Auth_Code
            lineElements = new List<TextElement>();
            lineElements.Add(new TextElement($"Auth. Code: ", TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_AUTH_CODE, TextAlignment.RIGHT));
            lines.Add(new LineFormat(lineElements));

            //EPF
            lineElements = new List<TextElement>();
            // The EPF row, filled from FIELD_CARD_NUMBER_ENC, appears only in the merchant
            // section.
            lineElements.Add(new TextElement($"EPF: ", TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_CARD_NUMBER_ENC, TextAlignment.RIGHT));
            lines.Add(new LineFormat(lineElements));

            // print blank line
            lines.Add(new LineFormat());

            //Total-EFT
            lineElements = new List<TextElement>();
            // Three elements: the label and the currency are both left-aligned, with the label
            // first in the list, and the amount is right-aligned.
            lineElements.Add(new TextElement("Total-EFT ", TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_CURRENCY, TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_AMOUNT, TextAlignment.RIGHT));
            lines.Add(new LineFormat(lineElements));

            // print 2 blank lines
            lines.Add(new LineFormat());
            // Two blank rows close the merchant section, and the cardholder section ends the same
            // way.
            lines.Add(new LineFormat());

            // Hands the finished merchant list to the base class before the variable is pointed at
            // a new list for the cardholder section.
            setLineFormatsMerchant(lines);
            //*************** Merchant End ***************


            //**********************************************
            //*************** Cardholder Start ***************
            //**********************************************

            lines = new List<LineFormat>();

            // print blank line
            lines.Add(new LineFormat());

            //Attendant_Id
            lineElements = new List<TextElement>();
            // The cardholder section opens with the same four header rows as the merchant section,
            // with the same conditions.
            lineElements.Add(new TextElement($"Attendant-Id: ", TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.USER_ID, TextAlignment.RIGHT));
            lines.Add(new LineFormat(lineElements));

            //Ecr_id
            lineElements = new List<TextElement>();
            lineElements.Add(new TextElement($"ECR-Id: ", TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.POS_ID, TextAlignment.RIGHT));
            lines.Add(new LineFormat(Condition.ECR_INFO, lineElements));

            //ECR_Seq-Cnt
            lineElements = new List<TextElement>();
            lineElements.Add(new TextElement($"ECR-Seq: ", TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_ECR_SEQ_CNT, TextAlignment.RIGHT));
            lines.Add(new LineFormat(Condition.ECR_INFO, lineElements));

            //EFT Reference
            lineElements = new List<TextElement>();
            lineElements.Add(new TextElement($"EFT Ref-No: ", TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_TRX_SEQ_CNT, TextAlignment.RIGHT));
            lines.Add(new LineFormat(Condition.EFT_INFO, lineElements));

            // print blank line
            lines.Add(new LineFormat());

            //transaction typ + brand 
            lineElements = new List<TextElement>();
            lineElements.Add(new TextElement(TextType.TRANSACTION_TYPE, TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_BRAND_NAME, TextAlignment.RIGHT));
            lines.Add(new LineFormat(lineElements));

            //cardnumber 
            lineElements = new List<TextElement>();
            // Only the cardholder variant of the card number, with no entry mode beside it.
            lineElements.Add(new TextElement(TextType.FIELD_CARD_NUMBER_PRINTABLE_CARDHOLDER, TextAlignment.LEFT));
            lines.Add(new LineFormat(lineElements));

            // print blank line
            lines.Add(new LineFormat());

            //Date + Time
            lineElements = new List<TextElement>();
            lineElements.Add(new TextElement(TextType.FIELD_TIME_STAMP_DATE, TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_TIME_STAMP_TIME, TextAlignment.RIGHT));
            lines.Add(new LineFormat(lineElements));

            //Trm_Id
            lineElements = new List<TextElement>();
            lineElements.Add(new TextElement($"Trm-Id: ", TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_TRM_ID, TextAlignment.RIGHT));
            lines.Add(new LineFormat(lineElements));

            //Act_Id
            lineElements = new List<TextElement>();
            lineElements.Add(new TextElement($"Act-Id: ", TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_ACT_ID, TextAlignment.RIGHT));
            lines.Add(new LineFormat(lineElements));

            //Aid
            lineElements = new List<TextElement>();
            lineElements.Add(new TextElement($"AID: ", TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_AID, TextAlignment.RIGHT));
            lines.Add(new LineFormat(lineElements));

            //Trx_Seq_Cnt
            lineElements = new List<TextElement>();
            lineElements.Add(new TextElement($"Trx. Seq-Cnt: ", TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_TRX_SEQ_CNT, TextAlignment.RIGHT));
            lines.Add(new LineFormat(lineElements));

            //Auth_Code
            lineElements = new List<TextElement>();
            lineElements.Add(new TextElement($"Auth. Code: ", TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_AUTH_CODE, TextAlignment.RIGHT));
            lines.Add(new LineFormat(lineElements));

            // print blank line
            lines.Add(new LineFormat());

            //Total-EFT
            lineElements = new List<TextElement>();
            // Same total row as in the merchant section: the label and currency on the left and
            // FIELD_AMOUNT on the right.
            lineElements.Add(new TextElement("Total-EFT ", TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_CURRENCY, TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_AMOUNT, TextAlignment.RIGHT));
            lines.Add(new LineFormat(lineElements));

            // print 2 blank lines
            lines.Add(new LineFormat());
            lines.Add(new LineFormat());

            // Hands the cardholder list to the base class; the saldo section again starts from a
            // new list.
            setLineFormatsCardholder(lines);

            //*************** Cardholder End ***************

            //**********************************************
            //*************** Saldo Start ***************
            //**********************************************

            lines = new List<LineFormat>();

            // print blank line
            lines.Add(new LineFormat());

            //Saldo
            lineElements = new List<TextElement>();
            // The saldo section holds a single blank row and this row, which pairs the currency
            // with FIELD_AMOUNT_SALDO instead of FIELD_AMOUNT.
            lineElements.Add(new TextElement("Saldo ", TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_CURRENCY, TextAlignment.LEFT));
            lineElements.Add(new TextElement(TextType.FIELD_AMOUNT_SALDO, TextAlignment.RIGHT));
            lines.Add(new LineFormat(lineElements));

            // Last of the three setter calls; nothing is added to any list after this.
            setLineFormatsSaldo(lines);

            //*************** Saldo End ***************
        }
    }
}

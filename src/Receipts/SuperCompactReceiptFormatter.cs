 /*
  * Defines the fixed line layouts of a compact receipt in three variants, merchant, cardholder and
  * saldo, and registers each one through the inherited setLineFormats methods. All of the work
  * happens in the constructor. Each layout is a list of LineFormat rows, and each row is a list of
  * TextElement items, each being either literal text or a TextType field and aligned left or
  * right. The merchant layout has 11 rows, the cardholder layout 10 and the saldo layout 2.
  */
 using System.Collections.Generic;
 using SOLVEFEN.TimApi;
 using SOLVEFEN.TimApi.Protocol.Galtedex;
 
 namespace SOLVEFEN.TimApi.Receipts
 {
     /* <summary>
      * Provides the receipt-formatter class to be used for a super compact receipts for both merchant, cardholder and saldo.
      * </summary> */
 
     internal class SuperCompactReceiptFormatter : CustomReceiptFormatter
     {
         /// <summary>
         /// Row order in each list is the print order. A LineFormat built without arguments is a
         /// blank row, and the character passed as the second argument is that row's fill
         /// character.
         /// </summary>
         public SuperCompactReceiptFormatter()
         {
             List<LineFormat> lineFormatList = new List<LineFormat>();
             // lf gets a new list for every row instead of being cleared, so no two LineFormat
             // objects receive the same list instance.
             List<TextElement> lf = null;
             //standard empty line at the beginning
             lineFormatList.Add(new LineFormat());
             //-- user-id, pos-id, ecr-sequence-counter, transaction-sequence-counter.
             lf = new List<TextElement>();
             lf.Add(new TextElement(TextType.USER_ID, TextAlignment.LEFT));
             lf.Add(new TextElement("/", TextAlignment.LEFT));
             lf.Add(new TextElement(TextType.POS_ID, TextAlignment.LEFT));
             lf.Add(new TextElement("/", TextAlignment.LEFT));
             lf.Add(new TextElement(TextType.FIELD_ECR_SEQ_CNT, TextAlignment.LEFT));
             // The transaction counter is the only right-aligned item on this row, which sets it
             // apart from the user, POS and ECR values grouped on the left.
             lf.Add(new TextElement(TextType.FIELD_TRX_SEQ_CNT, TextAlignment.RIGHT));
             // filled by '*'
             lineFormatList.Add(new LineFormat(lf, '*'));
             // empty line
             lineFormatList.Add(new LineFormat());
             //-- transaction-type, brand-name.
             lf = new List<TextElement>();
             lf.Add(new TextElement(TextType.TRANSACTION_TYPE, TextAlignment.LEFT));
             lf.Add(new TextElement(TextType.FIELD_BRAND_NAME, TextAlignment.RIGHT));
             lineFormatList.Add(new LineFormat(lf));
             //-- card-number, entry-mode, expiry-date.
             lf = new List<TextElement>();
             // The merchant copy prints the merchant variant of the card number, then the entry
             // mode, then the expiry date right-aligned after the literal "EXP:".
             lf.Add(new TextElement(TextType.FIELD_CARD_NUMBER_PRINTABLE_MERCHANT, TextAlignment.LEFT));
             lf.Add(new TextElement(" ", TextAlignment.LEFT));
             lf.Add(new TextElement(TextType.FIELD_POS_ENTRY_MODE, TextAlignment.LEFT));
             lf.Add(new TextElement("EXP:", TextAlignment.RIGHT));
             lf.Add(new TextElement(TextType.FIELD_CARD_EXPIRY_DATE, TextAlignment.RIGHT));
             lineFormatList.Add(new LineFormat(lf));
             //-- date, time.
             lf = new List<TextElement>();
             lf.Add(new TextElement(TextType.FIELD_TIME_STAMP_DATE, TextAlignment.LEFT));
             lf.Add(new TextElement(TextType.FIELD_TIME_STAMP_TIME, TextAlignment.RIGHT));
             lineFormatList.Add(new LineFormat(lf));
             //-- terminal-id, actor-id, aid, transaction-sequence-counter, transaction-reference, auth-code, encrypted card-number.
             lf = new List<TextElement>();
             // Literal separators join the fields on one row in this order: # terminal / actor /
             // AID * sequence * reference / auth code / encrypted card number #.
             lf.Add(new TextElement("#", TextAlignment.LEFT));
             lf.Add(new TextElement(TextType.FIELD_TRM_ID, TextAlignment.LEFT));
             lf.Add(new TextElement("/", TextAlignment.LEFT));
             lf.Add(new TextElement(TextType.FIELD_ACT_ID, TextAlignment.LEFT));
             lf.Add(new TextElement("/", TextAlignment.LEFT));
             lf.Add(new TextElement(TextType.FIELD_AID, TextAlignment.LEFT));
             lf.Add(new TextElement("*", TextAlignment.LEFT));
             lf.Add(new TextElement(TextType.FIELD_TRX_SEQ_CNT, TextAlignment.LEFT));
             lf.Add(new TextElement("*", TextAlignment.LEFT));
             lf.Add(new TextElement(TextType.FIELD_TRX_REF_NUM, TextAlignment.LEFT));
             lf.Add(new TextElement("/", TextAlignment.LEFT));
             lf.Add(new TextElement(TextType.FIELD_AUTH_CODE, TextAlignment.LEFT));
             lf.Add(new TextElement("/", TextAlignment.LEFT));
             lf.Add(new TextElement(TextType.FIELD_CARD_NUMBER_ENC, TextAlignment.LEFT));
             lf.Add(new TextElement("#", TextAlignment.LEFT));
             lineFormatList.Add(new LineFormat(lf));
             //-- empty line, then "Total-EFT ", currency, amount.
             lineFormatList.Add(new LineFormat());
             lf = new List<TextElement>();
             // The trailing space in "Total-EFT " keeps the label apart from the currency code,
             // and the amount is right-aligned.
             lf.Add(new TextElement("Total-EFT ", TextAlignment.LEFT));
             lf.Add(new TextElement(TextType.FIELD_CURRENCY, TextAlignment.LEFT));
             lf.Add(new TextElement(TextType.FIELD_AMOUNT, TextAlignment.RIGHT));
             lineFormatList.Add(new LineFormat(lf));
             //-- 2 additional empty lines
             lineFormatList.Add(new LineFormat());
             lineFormatList.Add(new LineFormat());
 
             // The merchant layout ends here with 11 rows, 5 of them blank.
             this.setLineFormatsMerchant(lineFormatList);
 
             // ----------------------------
             lineFormatList = new List<LineFormat>();
             //standard empty line at the beginning
             lineFormatList.Add(new LineFormat());
 
             // lineFormatList was replaced by a new list rather than cleared, so the list already
             // passed to setLineFormatsMerchant is left unchanged. This header row repeats the
             // merchant one item for item.
             lf = new List<TextElement>();
             lf.Add(new TextElement(TextType.USER_ID, TextAlignment.LEFT));
             lf.Add(new TextElement("/", TextAlignment.LEFT));
             lf.Add(new TextElement(TextType.POS_ID, TextAlignment.LEFT));
             lf.Add(new TextElement("/", TextAlignment.LEFT));
             lf.Add(new TextElement(TextType.FIELD_ECR_SEQ_CNT, TextAlignment.LEFT));
             lf.Add(new TextElement(TextType.FIELD_TRX_SEQ_CNT, TextAlignment.RIGHT));
             // filled by '*'
             lineFormatList.Add(new LineFormat(lf, '*'));
             lineFormatList.Add(new LineFormat());
 
             // -- transaction-type, brand-name.
             lf = new List<TextElement>();
             lf.Add(new TextElement(TextType.TRANSACTION_TYPE, TextAlignment.LEFT));
             lf.Add(new TextElement(TextType.FIELD_BRAND_NAME, TextAlignment.RIGHT));
             lineFormatList.Add(new LineFormat(lf));
 
             // -- card-number.
             lf = new List<TextElement>();
             // The cardholder copy uses the cardholder variant of the card number, alone on its
             // row, with no entry mode or expiry date.
             lf.Add(new TextElement(TextType.FIELD_CARD_NUMBER_PRINTABLE_CARDHOLDER, TextAlignment.LEFT));
             lineFormatList.Add(new LineFormat(lf));
 
             // -- date, time.
             lf = new List<TextElement>();
             lf.Add(new TextElement(TextType.FIELD_TIME_STAMP_DATE, TextAlignment.LEFT));
             lf.Add(new TextElement(TextType.FIELD_TIME_STAMP_TIME, TextAlignment.RIGHT));
             lineFormatList.Add(new LineFormat(lf));
 
             // -- terminal-id, actor-id, transaction-sequence-counter, auth-code.
             lf = new List<TextElement>();
             // This reference row is shorter than the merchant's: it has no AID, transaction
             // reference or encrypted card number, and the auth code is right-aligned.
             lf.Add(new TextElement("#", TextAlignment.LEFT));
             lf.Add(new TextElement(TextType.FIELD_TRM_ID, TextAlignment.LEFT));
             lf.Add(new TextElement("/", TextAlignment.LEFT));
             lf.Add(new TextElement(TextType.FIELD_ACT_ID, TextAlignment.LEFT));
             lf.Add(new TextElement("*", TextAlignment.LEFT));
             lf.Add(new TextElement(TextType.FIELD_TRX_SEQ_CNT, TextAlignment.LEFT));
             lf.Add(new TextElement("*", TextAlignment.LEFT));
             lf.Add(new TextElement(TextType.FIELD_AUTH_CODE, TextAlignment.RIGHT));
             lf.Add(new TextElement("#", TextAlignment.LEFT));
             lineFormatList.Add(new LineFormat(lf));
 
             // -- "Total-EFT ", currency, amount.
             lf = new List<TextElement>();
             // No blank row comes before the total here, unlike the merchant layout, which makes
             // this layout one row shorter at 10.
             lf.Add(new TextElement("Total-EFT ", TextAlignment.LEFT));
             lf.Add(new TextElement(TextType.FIELD_CURRENCY, TextAlignment.LEFT));
             lf.Add(new TextElement(TextType.FIELD_AMOUNT, TextAlignment.RIGHT));
             lineFormatList.Add(new LineFormat(lf));
 
             // -- 2 additional empty lines
             lineFormatList.Add(new LineFormat());
             lineFormatList.Add(new LineFormat());
 
             this.setLineFormatsCardholder(lineFormatList);
 
             // ----------------------------
             lineFormatList = new List<LineFormat>();
             //standard empty line
             lineFormatList.Add(new LineFormat());
 
             // -- currency saldo.
             lf = new List<TextElement>();
             // The saldo layout is one blank row followed by this line: the label, the currency,
             // then the right-aligned saldo amount.
             lf.Add(new TextElement("Saldo ", TextAlignment.LEFT));
             lf.Add(new TextElement(TextType.FIELD_CURRENCY, TextAlignment.LEFT));
             lf.Add(new TextElement(TextType.FIELD_AMOUNT_SALDO, TextAlignment.RIGHT));
             lineFormatList.Add(new LineFormat(lf));
 
             this.setLineFormatsSaldo(lineFormatList);
 
         }
     }
 }

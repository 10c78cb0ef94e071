using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Receipts {

  /// <summary>
  /// Has no access modifier, so it is internal to its assembly.
  /// </summary>
  class CompactReceiptFormatter : CustomReceiptFormatter {
    public CompactReceiptFormatter()
      : base() {
      // Both variables are pointed at a fresh list for every row and every copy; nothing here
      // changes a list after passing it on, so no rows or copies share a list object.
      List<LineFormat> lineFormats;
      List<TextElement> textElements;

      lineFormats = new List<LineFormat>();
      // The merchant copy opens with a LineFormat holding no text elements; the same element-less
      // rows appear between the blocks below and at the end of each copy.
      lineFormats.Add(new LineFormat());
      textElements = new List<TextElement>();

      // The label names three values that follow in order, joined by literal slash elements:
      // USER_ID, POS_ID and FIELD_ECR_SEQ_CNT.
      textElements.Add(new TextElement("Att-/ECR-Id/-Seq:", TextAlignment.LEFT));
      textElements.Add(new TextElement(TextType.USER_ID, TextAlignment.RIGHT));
      textElements.Add(new TextElement("/", TextAlignment.RIGHT));
      textElements.Add(new TextElement(TextType.POS_ID, TextAlignment.RIGHT));
      textElements.Add(new TextElement("/", TextAlignment.RIGHT));
      textElements.Add(new TextElement(TextType.FIELD_ECR_SEQ_CNT, TextAlignment.RIGHT));
      lineFormats.Add(new LineFormat(textElements));

      textElements = new List<TextElement>();
      textElements.Add(new TextElement("EFT Ref-No: ", TextAlignment.LEFT));
      // FIELD_TRX_SEQ_CNT appears here and again on the Seq/Ref/Aut row, so the merchant copy
      // shows that value twice.
      textElements.Add(new TextElement(TextType.FIELD_TRX_SEQ_CNT, TextAlignment.RIGHT));
      lineFormats.Add(new LineFormat(textElements));

      lineFormats.Add(new LineFormat());

      textElements = new List<TextElement>();
      textElements.Add(new TextElement(TextType.TRANSACTION_TYPE, TextAlignment.LEFT));
      textElements.Add(new TextElement(TextType.FIELD_BRAND_NAME, TextAlignment.RIGHT));
      lineFormats.Add(new LineFormat(textElements));

      textElements = new List<TextElement>();
      // The merchant card row puts the merchant-printable card number, a literal space and the
      // entry mode on the left, with EXP: and the expiry on the right; the cardholder copy keeps
      // only its own card number.
      textElements.Add(new TextElement(TextType.FIELD_CARD_NUMBER_PRINTABLE_MERCHANT, TextAlignment.LEFT));
      textElements.Add(new TextElement(" ", TextAlignment.LEFT));
      textElements.Add(new TextElement(TextType.FIELD_POS_ENTRY_MODE, TextAlignment.LEFT));
      textElements.Add(new TextElement("EXP:", TextAlignment.RIGHT));
      textElements.Add(new TextElement(TextType.FIELD_CARD_EXPIRY_DATE, TextAlignment.RIGHT));
      lineFormats.Add(new LineFormat(textElements));

      lineFormats.Add(new LineFormat());

      textElements = new List<TextElement>();
      textElements.Add(new TextElement(TextType.FIELD_TIME_STAMP_DATE, TextAlignment.LEFT));
      textElements.Add(new TextElement(TextType.FIELD_TIME_STAMP_TIME, TextAlignment.RIGHT));
      lineFormats.Add(new LineFormat(textElements));

      textElements = new List<TextElement>();
      // Terminal id and FIELD_ACT_ID share this row, while the cardholder copy prints only the
      // terminal id.
      textElements.Add(new TextElement("Trm-/Act-Id:", TextAlignment.LEFT));
      textElements.Add(new TextElement(TextType.FIELD_TRM_ID, TextAlignment.RIGHT));
      textElements.Add(new TextElement("/", TextAlignment.RIGHT));
      textElements.Add(new TextElement(TextType.FIELD_ACT_ID, TextAlignment.RIGHT));
      lineFormats.Add(new LineFormat(textElements));

      textElements = new List<TextElement>();
      textElements.Add(new TextElement("AID: ", TextAlignment.LEFT));
      textElements.Add(new TextElement(TextType.FIELD_AID, TextAlignment.RIGHT));
      lineFormats.Add(new LineFormat(textElements));

      textElements = new List<TextElement>();
      // Three slash-separated fields; the cardholder variant drops FIELD_TRX_REF_NUM.
      textElements.Add(new TextElement("Seq/Ref/Aut:", TextAlignment.LEFT));
      textElements.Add(new TextElement(TextType.FIELD_TRX_SEQ_CNT, TextAlignment.RIGHT));
      textElements.Add(new TextElement("/", TextAlignment.RIGHT));
      textElements.Add(new TextElement(TextType.FIELD_TRX_REF_NUM, TextAlignment.RIGHT));
      textElements.Add(new TextElement("/", TextAlignment.RIGHT));
      textElements.Add(new TextElement(TextType.FIELD_AUTH_CODE, TextAlignment.RIGHT));
      lineFormats.Add(new LineFormat(textElements));

      textElements = new List<TextElement>();
      textElements.Add(new TextElement("EPF: ", TextAlignment.LEFT));
      // FIELD_CARD_NUMBER_ENC appears only on the merchant copy.
      textElements.Add(new TextElement(TextType.FIELD_CARD_NUMBER_ENC, TextAlignment.RIGHT));
      lineFormats.Add(new LineFormat(textElements));

      lineFormats.Add(new LineFormat());

      textElements = new List<TextElement>();
      // The label and the currency are both tagged left and the amount right.
      textElements.Add(new TextElement("Total-EFT ", TextAlignment.LEFT));
      textElements.Add(new TextElement(TextType.FIELD_CURRENCY, TextAlignment.LEFT));
      textElements.Add(new TextElement(TextType.FIELD_AMOUNT, TextAlignment.RIGHT));
      lineFormats.Add(new LineFormat(textElements));

      // Two trailing element-less rows end the merchant copy, which totals 16 rows when those rows
      // are counted.
      lineFormats.Add(new LineFormat());
      lineFormats.Add(new LineFormat());


      // Passes the finished merchant list before the variable is pointed at a new list for the
      // cardholder copy.
      setLineFormatsMerchant(lineFormats);

      // The cardholder copy follows the merchant row order but leaves out the entry mode, expiry,
      // FIELD_ACT_ID, the AID row, the reference number and the EPF row, giving 14 rows.
      lineFormats = new List<LineFormat>();
      lineFormats.Add(new LineFormat());

      textElements = new List<TextElement>();
      textElements.Add(new TextElement("Att-/ECR-Id/-Seq:", TextAlignment.LEFT));
      textElements.Add(new TextElement(TextType.USER_ID, TextAlignment.RIGHT));
      textElements.Add(new TextElement("/", TextAlignment.RIGHT));
      textElements.Add(new TextElement(TextType.POS_ID, TextAlignment.RIGHT));
      textElements.Add(new TextElement("/", TextAlignment.RIGHT));
      textElements.Add(new TextElement(TextType.FIELD_ECR_SEQ_CNT, TextAlignment.RIGHT));
      lineFormats.Add(new LineFormat(textElements));

      textElements = new List<TextElement>();
      textElements.Add(new TextElement("EFT Ref-No: ", TextAlignment.LEFT));
      textElements.Add(new TextElement(TextType.FIELD_TRX_SEQ_CNT, TextAlignment.RIGHT));
      lineFormats.Add(new LineFormat(textElements));

      lineFormats.Add(new LineFormat());

      textElements = new List<TextElement>();
      textElements.Add(new TextElement(TextType.TRANSACTION_TYPE, TextAlignment.LEFT));
      textElements.Add(new TextElement(TextType.FIELD_BRAND_NAME, TextAlignment.RIGHT));
      lineFormats.Add(new LineFormat(textElements));

      textElements = new List<TextElement>();
      // FIELD_CARD_NUMBER_PRINTABLE_CARDHOLDER stands alone on this row.
      textElements.Add(new TextElement(TextType.FIELD_CARD_NUMBER_PRINTABLE_CARDHOLDER, TextAlignment.LEFT));
      lineFormats.Add(new LineFormat(textElements));

      lineFormats.Add(new LineFormat());

      textElements = new List<TextElement>();
      textElements.Add(new TextElement(TextType.FIELD_TIME_STAMP_DATE, TextAlignment.LEFT));
      textElements.Add(new TextElement(TextType.FIELD_TIME_STAMP_TIME, TextAlignment.RIGHT));
      lineFormats.Add(new LineFormat(textElements));

      textElements = new List<TextElement>();
      textElements.Add(new TextElement("Trm-Id: ", TextAlignment.LEFT));
      textElements.Add(new TextElement(TextType.FIELD_TRM_ID, TextAlignment.RIGHT));
      lineFormats.Add(new LineFormat(textElements));

      textElements = new List<TextElement>();
      textElements.Add(new TextElement("Seq/Aut:", TextAlignment.LEFT));
      textElements.Add(new TextElement(TextType.FIELD_TRX_SEQ_CNT, TextAlignment.RIGHT));
      textElements.Add(new TextElement("/", TextAlignment.RIGHT));
      textElements.Add(new TextElement(TextType.FIELD_AUTH_CODE, TextAlignment.RIGHT));
      lineFormats.Add(new LineFormat(textElements));

      lineFormats.Add(new LineFormat());

      textElements = new List<TextElement>();
      textElements.Add(new TextElement("Total-EFT ", TextAlignment.LEFT));
      textElements.Add(new TextElement(TextType.FIELD_CURRENCY, TextAlignment.LEFT));
      textElements.Add(new TextElement(TextType.FIELD_AMOUNT, TextAlignment.RIGHT));
      lineFormats.Add(new LineFormat(textElements));

      lineFormats.Add(new LineFormat());
      lineFormats.Add(new LineFormat());

      setLineFormatsCardholder(lineFormats);

      // The saldo block has two rows: one without elements, then the label, the currency and
      // FIELD_AMOUNT_SALDO.
      lineFormats = new List<LineFormat>();
      lineFormats.Add(new LineFormat());

      textElements = new List<TextElement>();
      textElements.Add(new TextElement("Saldo ", TextAlignment.LEFT));
      textElements.Add(new TextElement(TextType.FIELD_CURRENCY, TextAlignment.LEFT));
      textElements.Add(new TextElement(TextType.FIELD_AMOUNT_SALDO, TextAlignment.RIGHT));
      lineFormats.Add(new LineFormat(textElements));

      // Last of the three setters; the constructor calls each of them exactly once.
      setLineFormatsSaldo(lineFormats);
    }
  }
}

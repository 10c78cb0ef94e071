/*
 * Defines three fixed receipt layouts, for the merchant copy, the cardholder copy and the saldo
 * receipt, as lists of LineFormat rows that are built once in the constructor and handed to the
 * base formatter's setters. Each row is a sequence of TextElements, each either literal text or a
 * TextType field, with its own alignment. The merchant and cardholder copies match in every row
 * but the fourth, where the merchant copy uses its own printable card number and adds the POS
 * entry mode, expiry date, AID, reference number and encrypted card number. The saldo layout has
 * only a blank row and a balance row.
 */
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Receipts {
	/// <summary>
	/// Build the default ultra compact receipt. This receipt uses less characters per line, otherwise it bears resemblance to the default compact receipt.
	/// </summary>
	class UltraCompactReceiptFormatter : CustomReceiptFormatter {

		#region Constructors

		/// <summary>
		/// The constructor takes no arguments and all layout is fixed here, so changing a receipt
		/// means editing these lists.
		/// </summary>
		public UltraCompactReceiptFormatter () : base() {
			// Setup merchant copy receipt
			List<LineFormat> formatsMerchant = new List<LineFormat>();

			// Blank Line
			formatsMerchant.Add( new LineFormat() );

			// Line 2: $USER_ID/$POS_ID/$ECR_SEQ_CNT*...*$TRX_SEQ_CNT
			List<TextElement> elements = new List<TextElement>();
			// A single row mixes alignments: the USER_ID/POS_ID/ECR_SEQ_CNT group is left-aligned
			// and TRX_SEQ_CNT is right-aligned.
			elements.Add( new TextElement( TextType.USER_ID, TextAlignment.LEFT) );
			elements.Add( new TextElement( "/", TextAlignment.LEFT) );
			elements.Add( new TextElement( TextType.POS_ID, TextAlignment.LEFT) );
			elements.Add( new TextElement( "/", TextAlignment.LEFT) );
			elements.Add( new TextElement( TextType.FIELD_ECR_SEQ_CNT, TextAlignment.LEFT) );
			elements.Add( new TextElement( TextType.FIELD_TRX_SEQ_CNT, TextAlignment.RIGHT) );
			// This row is the only kind given an extra character argument, '*', besides its
			// elements; the other rows use the single-argument LineFormat constructor.
			formatsMerchant.Add( new LineFormat( elements, '*' ) );

			// Line 3: Transaction Name
			elements = new List<TextElement>();
			elements.Add( new TextElement( TextType.TRANSACTION_TYPE, CustomReceiptFormatter.TextAlignment.LEFT ) );
			elements.Add( new TextElement( TextType.FIELD_BRAND_NAME, CustomReceiptFormatter.TextAlignment.RIGHT ) );
			// The next row assigns a new list to elements instead of clearing this one, so no two
			// LineFormat objects are handed the same list instance.
			formatsMerchant.Add( new LineFormat( elements ) );

			// Line 4: #$CARD_NUMBER/$POS_ENTRY_MODE/$EXPIRY_DATE/$DATE/$TIME/$TRM_ID/$ACT_ID/$AID*$TRX_SEQ_CNT*$TRX_REF_NUM/$AUTH_CODE/$CARD_NUMBER_ENC#
			elements = new List<TextElement>();
			elements.Add( new TextElement( "#", TextAlignment.LEFT ) );
			// The merchant copy uses the merchant printable card number, and the cardholder copy
			// below uses FIELD_CARD_NUMBER_PRINTABLE_CARDHOLDER.
			elements.Add( new TextElement( TextType.FIELD_CARD_NUMBER_PRINTABLE_MERCHANT, TextAlignment.LEFT ) );
			elements.Add( new TextElement( "/", TextAlignment.LEFT ) );
			elements.Add( new TextElement( TextType.FIELD_POS_ENTRY_MODE, TextAlignment.LEFT ) );
			elements.Add( new TextElement( "/", TextAlignment.LEFT ) );
			elements.Add( new TextElement( TextType.FIELD_CARD_EXPIRY_DATE, TextAlignment.LEFT ) );
			elements.Add( new TextElement( "/", TextAlignment.LEFT ) );
            // Date and time come from the timestamp fields, in the slots that the row comment
            // calls $DATE and $TIME.
            elements.Add(new TextElement(TextType.FIELD_TIME_STAMP_DATE, TextAlignment.LEFT));
            elements.Add(new TextElement("/", TextAlignment.LEFT));
            elements.Add(new TextElement(TextType.FIELD_TIME_STAMP_TIME, TextAlignment.LEFT));
			elements.Add( new TextElement( "/", TextAlignment.LEFT ) );
			elements.Add( new TextElement( TextType.FIELD_TRM_ID, TextAlignment.LEFT ) );
			elements.Add( new TextElement( "/", TextAlignment.LEFT ) );
			elements.Add( new TextElement( TextType.FIELD_ACT_ID, TextAlignment.LEFT ) );
			elements.Add( new TextElement( "/", TextAlignment.LEFT ) );
			elements.Add( new TextElement( TextType.FIELD_AID, TextAlignment.LEFT ) );
			elements.Add( new TextElement( "*", TextAlignment.LEFT ) );
			// FIELD_TRX_SEQ_CNT appears here a second time, after being shown right-aligned on row
			// 2.
			elements.Add( new TextElement( TextType.FIELD_TRX_SEQ_CNT, TextAlignment.LEFT ) );
			elements.Add( new TextElement( "*", TextAlignment.LEFT ) );
			elements.Add( new TextElement( TextType.FIELD_TRX_REF_NUM, TextAlignment.LEFT ) );
			elements.Add( new TextElement( "/", TextAlignment.LEFT ) );
			elements.Add( new TextElement( TextType.FIELD_AUTH_CODE, TextAlignment.LEFT ) );
			elements.Add( new TextElement( "/", TextAlignment.LEFT ) );
			// The encrypted card number appears only on the merchant copy; the cardholder row 4
			// ends after AUTH_CODE.
			elements.Add( new TextElement( TextType.FIELD_CARD_NUMBER_ENC, TextAlignment.LEFT ) );
			elements.Add( new TextElement( "#", TextAlignment.LEFT ) );
			formatsMerchant.Add( new LineFormat( elements ) );

			// Line 5: Total-EFT $CURRENCY$AMOUNT
			elements = new List<TextElement>();
			// The trailing space in the literal separates the label from the currency, and the
			// amount is right-aligned.
			elements.Add( new TextElement( "Total-EFT ", TextAlignment.LEFT) );
			elements.Add( new TextElement( TextType.FIELD_CURRENCY, TextAlignment.LEFT ) );
			elements.Add( new TextElement( TextType.FIELD_AMOUNT, TextAlignment.RIGHT ) );
			formatsMerchant.Add( new LineFormat( elements ) );

			// Two blank Lines
			formatsMerchant.Add( new LineFormat() );
			// Both copies end with two blank rows, while the saldo layout ends right after its
			// balance row.
			formatsMerchant.Add( new LineFormat() );

			// The merchant layout is complete and stored before the cardholder section reuses the
			// elements variable.
			setLineFormatsMerchant( formatsMerchant );

			// Setup cardholder copy receipt
			List<LineFormat> formatsCardholder = new List<LineFormat>();

			// Blank Line
			formatsCardholder.Add( new LineFormat() );

			// Line 2: $USER_ID/$POS_ID/$ECR_SEQ_CNT*...*$TRX_SEQ_CNT
			elements = new List<TextElement>();
			elements.Add( new TextElement( TextType.USER_ID, TextAlignment.LEFT) );
			elements.Add( new TextElement( "/", TextAlignment.LEFT) );
			elements.Add( new TextElement( TextType.POS_ID, TextAlignment.LEFT) );
			elements.Add( new TextElement( "/", TextAlignment.LEFT) );
			elements.Add( new TextElement( TextType.FIELD_ECR_SEQ_CNT, TextAlignment.LEFT) );
			elements.Add( new TextElement( TextType.FIELD_TRX_SEQ_CNT, TextAlignment.RIGHT) );
			formatsCardholder.Add( new LineFormat( elements, '*' ) );

			// Line 3: Transaction Name
			elements = new List<TextElement>();
			elements.Add( new TextElement( TextType.TRANSACTION_TYPE, CustomReceiptFormatter.TextAlignment.LEFT ) );
			elements.Add( new TextElement( TextType.FIELD_BRAND_NAME, CustomReceiptFormatter.TextAlignment.RIGHT ) );
			formatsCardholder.Add( new LineFormat( elements ) );

			// Line 4: #$CARD_NUMBER/$DATE/$TIME/$TRM_ID/$ACT_ID*$TRX_SEQ_CNT*$AUTH_CODE#
			elements = new List<TextElement>();
			elements.Add( new TextElement( "#", TextAlignment.LEFT ) );
			elements.Add( new TextElement( TextType.FIELD_CARD_NUMBER_PRINTABLE_CARDHOLDER, TextAlignment.LEFT ) );
			elements.Add( new TextElement( "/", TextAlignment.LEFT ) );
            elements.Add(new TextElement(TextType.FIELD_TIME_STAMP_DATE, TextAlignment.LEFT));
            elements.Add(new TextElement("/", TextAlignment.LEFT));
            elements.Add(new TextElement(TextType.FIELD_TIME_STAMP_TIME, TextAlignment.LEFT));
            elements.Add(new TextElement("/", TextAlignment.LEFT));
            elements.Add( new TextElement( TextType.FIELD_TRM_ID, TextAlignment.LEFT ) );
			elements.Add( new TextElement( "/", TextAlignment.LEFT ) );
			elements.Add( new TextElement( TextType.FIELD_ACT_ID, TextAlignment.LEFT ) );
            elements.Add(new TextElement("*", TextAlignment.LEFT));
            elements.Add(new TextElement(TextType.FIELD_TRX_SEQ_CNT, TextAlignment.LEFT));
            elements.Add(new TextElement("*", TextAlignment.LEFT));
			elements.Add( new TextElement( TextType.FIELD_AUTH_CODE, TextAlignment.LEFT ) );
			elements.Add( new TextElement( "#", TextAlignment.LEFT ) );
			formatsCardholder.Add( new LineFormat( elements ) );

			// Line 5: Total-EFT $CURRENCY$AMOUNT
			elements = new List<TextElement>();
			elements.Add( new TextElement( "Total-EFT ", TextAlignment.LEFT) );
			elements.Add( new TextElement( TextType.FIELD_CURRENCY, TextAlignment.LEFT ) );
			elements.Add( new TextElement( TextType.FIELD_AMOUNT, TextAlignment.RIGHT ) );
			formatsCardholder.Add( new LineFormat( elements ) );

			// Two blank Lines
			formatsCardholder.Add( new LineFormat() );
			formatsCardholder.Add( new LineFormat() );

			setLineFormatsCardholder( formatsCardholder );

			// Setup saldo receipt
			List<LineFormat> formatsSaldo = new List<LineFormat>();

			// Blank Line
			formatsSaldo.Add( new LineFormat() );

			// Line 2: Saldo $CURRENCY$AMOUNT_SALDO
			elements = new List<TextElement>();
			// The saldo row uses FIELD_AMOUNT_SALDO instead of FIELD_AMOUNT, with the same
			// currency field and right alignment as the total rows.
			elements.Add( new TextElement( "Saldo ", TextAlignment.LEFT) );
			elements.Add( new TextElement( TextType.FIELD_CURRENCY, TextAlignment.LEFT ) );
			elements.Add( new TextElement( TextType.FIELD_AMOUNT_SALDO, TextAlignment.RIGHT ) );
			formatsSaldo.Add( new LineFormat( elements ) );

			// No more lines needed
			setLineFormatsSaldo( formatsSaldo );
		}

		#endregion Constructors
	}
}

/*
 * Internal contract turning a terminal's receipt items into a list of receipts.
 */
using System.Collections.Generic;

namespace SOLVEFEN.TimApi.Receipts {
	internal interface ReceiptFormatter {
		List<Receipt> formatReceipt(Terminal terminal, ReceiptItems receiptItems);
	}
}

/*
 * Maps message objects from the SOLVEFEN.TimApi.Protocol.Galtedex namespace onto the TimApi model
 * types, with one static method per message part. Larger parts such as print data, baskets,
 * counters, card data and transaction information are built by walking their child lists and
 * calling the smaller converters. For example, convertBasket calls convertAmount,
 * convertAmountDiscountOrNull and convertItemQuantityOrNull for each item. Most converters come in
 * pairs: the plain one reads its argument without a null check, while the OrNull or OrEmpty
 * wrapper returns null or a new empty collection for a null argument and otherwise delegates. Most
 * missing numbers become 0, and coded values go through the Protocol.Constants convert or
 * convertIfValid helpers; the class holds no fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SOLVEFEN.TimApi.Constants;

namespace SOLVEFEN.TimApi.StateMachine
{
    /// <summary>
    /// The converter converts the GalteDex messages to the corresponding TimApi message.
    /// </summary>
    public class ConvertGalteDex2TimApi
    {

        /// <summary>
        /// Builds one Receipt per Galtedex receipt, converting its recipient and passing its text
        /// through convertReceipt. It then builds one ReceiptItems per group, holding that group's
        /// converted ReceiptItem list and receipt type. Both input lists are iterated without a
        /// null check, so they must be present even when empty, and input order is kept in both
        /// result lists.
        /// </summary>
        public static PrintData convertPrintData(SOLVEFEN.TimApi.Protocol.Galtedex.PrintData printData)
        {
            var resultReceipts = new List<Receipt>();
            var resultReceiptItems = new List<ReceiptItems>();

            foreach (var rec in printData.Receipt)
            {
                resultReceipts.Add(new Receipt(SOLVEFEN.TimApi.Protocol.Constants.Recipient.convert(rec.Recipient), convertReceipt(rec.Value)));
            }

            foreach (var recItems in printData.ReceiptItems)
            {
                // A new list is made per group, so items of one group never end up in the next.
                var resultReceiptItem = new List<ReceiptItem>();
                foreach (var recItem in recItems.ReceiptItem)
                {
                    resultReceiptItem.Add(new ReceiptItem(SOLVEFEN.TimApi.Protocol.Constants.ReceiptItemType.convert(recItem.ReceiptItemType), SOLVEFEN.TimApi.Protocol.Constants.Recipient.convert(recItem.Recipient), recItem.Value));
                }

                resultReceiptItems.Add(new ReceiptItems(SOLVEFEN.TimApi.Protocol.Constants.ReceiptType.convert(recItems.ReceiptType), resultReceiptItem));
            }

            return new PrintData(resultReceipts, resultReceiptItems);
        }

        /// <summary>
        /// Rewrites line breaks to CRLF and ends the text with one, by splitting on '\n' and
        /// appending "\r\n" after every piece. For "A\nB" the pieces are "A" and "B", giving
        /// "A\r\nB\r\n". A trailing newline yields an empty last piece, so "A\n" becomes
        /// "A\r\n\r\n", and an empty string becomes a single CRLF.
        /// </summary>
        internal static string convertReceipt(string receipt)
        {
            // A null text stays null instead of turning into a lone CRLF.
            if (receipt == null)
            {
                return null;
            }

            var lines = receipt.Split('\n');
            var receiptBuilder = new StringBuilder();
            foreach (var line in lines)
            {
                receiptBuilder.Append(line);
                receiptBuilder.Append("\r\n");
            }

            return receiptBuilder.ToString();
        }

        public static PrintData convertPrintDataOrNull(SOLVEFEN.TimApi.Protocol.Galtedex.PrintData printData)
        {
            if (printData == null)
            {
                return null;
            }
            return convertPrintData(printData);
        }

        /// <summary>
        /// Keys the result by each item's text code cast to long, dropping items that have no text
        /// code. Dictionary.Add throws ArgumentException when two items share a code, so each code
        /// may appear at most once. The item list itself is read without a null check.
        /// </summary>
        public static Dictionary<long, string> convertAdditionalInfo(
            SOLVEFEN.TimApi.Protocol.Galtedex.AdditionalInfoList list)
        {
            var additionalInfo = new Dictionary<long, string>();
            foreach (var info in list.AdditionalInfoItem)
            {
                if (info.ItemTextcode != null)
                {
                    additionalInfo.Add((long) info.ItemTextcode, info.Value);
                }
            }
            return additionalInfo;
        }

        /// <summary>
        /// A missing list is treated as no additional info, so callers get an empty dictionary
        /// rather than null.
        /// </summary>
        public static Dictionary<long, string> convertAdditionalInfoOrEmpty(
            SOLVEFEN.TimApi.Protocol.Galtedex.AdditionalInfoList list)
        {
            if (list == null)
            {
                return new Dictionary<long, string>();
            }
            return convertAdditionalInfo(list);
        }

        /// <summary>
        /// Copies each Galtedex basket item into a new BasketItem, in input order. Amount,
        /// AmountTax and AmountTotal go through the plain convertAmount overloads, which
        /// dereference their argument, so every item must carry all three. The discount and
        /// quantity may be absent and then stay null. Missing auth and loyalty auth results default
        /// to 0, and ItemId, LoyaltyId and ProdDescription are copied as they are.
        /// </summary>
        public static List<BasketItem> convertBasket(SOLVEFEN.TimApi.Protocol.Galtedex.Basket basket)
        {
            var result = new List<BasketItem>();
            foreach (var item in basket.Item)
            {
                var basketItem = new BasketItem();
                basketItem.Amount = convertAmount(item.Amount);
                basketItem.AmountDiscount = convertAmountDiscountOrNull(item.AmountDiscount);
                basketItem.AmountTax = convertAmount(item.AmountTax);
                basketItem.AmountTotal = convertAmount(item.AmountTotal);
                basketItem.AuthResult = item.ItemAuthResult ?? 0;
                basketItem.ItemId = item.ItemId;
                basketItem.ItemQuantity = convertItemQuantityOrNull(item.ItemQuantity);
                basketItem.LoyaltyAuthResult = item.LoyaltyAuthResult ?? 0;
                basketItem.LoyaltyId = item.LoyaltyId;
                basketItem.ProdDescription = item.ProdDescription;
                result.Add(basketItem);
            }

            return result;
        }

        /// <summary>
        /// A null basket gives an empty list, so the result can be iterated without a check.
        /// </summary>
        public static List<BasketItem> convertBasketOrEmpty(SOLVEFEN.TimApi.Protocol.Galtedex.Basket basket)
        {
            if (basket == null)
            {
                return new List<BasketItem>();
            }
            return convertBasket(basket);
        }

        /// <summary>
        /// A missing value or exponent becomes 0, and the quantity type is passed through
        /// unchanged.
        /// </summary>
        public static ItemQuantity convertItemQuantity(SOLVEFEN.TimApi.Protocol.Galtedex.ItemQuantity itemQuantity)
        {
            return new ItemQuantity((int) (itemQuantity.Value ?? 0), (int) (itemQuantity.Exponent ?? 0),
                itemQuantity.ItemQuantityType);
        }

        public static ItemQuantity convertItemQuantityOrNull(
            SOLVEFEN.TimApi.Protocol.Galtedex.ItemQuantity itemQuantity)
        {
            if (itemQuantity != null)
            {
                return convertItemQuantity(itemQuantity);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Rebuilds the three-level counter tree: each Counter holds Totals, and each Total holds
        /// TrxDetails. The currency is read once per Galtedex total and given both to the total's
        /// sum and to every detail amount beneath it. For a total with currency C whose details sum
        /// to 500 and 300, all three Amount objects carry C. Missing counts, sums, acquirer ids and
        /// DCC flags become 0 or false, and every counter is given PaymentProtocol.Unknown.
        /// </summary>
        public static CounterList convertCounters(SOLVEFEN.TimApi.Protocol.Galtedex.Counters counters)
        {
            var l = new List<Counter>();
            foreach (var c in counters.Counter)
            {
                var l2 = new List<Total>();
                foreach (var t in c.Total)
                {
                    String currency = t.Currency;
                    var l3 = new List<TrxDetail>();
                    foreach (var td in t.TrxDetail)
                    {
                        l3.Add(new TrxDetail(td.DccFlag ?? false, SOLVEFEN.TimApi.Protocol.Constants.TransactionType.convert(td.TransactionType),
                            (int) (td.Count ?? 0), new Amount((int) (td.AmountSum ?? 0), currency)));
                    }

                    l2.Add(new Total((int) (t.Count ?? 0), new Amount((int) (t.AmountSum ?? 0), currency), l3));
                }

                l.Add(new Counter(c.BrandName, PaymentProtocol.Unknown, (int) (c.AcqId ?? 0), (int) (c.Count ?? 0),
                    (int) (c.CountDcc ?? 0), (int) (c.CountForeign ?? 0), l2));
            }
            // The sequence counter is ActSeqCounter when present, else PeriodSeqCounter. When both
            // are null, reading .Value throws InvalidOperationException.
            return new CounterList(SOLVEFEN.TimApi.Protocol.Constants.CounterType.convert(counters.CounterType),
                (int) (counters.ActSeqCounter ?? counters.PeriodSeqCounter).Value, l);
        }

        public static CounterList convertCountersOrNull(SOLVEFEN.TimApi.Protocol.Galtedex.Counters counters)
        {
            if (counters == null)
            {
                return null;
            }
            return convertCounters(counters);
        }

        /// <summary>
        /// Turns the track data and the optional loyalty list into collections, then passes the
        /// remaining fields to the CardData constructor by position. Many of these arguments are
        /// strings, so a reordering of that constructor's parameters must be mirrored here. A track
        /// without a number gets track 0. Loyalty entries are keyed by info type, and
        /// Dictionary.Add throws on a repeated or null type. Without a loyalty list, the dictionary
        /// stays empty rather than null.
        /// </summary>
        public static CardData convertCardData(SOLVEFEN.TimApi.Protocol.Galtedex.CardData cardData)
        {
            var cardTrackDatas = new List<CardTrackData>();

            foreach (var cardTrackData in cardData.CardTrackData)
            {
                cardTrackDatas.Add(new CardTrackData((int) (cardTrackData.TrackNum ?? 0), cardTrackData.Value));
            }

            var loyaltyInformation = new Dictionary<string, string>();

            if (cardData.LoyaltyInformationList != null)
            {
                foreach (var loyaltyInfo in cardData.LoyaltyInformationList.LoyaltyInformation)
                {
                    loyaltyInformation.Add(loyaltyInfo.LoyaltyInfoType, loyaltyInfo.Value);
                }
            }

            // A missing POS entry mode reaches convertIfValid as 0, a missing processing
            // disposition as an empty string, and a missing encryption key index becomes 0. The
            // card numbers and the other fields are copied unchanged.
            return new CardData(SOLVEFEN.TimApi.Protocol.Constants.PosEntryMode.convertIfValid(cardData.PosEntryMode ?? 0), 
                cardData.Aid, 
                cardData.Acc, 
                cardData.CardNumber,
                cardData.CardNumberPrintable, 
                cardData.CardNumberPrintableCardholder, 
                cardData.CardNumberEnc,
                cardData.CardNumberEncKeyIndex.HasValue ? (int) cardData.CardNumberEncKeyIndex.Value : 0, 
                cardData.CardExpiryDate,                
                cardData.BrandName, 
                cardData.TenderName, 
                cardTrackDatas, 
                loyaltyInformation, 
                cardData.CardRef,
                SOLVEFEN.TimApi.Protocol.Constants.ProcessingDisposition.convertIfValid(cardData.ProcessingDisposition ?? ""),
                cardData.Language);
        }

        public static CardData convertCardDataOrNull(SOLVEFEN.TimApi.Protocol.Galtedex.CardData cardData)
        {
            if (cardData == null)
            {
                return null;
            }
            return convertCardData(cardData);
        }

        /// <summary>
        /// A missing value becomes 0, and the currency is copied as is, even when null. The four
        /// overloads below do the same for their own Galtedex amount types.
        /// </summary>
        public static Amount convertAmount(SOLVEFEN.TimApi.Protocol.Galtedex.Amount amount)
        {
            return new Amount((int) (amount.Value ?? 0), amount.Currency);
        }

        public static Amount convertAmount(SOLVEFEN.TimApi.Protocol.Galtedex.AmountDue amount)
        {
            return new Amount((int) (amount.Value ?? 0), amount.Currency);
        }

        public static Amount convertAmount(SOLVEFEN.TimApi.Protocol.Galtedex.AmountTax amount)
        {
            return new Amount((int) (amount.Value ?? 0), amount.Currency);
        }

        public static Amount convertAmount(SOLVEFEN.TimApi.Protocol.Galtedex.AmountTotal amount)
        {
            return new Amount((int) (amount.Value ?? 0), amount.Currency);
        }

        public static Amount convertAmount(SOLVEFEN.TimApi.Protocol.Galtedex.AmountSaldo amount)
        {
            return new Amount((int) (amount.Value ?? 0), amount.Currency);
        }

        /// <summary>
        /// Only Amount, AmountDue and AmountSaldo get null-tolerant wrappers, so AmountTax and
        /// AmountTotal must be non-null when converted.
        /// </summary>
        public static Amount convertAmountOrNull(SOLVEFEN.TimApi.Protocol.Galtedex.Amount amount)
        {
            if (amount == null)
            {
                return null;
            }
            return convertAmount(amount);
        }

        public static Amount convertAmountOrNull(SOLVEFEN.TimApi.Protocol.Galtedex.AmountDue amount)
        {
            if (amount == null)
            {
                return null;
            }
            return convertAmount(amount);
        }

        public static Amount convertAmountOrNull(SOLVEFEN.TimApi.Protocol.Galtedex.AmountSaldo amount)
        {
            if (amount == null)
            {
                return null;
            }
            return convertAmount(amount);
        }

        /// <summary>
        /// Reads the amount, rate, rate exponent, markup and markup exponent separately, each 0
        /// when missing. They are passed on in that order, with the currency placed between the
        /// amount and the rate.
        /// </summary>
        public static AmountDcc convertAmountDcc(SOLVEFEN.TimApi.Protocol.Galtedex.AmountDcc amount)
        {
            int amountResult = (int) (amount.Value ?? 0);
            String currency = amount.Currency;
            int rate = (int) (amount.Rate ?? 0);
            int rateExponent = (int) (amount.RateExponent ?? 0);
            int markup = (int) (amount.Markup ?? 0);
            int markupExponent = (int) (amount.MarkupExponent ?? 0);
            return new AmountDcc(amountResult, currency, rate, rateExponent,
                markup, markupExponent);
        }

        public static AmountDcc convertAmountDccOrNull(SOLVEFEN.TimApi.Protocol.Galtedex.AmountDcc amount)
        {
            if (amount == null)
            {
                return null;
            }
            return convertAmountDcc(amount);
        }

        /// <summary>
        /// Gives a plain Amount, just like convertAmount, with a missing value read as 0.
        /// </summary>
        public static Amount convertAmountTip(SOLVEFEN.TimApi.Protocol.Galtedex.AmountTip amount)
        {
            return new Amount((int) (amount.Value ?? 0), amount.Currency);
        }

        public static Amount convertAmountTipOrNull(SOLVEFEN.TimApi.Protocol.Galtedex.AmountTip amount)
        {
            if (amount == null)
            {
                return null;
            }
            return convertAmountTip(amount);
        }

        /// <summary>
        /// A missing POS entry mode, CVM or merchant action reaches its convertIfValid helper as 0
        /// or an empty string. A missing time stamp becomes DateTime.MinValue and a missing
        /// acquirer id becomes 0. TransRef and TransSeq are turned into strings with ToString and
        /// stay null when absent. The optional signature goes through
        /// convertSignatureInformationOrNull, and the terminal and acquirer references are copied
        /// unchanged.
        /// </summary>
        public static TransactionInformation convertTransactionInformation(
            SOLVEFEN.TimApi.Protocol.Galtedex.TransactionInformation info)
        {
            return new TransactionInformation(SOLVEFEN.TimApi.Protocol.Constants.PosEntryMode.convertIfValid(info.PosEntryMode ?? 0),
                SOLVEFEN.TimApi.Protocol.Constants.Cvm.convertIfValid(info.Cvm ?? ""), SOLVEFEN.TimApi.Protocol.Constants.MerchantAction.convertIfValid(info.MerchantAction ?? ""),
                info.AuthCode, info.TimeStamp ?? DateTime.MinValue,
                info.TransRef.HasValue ? info.TransRef.Value.ToString() : null,
                info.TransSeq.HasValue ? info.TransSeq.Value.ToString() : null,
                info.AcqId.HasValue ? ((int) info.AcqId.Value) : 0,
                convertSignatureInformationOrNull(info.SignatureInformation), info.TrmTransRef, info.AcqTransRef);
        }

        public static TransactionInformation convertTransactionInformationOrNull(
            SOLVEFEN.TimApi.Protocol.Galtedex.TransactionInformation info)
        {
            if (info == null)
            {
                return null;
            }
            return convertTransactionInformation(info);
        }

        /// <summary>
        /// Unlike the Amount converters, the value is passed without an int cast, defaulting to 0,
        /// together with the currency and the discount id.
        /// </summary>
        public static AmountDiscount convertAmountDiscount(SOLVEFEN.TimApi.Protocol.Galtedex.AmountDiscount amount)
        {
            return new AmountDiscount(amount.Value ?? 0, amount.Currency, amount.DiscountId);
        }

        public static AmountDiscount convertAmountDiscountOrNull(SOLVEFEN.TimApi.Protocol.Galtedex.AmountDiscount amount)
        {
            if (amount == null)
            {
                return null;
            }
            return convertAmountDiscount(amount);
        }

        /// <summary>
        /// A missing width or height becomes 0, while the image data and the converted file format
        /// are passed through.
        /// </summary>
        public static SignatureInformation convertSignatureInformation(
            SOLVEFEN.TimApi.Protocol.Galtedex.SignatureInformation info)
        {
            return new SignatureInformation(SOLVEFEN.TimApi.Protocol.Constants.ImageFileFormat.convert(info.ImageFileFormat), (int) (info.ImageWidth ?? 0),
                (int) (info.ImageHeight ?? 0), info.Value);
        }

        public static SignatureInformation convertSignatureInformationOrNull(
            SOLVEFEN.TimApi.Protocol.Galtedex.SignatureInformation info)
        {
            if (info == null)
            {
                return null;
            }
            return convertSignatureInformation(info);
        }

        public static NativeError convertNativeErrorOrNull(SOLVEFEN.TimApi.Protocol.Galtedex.NativeError nativeError)
        {
            if (nativeError == null)
            {
                return null;
            }
            return convertNativeError(nativeError);
        }

        /// <summary>
        /// ErrorCode is required, since reading .Value on a null code throws
        /// InvalidOperationException; the message and source may be null.
        /// </summary>
        public static NativeError convertNativeError(SOLVEFEN.TimApi.Protocol.Galtedex.NativeError nativeError)
        {
            return new NativeError(nativeError.ErrorMessage, nativeError.ErrorSource, (int) nativeError.ErrorCode.Value);
        }


        public static PpInfo convertPpInfoOrNull(SOLVEFEN.TimApi.Protocol.Galtedex.PpInfo ppInfo)
        {
            if (ppInfo == null)
            {
                return null;
            }
            return convertPpInfo(ppInfo);
        }

        /// <summary>
        /// The payment protocol goes through convertIfValid, and the three PpEp2 fields are copied
        /// unchanged.
        /// </summary>
        public static PpInfo convertPpInfo(SOLVEFEN.TimApi.Protocol.Galtedex.PpInfo ppInfo)
        {
            return new PpInfo(
                SOLVEFEN.TimApi.Protocol.Constants.PaymentProtocol.convertIfValid(ppInfo.PaymentProtocol),
                ppInfo.PpEp2TransSeqCntOrig,
                ppInfo.PpEp2AuthReslt,
                ppInfo.PpEp2AuthRespC
                );
        }
    }
}

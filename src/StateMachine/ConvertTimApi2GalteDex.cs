/*
 * Maps the library's API-side objects onto the Galtedex protocol message classes: settings lists,
 * the login request, the transaction requests, and the signature-capture and dialog requests. The
 * class holds no state, so every method takes its arguments and returns newly allocated protocol
 * objects. convertTransactionRequest picks one of nine request classes by transaction type. It
 * then fills that request through the smaller helpers for amounts, merchant options, additional
 * info and baskets, and the basket helper in turn relies on the amount and item-quantity helpers.
 * The signature and dialog converters share convertBrandBar to build their brand bar.
 */
using System;
using System.Collections.Generic;
using SOLVEFEN.TimApi.Constants;
using SOLVEFEN.TimApi.Protocol;
using SOLVEFEN.TimApi.Protocol.Galtedex;
using AdditionalInfoItem = SOLVEFEN.TimApi.Protocol.Galtedex.AdditionalInfoItem;
using AdditionalInfoList = SOLVEFEN.TimApi.Protocol.Galtedex.AdditionalInfoList;
using AmountOther = SOLVEFEN.TimApi.Protocol.Galtedex.AmountOther;
using AmountTip = SOLVEFEN.TimApi.Protocol.Galtedex.AmountTip;
using AmountTotal = SOLVEFEN.TimApi.Protocol.Galtedex.AmountTotal;
using Basket = SOLVEFEN.TimApi.Protocol.Galtedex.Basket;
using BrandBar = SOLVEFEN.TimApi.Protocol.Galtedex.BrandBar;
using Item = SOLVEFEN.TimApi.Protocol.Galtedex.Item;
using MerchantOptionList = SOLVEFEN.TimApi.Protocol.Galtedex.MerchantOptionList;
using PlaceholderItem = SOLVEFEN.TimApi.Protocol.Galtedex.PlaceholderItem;
using PlaceholderItemList = SOLVEFEN.TimApi.Protocol.Galtedex.PlaceholderItemList;
using PrintOptionList = SOLVEFEN.TimApi.Protocol.Galtedex.PrintOptionList;
using ProtocolOption = SOLVEFEN.TimApi.Protocol.Galtedex.ProtocolOption;
using ProtocolOptionList = SOLVEFEN.TimApi.Protocol.Galtedex.ProtocolOptionList;
using Request_CashAdvance = SOLVEFEN.TimApi.Protocol.Galtedex.Request_CashAdvance;
using Request_Credit = SOLVEFEN.TimApi.Protocol.Galtedex.Request_Credit;
using Request_FinalizePurchase = SOLVEFEN.TimApi.Protocol.Galtedex.Request_FinalizePurchase;
using Request_Login = SOLVEFEN.TimApi.Protocol.Galtedex.Request_Login;
using Request_PreAuthorization = SOLVEFEN.TimApi.Protocol.Galtedex.Request_PreAuthorization;
using Request_Purchase = SOLVEFEN.TimApi.Protocol.Galtedex.Request_Purchase;
using Request_PurchaseForcedAcceptance = SOLVEFEN.TimApi.Protocol.Galtedex.Request_PurchaseForcedAcceptance;
using Request_PurchasePhoneAuthorized = SOLVEFEN.TimApi.Protocol.Galtedex.Request_PurchasePhoneAuthorized;
using Request_PurchaseWithCashback = SOLVEFEN.TimApi.Protocol.Galtedex.Request_PurchaseWithCashback;
using Request_Reversal = SOLVEFEN.TimApi.Protocol.Galtedex.Request_Reversal;
using Request_ShowDialog = SOLVEFEN.TimApi.Protocol.Galtedex.Request_ShowDialog;
using Request_ShowSignatureCapture = SOLVEFEN.TimApi.Protocol.Galtedex.Request_ShowSignatureCapture;
using ResourceData = SOLVEFEN.TimApi.Protocol.Galtedex.ResourceData;
using SettingsList = SOLVEFEN.TimApi.Protocol.Galtedex.SettingsList;
using SignatureData = SOLVEFEN.TimApi.Protocol.Galtedex.SignatureData;
using WatermarkItemList = SOLVEFEN.TimApi.Protocol.Galtedex.WatermarkItemList;

namespace SOLVEFEN.TimApi.StateMachine
{
    /// <summary>
    /// Has no fields and only static methods, so callers may use any converter on its own and in
    /// any order without setting anything up first.
    /// </summary>
    public class ConvertTimApi2GalteDex
    {

        ////////////////////////////////////////////////////////////
        // public-methods
        ////////////////////////////////////////////////////////////

        #region public-methods

        public static SettingsList convertSettings(List<SOLVEFEN.TimApi.Setting> settings)
        {
            // Each API setting becomes one protocol Setting, in input order. The type goes through
            // the protocol SettingType mapping and the value is copied unchanged. An empty list
            // gives an empty SettingsList, and a null list throws as soon as the foreach starts.
            SettingsList result = new SettingsList();
            foreach (var setting in settings)
            {
                SOLVEFEN.TimApi.Protocol.Galtedex.Setting set = new SOLVEFEN.TimApi.Protocol.Galtedex.Setting();
                set.SettingType = SOLVEFEN.TimApi.Protocol.Constants.SettingType.convert(setting.SettingType);
                set.Value = setting.SettingValue;
                result.Setting.Add(set);
            }
            return result;
        }

        /// <summary>
        /// Builds the login message from the terminal's settings and state. It sets the integrator
        /// id, manufacturer flags and POS id, then two print options (merchant first, then
        /// cardholder) and a protocol option list. That list always starts with protocol level,
        /// guides and auto-commit, in that order. The remaining options are added only under the
        /// guide and value conditions below. It throws ApiFunctionDisallowed when the terminal
        /// reports features but no Galtedex protocol levels.
        /// </summary>
        public static Request_Login createLoginRequest(Terminal terminal)
        {
            // The guides list is read once and used twice: it is encoded into the guides option,
            // and it decides whether the unattended, petrol and gastro options are considered at
            // all.
            TerminalSettings settings = terminal.Settings;
            List<Constants.Guides> guides = settings.Guides;

            Request_Login request_Login = new Request_Login();
            request_Login.IntegratorId = settings.IntegratorId;
            request_Login.ManufacturerFlags = settings.ManufacturerFlags;
            request_Login.PosId = terminal.PosId;

            // The list holds exactly two entries, merchant then cardholder. Flags, format and
            // width come from the terminal's matching PrintOption, while the recipient is fixed by
            // which slot is being filled rather than read from the source object.
            SOLVEFEN.TimApi.Protocol.Galtedex.PrintOptionList printoptionList = new SOLVEFEN.TimApi.Protocol.Galtedex.PrintOptionList();
            PrintOption printOption = terminal.PrintOptions.Merchant;
            SOLVEFEN.TimApi.Protocol.Galtedex.PrintOptions merchant = new SOLVEFEN.TimApi.Protocol.Galtedex.PrintOptions();
            merchant.PrintFlags = SOLVEFEN.TimApi.Protocol.Constants.PrintFlag.convert(printOption.PrintFlags);
            merchant.PrintFormat = SOLVEFEN.TimApi.Protocol.Constants.PrintFormat.convert(printOption.PrintFormat);
            merchant.PrintWidth = printOption.PrintWidth;
            merchant.Recipient = SOLVEFEN.TimApi.Protocol.Constants.Recipient.convert(SOLVEFEN.TimApi.Constants.Recipient.Merchant);
            printoptionList.PrintOptions.Add(merchant);
            // The same local is reused for the cardholder options, so the cardholder entry must be
            // fully built from it before anything else reassigns it.
            printOption = terminal.PrintOptions.Cardholder;
            SOLVEFEN.TimApi.Protocol.Galtedex.PrintOptions cardholder = new SOLVEFEN.TimApi.Protocol.Galtedex.PrintOptions();
            cardholder.PrintFlags = SOLVEFEN.TimApi.Protocol.Constants.PrintFlag.convert(printOption.PrintFlags);
            cardholder.PrintFormat = SOLVEFEN.TimApi.Protocol.Constants.PrintFormat.convert(printOption.PrintFormat);
            cardholder.PrintWidth = printOption.PrintWidth;
            cardholder.Recipient = SOLVEFEN.TimApi.Protocol.Constants.Recipient.convert(SOLVEFEN.TimApi.Constants.Recipient.Cardholder);
            printoptionList.PrintOptions.Add(cardholder);
            request_Login.PrintOptionList = printoptionList;

            ProtocolOptionList protocolOptionList = new ProtocolOptionList();
            ProtocolOption protocolOption = new ProtocolOption();
            // Starts at 0 and only ever rises. If no level is found by either branch below, the
            // login goes out with protocol level 0.
            int protocolLevel = 0;
            // Without reported features, the code probes raw values 1 to 19 and keeps the highest
            // one that convertIfValid does not map to Unknown. For example, if only raw values 1
            // through 12 are recognised, the loop ends with protocolLevel 12. Values of 20 and
            // above are never tried.
            if (terminal.Features == null)
            {
                for (int raw = 1; raw < 20; raw++)
                {
                    SOLVEFEN.TimApi.Constants.ProtocolLevel v = SOLVEFEN.TimApi.Protocol.Constants.ProtocolLevel.convertIfValid(raw);
                    if (v != SOLVEFEN.TimApi.Constants.ProtocolLevel.Unknown && raw > protocolLevel)
                    {
                        protocolLevel = raw;
                    }
                }
            }
            else
            {
                // Features are known but list no Galtedex levels, so the login is refused with an
                // exception instead of being sent with level 0.
                if (terminal.Features.Galtedex.ProtocolLevels.Count == 0)
                {
                    throw new TimException(ResultCode.ApiFunctionDisallowed);
                }
                else
                {
                    // Takes the maximum of the mapped numeric levels, so the list order and any
                    // duplicates do not change the result. For example, entries mapping to 3, 7
                    // and 5 give 7.
                    foreach (var item in terminal.Features.Galtedex.ProtocolLevels)
                    {
                        int level = SOLVEFEN.TimApi.Protocol.Constants.ProtocolLevel.convert(item);

                        if (level > protocolLevel)
                        {
                            protocolLevel = level;
                        }
                    }
                }
            }

            // The first option in the list is always the protocol level chosen above.
            protocolOption.OptionType = SOLVEFEN.TimApi.Protocol.Constants.OptionType.convert(SOLVEFEN.TimApi.Protocol.Constants.OptionType.Enum.GaltedexProtocolLevel);
            protocolOption.Value = protocolLevel;
            protocolOptionList.ProtocolOption.Add(protocolOption);

            protocolOption = new ProtocolOption();
            protocolOption.OptionType = SOLVEFEN.TimApi.Protocol.Constants.OptionType.convert(SOLVEFEN.TimApi.Protocol.Constants.OptionType.Enum.GaltedexGuides);
            // The whole guides list is collapsed into a single option value by the protocol Guides
            // mapping.
            protocolOption.Value = SOLVEFEN.TimApi.Protocol.Constants.Guides.convert(guides);

            protocolOptionList.ProtocolOption.Add(protocolOption);

            protocolOption = new ProtocolOption();
            protocolOption.OptionType = SOLVEFEN.TimApi.Protocol.Constants.OptionType.convert(SOLVEFEN.TimApi.Protocol.Constants.OptionType.Enum.GaltedexAutoCommit);
            // Booleans are sent as 1 for true and 0 for false. Auto-commit is always sent,
            // whichever value it has.
            protocolOption.Value = settings.AutoCommit ? 1 : 0;

            protocolOptionList.ProtocolOption.Add(protocolOption);

            // The shift and shutter management options are only considered when the Unattended
            // guide is active. Without it, neither appears regardless of the settings.
            if (guides.Contains(SOLVEFEN.TimApi.Constants.Guides.Unattended))
            {
                // The option is added only when AutoShiftManagement is false, so whenever it is
                // present its value is 0. A true setting leaves it out of the list.
                if (settings.AutoShiftManagement == false)
                {
                    protocolOption = new ProtocolOption();
                    protocolOption.OptionType = SOLVEFEN.TimApi.Protocol.Constants.OptionType.convert(SOLVEFEN.TimApi.Protocol.Constants.OptionType.Enum.GaltedexAutoShiftManagement);
                    protocolOption.Value = settings.AutoShiftManagement ? 1 : 0;

                    protocolOptionList.ProtocolOption.Add(protocolOption);
                }

                    // The option is added only when AutoShutterManagement is true, so whenever it
                    // is present its value is 1.
                    if (settings.AutoShutterManagement == true)
                {
                    protocolOption = new ProtocolOption();
                    protocolOption.OptionType = SOLVEFEN.TimApi.Protocol.Constants.OptionType.convert(SOLVEFEN.TimApi.Protocol.Constants.OptionType.Enum.GaltedexAutoShutterManagement);
                    protocolOption.Value = settings.AutoShutterManagement ? 1 : 0;

                    protocolOptionList.ProtocolOption.Add(protocolOption);
                }
            }

            // Each of the three timeouts below is sent only when it differs from 60. For example,
            // a card insertion timeout of 90 adds an option with value 90, while 60 adds nothing.
            if (settings.CardInsertionTimeout != 60)
            {
                protocolOption = new ProtocolOption();
                protocolOption.OptionType = SOLVEFEN.TimApi.Protocol.Constants.OptionType.convert(SOLVEFEN.TimApi.Protocol.Constants.OptionType.Enum.GaltedexCardInsertionTimeout);
                protocolOption.Value = settings.CardInsertionTimeout;

                protocolOptionList.ProtocolOption.Add(protocolOption);
            }

            // Follows the same rule as the insertion timeout: only a value other than 60 is sent.
            if (settings.CardRemovalTimeout != 60)
            {
                protocolOption = new ProtocolOption();
                protocolOption.OptionType = SOLVEFEN.TimApi.Protocol.Constants.OptionType.convert(SOLVEFEN.TimApi.Protocol.Constants.OptionType.Enum.GaltedexCardRemovalTimeout);
                protocolOption.Value = settings.CardRemovalTimeout;

                protocolOptionList.ProtocolOption.Add(protocolOption);
            }

            // Follows the same rule: a commit timeout of 60 is omitted from the list.
            if (settings.CommitTimeout != 60)
            {
                protocolOption = new ProtocolOption();
                protocolOption.OptionType = SOLVEFEN.TimApi.Protocol.Constants.OptionType.convert(SOLVEFEN.TimApi.Protocol.Constants.OptionType.Enum.GaltedexCommitTimeout);
                protocolOption.Value = settings.CommitTimeout;

                protocolOptionList.ProtocolOption.Add(protocolOption);
            }

            // Sent only when partial approval is enabled, so the value is always 1 when present.
            if (settings.PartialApproval == true)
            {
                protocolOption = new ProtocolOption();
                protocolOption.OptionType = SOLVEFEN.TimApi.Protocol.Constants.OptionType.convert(SOLVEFEN.TimApi.Protocol.Constants.OptionType.Enum.GaltedexPartialApproval);
                protocolOption.Value = settings.PartialApproval ? 1 : 0;

                protocolOptionList.ProtocolOption.Add(protocolOption);
            }

            // Both conditions must hold. For example, a proceed timeout of 30 is dropped when the
            // Petrol guide is not active, and a timeout of 60 is dropped even when it is.
            if (guides.Contains(SOLVEFEN.TimApi.Constants.Guides.Petrol) && settings.ProceedTimeout != 60)
            {
                protocolOption = new ProtocolOption();
                protocolOption.OptionType = SOLVEFEN.TimApi.Protocol.Constants.OptionType.convert(SOLVEFEN.TimApi.Protocol.Constants.OptionType.Enum.GaltedexProceedTimeout);
                protocolOption.Value = settings.ProceedTimeout;

                protocolOptionList.ProtocolOption.Add(protocolOption);
            }

            // Requires the Gastro guide and TipAllowed together, so the option, when present,
            // always carries 1.
            if (guides.Contains(SOLVEFEN.TimApi.Constants.Guides.Gastro) && settings.TipAllowed)
            {
                protocolOption = new ProtocolOption();
                protocolOption.OptionType = SOLVEFEN.TimApi.Protocol.Constants.OptionType.convert(SOLVEFEN.TimApi.Protocol.Constants.OptionType.Enum.GaltedexTip);
                protocolOption.Value = settings.TipAllowed ? 1 : 0;

                protocolOptionList.ProtocolOption.Add(protocolOption);
            }

            // The list is attached only after every conditional option has been added.
            request_Login.ProtocolOptionList = protocolOptionList;
            return request_Login;
        }

        /// <summary>
        /// Turns a transaction request into the protocol request class for the given type. Every
        /// case copies the main amount where the type has one, adds merchant options when present,
        /// and builds a fresh protocol TransactionData from the API one when that is non-null. Most
        /// cases also copy the user id. The guides argument, not the terminal settings, decides
        /// whether tip data is passed on. An unsupported type throws ArgumentException.
        /// </summary>
        public static Message convertTransactionRequest(Terminal terminal, TransactionRequest request, TransactionType type, List<Constants.Guides> guides)
        {
            // May be null. In that case every branch skips its TransactionData block and leaves
            // the protocol request's TransactionData unset.
            SOLVEFEN.TimApi.TransactionData transactionData = request.TransactionData;
            // Gates both the tip amount on Purchase and the TipAllowed flag on several types.
            // Without the Gastro guide, any tip data in the request is left out of the message.
            bool gastroIsSet = guides.Contains(SOLVEFEN.TimApi.Constants.Guides.Gastro);
            switch (type)
            {
                case TransactionType.Purchase:
                    {
                        Request_Purchase transactionRequest = new Request_Purchase();
                        // convertAmount dereferences its argument without checking, so every
                        // branch that converts request.Amount needs it to be non-null.
                        transactionRequest.Amount = convertAmount(request.Amount);

                        // Purchase is the only type that carries a tip amount, and only when
                        // Gastro is active and a tip was supplied.
                        if (gastroIsSet && request.AmountTip != null)
                        {
                            transactionRequest.AmountTip = convertAmountTip(request.AmountTip);
                        }

                        // Merchant options are attached only for a non-null, non-empty list, so an
                        // empty list leaves MerchantOptionList unset rather than sending an empty
                        // one. The same check is used in each branch that carries merchant
                        // options.
                        if (request.MerchantOptions != null && request.MerchantOptions.Count > 0)
                        {
                            transactionRequest.MerchantOptionList = convertMerchantOptions(request.MerchantOptions);
                        }

                        if (transactionData != null)
                        {
                            // The block copies the DCC and partial-approval flags, the ECR
                            // sequence counter and the acquirer, card and terminal references. The
                            // tip flag is copied only under Gastro.
                            SOLVEFEN.TimApi.Protocol.Galtedex.TransactionData transData = new SOLVEFEN.TimApi.Protocol.Galtedex.TransactionData();
                            transData.DccAllowed = transactionData.DccAllowed;
                            transData.EcrSeqCounter = transactionData.EcrSeqCounter;
                            transData.PartialApprovalAllowed = transactionData.PartialApprovalAllowed;

                            if (gastroIsSet)
                            {
                                transData.TipAllowed = transactionData.TipAllowed;
                            }

                            transData.AcqId = transactionData.AcqId;
                            transData.AcqTransRef = transactionData.AcqTransRef;
                            transData.CardRef = transactionData.CardRef;
                            transData.TrmTransRef = transactionData.TrmTransRef;
                            transactionRequest.TransactionData = transData;
                        }

                        // The user id is copied whether or not transaction data was supplied.
                        transactionRequest.UsrId = request.UserId;

                        return transactionRequest;
                    }
                case TransactionType.Credit:
                    {
                        // Credit follows the Purchase pattern without any tip handling. It also
                        // carries the original transaction reference and date.
                        Request_Credit transactionRequest = new Request_Credit();

                        transactionRequest.Amount = convertAmount(request.Amount);

                        if (request.MerchantOptions != null && request.MerchantOptions.Count > 0)
                        {
                            transactionRequest.MerchantOptionList = convertMerchantOptions(request.MerchantOptions);
                        }

                        if (transactionData != null)
                        {
                            SOLVEFEN.TimApi.Protocol.Galtedex.TransactionData transData = new SOLVEFEN.TimApi.Protocol.Galtedex.TransactionData();
                            transData.DccAllowed = transactionData.DccAllowed;
                            transData.EcrSeqCounter = transactionData.EcrSeqCounter;
                            transData.PartialApprovalAllowed = transactionData.PartialApprovalAllowed;
                            // TransRef goes through Convert.ToInt64 only when it is non-null.
                            // Otherwise the protocol field keeps the value the new object was
                            // created with.
                            if (transactionData.TransRef != null)
                            {
                                transData.TransRef = Convert.ToInt64(transactionData.TransRef);
                            }

                            transData.TrxOriginalDate = transactionData.TrxOriginalDate;

                            transData.AcqId = transactionData.AcqId;
                            transData.AcqTransRef = transactionData.AcqTransRef;
                            transData.CardRef = transactionData.CardRef;
                            transData.TrmTransRef = transactionData.TrmTransRef;
                            transactionRequest.TransactionData = transData;
                        }

                        transactionRequest.UsrId = request.UserId;

                        return transactionRequest;
                    }
                case TransactionType.Reversal:
                    {
                        // Reversal carries no amount at all and refers to the earlier transaction
                        // through its sequence number and the reference fields.
                        Request_Reversal transactionRequest = new Request_Reversal();

                        if (request.MerchantOptions != null && request.MerchantOptions.Count > 0)
                        {
                            transactionRequest.MerchantOptionList = convertMerchantOptions(request.MerchantOptions);
                        }

                        if (transactionData != null)
                        {
                            SOLVEFEN.TimApi.Protocol.Galtedex.TransactionData transData = new SOLVEFEN.TimApi.Protocol.Galtedex.TransactionData();
                            transData.EcrSeqCounter = transactionData.EcrSeqCounter;
                            // Same guard as for TransRef in Credit: TransSeq is converted to a
                            // 64-bit number only when it is present.
                            if (transactionData.TransSeq != null)
                            {
                                transData.TransSeq = Convert.ToInt64(transactionData.TransSeq);
                            }
                            transData.AcqId = transactionData.AcqId;
                            transData.AcqTransRef = transactionData.AcqTransRef;
                            transData.CardRef = transactionData.CardRef;
                            transData.TrmTransRef = transactionData.TrmTransRef;
                            transactionRequest.TransactionData = transData;
                        }

                        transactionRequest.UsrId = request.UserId;

                        return transactionRequest;
                    }
                case TransactionType.PreAuthorization:
                    {
                        // Same shape as Purchase, except that no tip amount is attached. The tip
                        // flag in TransactionData still depends on Gastro.
                        Request_PreAuthorization transactionRequest = new Request_PreAuthorization();

                        transactionRequest.Amount = convertAmount(request.Amount);

                        if (request.MerchantOptions != null && request.MerchantOptions.Count > 0)
                        {
                            transactionRequest.MerchantOptionList = convertMerchantOptions(request.MerchantOptions);
                        }

                        if (transactionData != null)
                        {
                            SOLVEFEN.TimApi.Protocol.Galtedex.TransactionData transData = new SOLVEFEN.TimApi.Protocol.Galtedex.TransactionData();
                            transData.DccAllowed = transactionData.DccAllowed;
                            transData.EcrSeqCounter = transactionData.EcrSeqCounter;
                            transData.PartialApprovalAllowed = transactionData.PartialApprovalAllowed;

                            if (gastroIsSet)
                            {
                                transData.TipAllowed = transactionData.TipAllowed;
                            }

                            transData.AcqId = transactionData.AcqId;
                            transData.AcqTransRef = transactionData.AcqTransRef;
                            transData.CardRef = transactionData.CardRef;
                            transData.TrmTransRef = transactionData.TrmTransRef;
                            transactionRequest.TransactionData = transData;
                        }

                        transactionRequest.UsrId = request.UserId;

                        return transactionRequest;
                    }
                case TransactionType.FinalizePurchase:
                    {
                        // Finalizing sends the amount plus optional additional info and an
                        // optional basket. It sends no merchant options and no user id.
                        Request_FinalizePurchase transactionRequest = new Request_FinalizePurchase();

                        transactionRequest.Amount = convertAmount(request.Amount);

                        // The additional-info dictionary is converted only when present. An empty
                        // dictionary still produces an empty list.
                        if (request.AdditionalInfo != null)
                        {
                            transactionRequest.AdditionalInfoList = convertAdditionalInfoList(request.AdditionalInfo);
                        }

                        // The basket is likewise converted only when non-null, and an empty basket
                        // yields an empty Basket.
                        if (request.Basket != null)
                        {
                            transactionRequest.Basket = convertBasket(request.Basket);
                        }

                        if (transactionData != null)
                        {
                            SOLVEFEN.TimApi.Protocol.Galtedex.TransactionData transData = new SOLVEFEN.TimApi.Protocol.Galtedex.TransactionData();
                            transData.EcrSeqCounter = transactionData.EcrSeqCounter;
                            transData.AcqId = transactionData.AcqId;
                            transData.AcqTransRef = transactionData.AcqTransRef;
                            transData.CardRef = transactionData.CardRef;
                            // Unlike the Credit and Reversal branches, both TransRef and TransSeq
                            // are passed straight to Convert.ToInt64 here.
                            transData.TransRef = Convert.ToInt64(transactionData.TransRef);
                            transData.TransSeq = Convert.ToInt64(transactionData.TransSeq);
                            transData.TrmTransRef = transactionData.TrmTransRef;
                            transactionRequest.TransactionData = transData;
                        }

                        return transactionRequest;
                    }
                case TransactionType.PurchaseForcedAcceptance:
                    {
                        // Same field set as PreAuthorization: amount, merchant options,
                        // transaction data with the tip flag under Gastro, and the user id.
                        Request_PurchaseForcedAcceptance transactionRequest = new Request_PurchaseForcedAcceptance();

                        transactionRequest.Amount = convertAmount(request.Amount);

                        if (request.MerchantOptions != null && request.MerchantOptions.Count > 0)
                        {
                            transactionRequest.MerchantOptionList = convertMerchantOptions(request.MerchantOptions);
                        }

                        if (transactionData != null)
                        {
                            SOLVEFEN.TimApi.Protocol.Galtedex.TransactionData transData = new SOLVEFEN.TimApi.Protocol.Galtedex.TransactionData();
                            transData.DccAllowed = transactionData.DccAllowed;
                            transData.EcrSeqCounter = transactionData.EcrSeqCounter;
                            transData.PartialApprovalAllowed = transactionData.PartialApprovalAllowed;

                            if (gastroIsSet)
                            {
                                transData.TipAllowed = transactionData.TipAllowed;
                            }

                            transData.AcqId = transactionData.AcqId;
                            transData.AcqTransRef = transactionData.AcqTransRef;
                            transData.CardRef = transactionData.CardRef;
                            transData.TrmTransRef = transactionData.TrmTransRef;
                            transactionRequest.TransactionData = transData;
                        }

                        transactionRequest.UsrId = request.UserId;

                        return transactionRequest;
                    }
                case TransactionType.CashAdvance:
                    {
                        // Cash advance uses the same field set as PreAuthorization.
                        Request_CashAdvance transactionRequest = new Request_CashAdvance();

                        transactionRequest.Amount = convertAmount(request.Amount);

                        if (request.MerchantOptions != null && request.MerchantOptions.Count > 0)
                        {
                            transactionRequest.MerchantOptionList = convertMerchantOptions(request.MerchantOptions);
                        }

                        if (transactionData != null)
                        {
                            SOLVEFEN.TimApi.Protocol.Galtedex.TransactionData transData = new SOLVEFEN.TimApi.Protocol.Galtedex.TransactionData();
                            transData.DccAllowed = transactionData.DccAllowed;
                            transData.EcrSeqCounter = transactionData.EcrSeqCounter;
                            transData.PartialApprovalAllowed = transactionData.PartialApprovalAllowed;

                            if (gastroIsSet)
                            {
                                transData.TipAllowed = transactionData.TipAllowed;
                            }

                            transData.AcqId = transactionData.AcqId;
                            transData.AcqTransRef = transactionData.AcqTransRef;
                            transData.CardRef = transactionData.CardRef;
                            transData.TrmTransRef = transactionData.TrmTransRef;
                            transactionRequest.TransactionData = transData;
                        }

                        transactionRequest.UsrId = request.UserId;

                        return transactionRequest;
                    }
                case TransactionType.PurchaseWithCashback:
                    {
                        // Adds a second amount, AmountOther, on top of the PreAuthorization field
                        // set.
                        Request_PurchaseWithCashback transactionRequest = new Request_PurchaseWithCashback();

                        transactionRequest.Amount = convertAmount(request.Amount);

                        // Converted without a null check, so a cashback request must supply
                        // AmountOther.
                        transactionRequest.AmountOther = convertAmountOther(request.AmountOther);

                        if (request.MerchantOptions != null && request.MerchantOptions.Count > 0)
                        {
                            transactionRequest.MerchantOptionList = convertMerchantOptions(request.MerchantOptions);
                        }

                        if (transactionData != null)
                        {
                            SOLVEFEN.TimApi.Protocol.Galtedex.TransactionData transData = new SOLVEFEN.TimApi.Protocol.Galtedex.TransactionData();
                            transData.DccAllowed = transactionData.DccAllowed;
                            transData.EcrSeqCounter = transactionData.EcrSeqCounter;
                            transData.PartialApprovalAllowed = transactionData.PartialApprovalAllowed;

                            if (gastroIsSet)
                            {
                                transData.TipAllowed = transactionData.TipAllowed;
                            }

                            transData.AcqId = transactionData.AcqId;
                            transData.AcqTransRef = transactionData.AcqTransRef;
                            transData.CardRef = transactionData.CardRef;
                            transData.TrmTransRef = transactionData.TrmTransRef;
                            transactionRequest.TransactionData = transData;
                        }

                        transactionRequest.UsrId = request.UserId;

                        return transactionRequest;
                    }
                case TransactionType.PurchasePhoneAuthorized:
                    {
                        // Phone-authorized purchase uses the same field set as PreAuthorization.
                        Request_PurchasePhoneAuthorized transactionRequest = new Request_PurchasePhoneAuthorized();

                        transactionRequest.Amount = convertAmount(request.Amount);

                        if (request.MerchantOptions != null && request.MerchantOptions.Count > 0)
                        {
                            transactionRequest.MerchantOptionList = convertMerchantOptions(request.MerchantOptions);
                        }

                        if (transactionData != null)
                        {
                            SOLVEFEN.TimApi.Protocol.Galtedex.TransactionData transData = new SOLVEFEN.TimApi.Protocol.Galtedex.TransactionData();
                            transData.DccAllowed = transactionData.DccAllowed;
                            transData.EcrSeqCounter = transactionData.EcrSeqCounter;
                            transData.PartialApprovalAllowed = transactionData.PartialApprovalAllowed;

                            if (gastroIsSet)
                            {
                                transData.TipAllowed = transactionData.TipAllowed;
                            }

                            transData.AcqId = transactionData.AcqId;
                            transData.AcqTransRef = transactionData.AcqTransRef;
                            transData.CardRef = transactionData.CardRef;
                            transData.TrmTransRef = transactionData.TrmTransRef;
                            transactionRequest.TransactionData = transData;
                        }

                        transactionRequest.UsrId = request.UserId;

                        return transactionRequest;
                    }
                // Any transaction type not listed above ends here with an ArgumentException that
                // has no message.
                default:
                    throw new System.ArgumentException();
            }

        }

        ////////////////////////////////////////////////////////////
        // public-methods-amount
        ////////////////////////////////////////////////////////////

        #region public-methods-amount

        public static SOLVEFEN.TimApi.Protocol.Galtedex.Amount convertAmount(SOLVEFEN.TimApi.Amount amount)
        {
            // Copies currency, exponent and value one to one. A null amount throws when its first
            // field is read, and convertAmountOrNull exists for callers that may pass null.
            SOLVEFEN.TimApi.Protocol.Galtedex.Amount result = new SOLVEFEN.TimApi.Protocol.Galtedex.Amount();
            result.Currency = amount.Currency;
            result.Exponent = amount.Exponent;
            result.Value = amount.Value;
            return result;
        }

        /// <summary>
        /// A null amount gives null, and any other amount is passed to convertAmount.
        /// </summary>
        public static SOLVEFEN.TimApi.Protocol.Galtedex.Amount convertAmountOrNull(SOLVEFEN.TimApi.Amount amount)
        {
            if (amount == null)
            {
                return null;
            }
            return convertAmount(amount);
        }

        /// <summary>
        /// The tip, other, tax and total helpers copy the same three fields as convertAmount. They
        /// differ only in the protocol class they produce, so each amount lands in the element type
        /// its message expects.
        /// </summary>
        public static AmountTip convertAmountTip(SOLVEFEN.TimApi.Amount amount)
        {
            AmountTip result = new AmountTip();
            result.Currency = amount.Currency;
            result.Exponent = amount.Exponent;
            result.Value = amount.Value;
            return result;
        }

        /// <summary>
        /// Produces the AmountOther element used by the cashback request.
        /// </summary>
        public static AmountOther convertAmountOther(SOLVEFEN.TimApi.Amount amount)
        {
            AmountOther result = new AmountOther();
            result.Currency = amount.Currency;
            result.Exponent = amount.Exponent;
            result.Value = amount.Value;
            return result;
        }

        /// <summary>
        /// Works like the other amount helpers and also copies the discount id.
        /// </summary>
        public static SOLVEFEN.TimApi.Protocol.Galtedex.AmountDiscount convertAmountDiscount(SOLVEFEN.TimApi.AmountDiscount amount)
        {
            SOLVEFEN.TimApi.Protocol.Galtedex.AmountDiscount result = new SOLVEFEN.TimApi.Protocol.Galtedex.AmountDiscount();
            result.Currency = amount.Currency;
            result.Exponent = amount.Exponent;
            result.Value = amount.Value;
            result.DiscountId = amount.DiscountId;
            return result;
        }

        /// <summary>
        /// Produces the tax element used for basket items.
        /// </summary>
        public static AmountTax convertAmountTax(SOLVEFEN.TimApi.Amount amount)
        {
            AmountTax result = new AmountTax();
            result.Currency = amount.Currency;
            result.Exponent = amount.Exponent;
            result.Value = amount.Value;
            return result;
        }

        /// <summary>
        /// Produces the total element used for basket items.
        /// </summary>
        public static AmountTotal convertAmountTotal(SOLVEFEN.TimApi.Amount amount)
        {
            AmountTotal result = new AmountTotal();
            result.Currency = amount.Currency;
            result.Exponent = amount.Exponent;
            result.Value = amount.Value;
            return result;
        }

        #endregion

        ////////////////////////////////////////////////////////////
        // public-methods-merchantOption
        ////////////////////////////////////////////////////////////

        #region public-methods-merchantOption

        public static MerchantOptionList convertMerchantOptions(List<SOLVEFEN.TimApi.MerchantOption> options)
        {
            // One protocol MerchantOption per API option, in list order. The type goes through the
            // protocol MerchantOptionType mapping and the value is copied unchanged. A null list
            // throws at the foreach, which the transaction converter avoids by checking first.
            MerchantOptionList merchantOptionList = new MerchantOptionList();
            foreach (var opt in options)
            {
                SOLVEFEN.TimApi.Protocol.Galtedex.MerchantOption option = new SOLVEFEN.TimApi.Protocol.Galtedex.MerchantOption();
                option.MerchantOptionType = SOLVEFEN.TimApi.Protocol.Constants.MerchantOptionType.convert(opt.MerchantOptionType);
                option.Value = opt.MerchantOptionValue;
                merchantOptionList.MerchantOption.Add(option);
            }
            return merchantOptionList;
        }

        #endregion

        ////////////////////////////////////////////////////////////
        // public-methods-additionalInfo
        ////////////////////////////////////////////////////////////

        #region public-methods-additionalInfo

        public static AdditionalInfoList convertAdditionalInfoList(Dictionary<long, string> list)
        {
            // Each dictionary key becomes an ItemTextcode and each value becomes the item text.
            // Item order follows the dictionary's enumeration order, which Dictionary does not
            // guarantee to match insertion order.
            AdditionalInfoList additionalInfoList = new AdditionalInfoList();
            foreach (KeyValuePair<long, string> addInfo in list)
            {
                AdditionalInfoItem additionalInfoItem = new AdditionalInfoItem();
                additionalInfoItem.ItemTextcode = addInfo.Key;
                additionalInfoItem.Value = addInfo.Value;
                additionalInfoList.AdditionalInfoItem.Add(additionalInfoItem);
            }
            return additionalInfoList;
        }

        #endregion

        ////////////////////////////////////////////////////////////
        // public-methods-basket
        ////////////////////////////////////////////////////////////

        #region public-methods-basket

        public static Basket convertBasket(List<BasketItem> basket)
        {
            // item is declared outside the loop but replaced with a new Item on every iteration,
            // so each basket entry gets its own protocol Item.
            Item item = null;
            Basket result = new Basket();
            foreach (BasketItem basketItem in basket)
            {
                item = new Item();
                // Amount, tax, total and quantity are converted without null checks, so each
                // basket item needs all four. Only the discount is optional.
                item.Amount = convertAmount(basketItem.Amount);

                if (basketItem.AmountDiscount != null)
                {
                    item.AmountDiscount = convertAmountDiscount(basketItem.AmountDiscount);
                }

                // The tax and total come from the item's getters and are passed through the amount
                // converters.
                item.AmountTax = convertAmountTax(basketItem.getAmountTax());
                item.AmountTotal = convertAmountTotal(basketItem.getAmountTotal());
                item.ItemAuthResult = basketItem.getAuthResult();
                item.ItemId = basketItem.getItemId();

                // The quantity is converted into its own protocol type instead of being copied as
                // a plain number.
                item.ItemQuantity = convertItemQuantity(basketItem.getItemQuantity());

                // Loyalty result, loyalty id and product description are copied as returned by the
                // basket item's getters.
                item.LoyaltyAuthResult = basketItem.getLoyaltyAuthResult();
                item.LoyaltyId = basketItem.getLoyaltyId();
                item.ProdDescription = basketItem.getProdDescription();
                result.Item.Add(item);
            }
            return result;
        }

        public static SOLVEFEN.TimApi.Protocol.Galtedex.ItemQuantity convertItemQuantity(SOLVEFEN.TimApi.ItemQuantity itemQuantity)
        {
            // Copies the quantity value, its exponent and its quantity type as returned by the API
            // object. A null itemQuantity throws here.
            SOLVEFEN.TimApi.Protocol.Galtedex.ItemQuantity result = new SOLVEFEN.TimApi.Protocol.Galtedex.ItemQuantity();
            result.Value = itemQuantity.getQuantity();
            result.Exponent = itemQuantity.getExponent();
            result.ItemQuantityType = itemQuantity.getQuantityType();
            return result;
        }

        #endregion

        ////////////////////////////////////////////////////////////
        // public-methods-signature
        ////////////////////////////////////////////////////////////

        #region public-methods-signature


        public static Request_ShowSignatureCapture convertRequestShowSignatureCapture(ShowSignatureCaptureRequest request)
        {
            // Builds a signature-capture request from the brand bar and a SignatureData block.
            // That block gets colours, image format and size, resource id, theme and timeout, plus
            // the language and watermark only when they are set.
            Request_ShowSignatureCapture result = new Request_ShowSignatureCapture();
            // Shares convertBrandBar with the dialog request, so both messages encode brand bars
            // the same way.
            result.BrandBar = convertBrandBar(request.BrandMode, request.BrandBar);
            SignatureData signatureData = new SignatureData();
            signatureData.BackgroundColor = request.BackgroundColor;
            signatureData.ImageFileFormat = SOLVEFEN.TimApi.Protocol.Constants.ImageFileFormat.convert(request.ImageFileFormat);
            signatureData.ImageHeight = request.ImageFileHeight;
            signatureData.ImageWidth = request.ImageFileWidth;
            // Language is assigned only when it is non-null, so otherwise the protocol object
            // keeps its own default.
            if (request.Language != null)
            {
                signatureData.Language = request.Language;
            }
            signatureData.ResourceId = SOLVEFEN.TimApi.Protocol.Constants.ResourceId.convert(request.ResourceId);
            signatureData.SignatureColor = request.SignatureColor;
            signatureData.Theme = SOLVEFEN.TimApi.Protocol.Constants.Theme.convert(request.Theme);
            signatureData.Timeout = request.Timeout;
            // The watermark colour follows the same rule and is set only when non-null.
            if (request.WatermarkColor != null)
            {
                signatureData.WatermarkColor = request.WatermarkColor;
            }
            // Count is read directly, so WatermarkItems must be non-null. The list element is
            // attached only when there is at least one item, and the items are added as they are.
            if (request.WatermarkItems.Count > 0)
            {
                WatermarkItemList watermarkItems = new WatermarkItemList();
                foreach (var item in request.WatermarkItems)
                {
                    watermarkItems.WatermarkItem.Add(item);
                }
                signatureData.WatermarkItemList = watermarkItems;
            }
            result.SignatureData = signatureData;
            return result;
        }

        /// <summary>
        /// Always sets the converted brand mode. Only in Selected mode does it also build the
        /// value, a comma-separated string of converted brand names in list order. In every other
        /// mode the value stays unset and the brand list is never read.
        /// </summary>
        private static BrandBar convertBrandBar(BrandMode mode, List<BrandBarBrand> brands)
        {
            BrandBar brandBar = new BrandBar();

            brandBar.BrandMode = SOLVEFEN.TimApi.Protocol.Constants.BrandMode.convert(mode);

            if (mode == BrandMode.Selected)
            {
                System.Text.StringBuilder strb = new System.Text.StringBuilder();
                // The flag starts false and becomes true after the first brand, so a comma goes
                // before every brand except the first. For example, three brands converting to x,
                // y and z give "x,y,z", and an empty list gives an empty string.
                bool first = false;
                foreach (var item in brands)
                {
                    if (first)
                    {
                        strb.Append(",");
                    }
                    first = true;
                    strb.Append(SOLVEFEN.TimApi.Protocol.Constants.BrandBarBrand.convert(item));
                }
                brandBar.Value = strb.ToString();
            }
            return brandBar;
        }

        #endregion

        ////////////////////////////////////////////////////////////
        // public-methods-resource
        ////////////////////////////////////////////////////////////

        #region public-methods-resource


        public static Request_ShowDialog convertRequestShowDialog(ShowDialogRequest request)
        {
            // Builds a show-dialog request: the brand bar as in signature capture, and a
            // ResourceData with resource id, theme, timeout, and the language only when set.
            Request_ShowDialog result = new Request_ShowDialog();
            result.BrandBar = convertBrandBar(request.BrandMode, request.BrandBar);
            ResourceData resourceData = new ResourceData();
            resourceData.ResourceId = SOLVEFEN.TimApi.Protocol.Constants.ResourceId.convert(request.ResourceId);
            resourceData.Theme = SOLVEFEN.TimApi.Protocol.Constants.Theme.convert(request.Theme);
            resourceData.Timeout = request.Timeout;
            if (request.Language != null)
            {
                resourceData.Language = request.Language;
            }
            // PlaceholderItems must be non-null because Count is read directly. Each entry becomes
            // a PlaceholderItem whose number is the dictionary key and whose value is the entry's
            // value, and the list is attached only when at least one entry exists.
            if (request.PlaceholderItems.Count > 0)
            {
                PlaceholderItemList placeholderItems = new PlaceholderItemList();
                foreach (var item in request.PlaceholderItems)
                {
                    PlaceholderItem placeholderItem = new PlaceholderItem();
                    placeholderItem.PlaceholderNumber = item.Key;
                    placeholderItem.Value = item.Value;
                    placeholderItems.PlaceholderItem.Add(placeholderItem);
                }
                resourceData.PlaceholderItemList = placeholderItems;
            }
            result.ResourceData = resourceData;
            return result;
        }

        #endregion
        #endregion
    }
}

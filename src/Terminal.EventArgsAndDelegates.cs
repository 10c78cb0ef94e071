namespace SOLVEFEN.TimApi
{
    public partial class Terminal
    {
        /// <summary>
        /// Copies only TimError and RequestType from the generic args. Any other data on args is
        /// not carried over, and this request has no payload of its own.
        /// </summary>
        public class OpenReaderCompletedEventArgs : RequestCompletedEventArgs
        {
            public OpenReaderCompletedEventArgs(RequestCompletedEventArgs args)
                : base(args.TimError, args.RequestType)
            {
            }
        }

        /// <summary>
        /// Has no result data. Success or failure is read only from the inherited TimError.
        /// </summary>
        public class CloseReaderCompletedEventArgs : RequestCompletedEventArgs
        {
            public CloseReaderCompletedEventArgs(RequestCompletedEventArgs args)
                : base(args.TimError, args.RequestType)
            {
            }
        }

        /// <summary>
        /// Has no payload. The outcome of the eject is known only through TimError.
        /// </summary>
        public class EjectCardCompletedEventArgs : RequestCompletedEventArgs
        {
            public EjectCardCompletedEventArgs(RequestCompletedEventArgs args)
                : base(args.TimError, args.RequestType)
            {
            }
        }

        /// <summary>
        /// Carries only the inherited error and request type. Nothing describes the maintenance
        /// window itself.
        /// </summary>
        public class OpenMaintenanceWindowCompletedEventArgs : RequestCompletedEventArgs
        {
            public OpenMaintenanceWindowCompletedEventArgs(RequestCompletedEventArgs args)
                : base(args.TimError, args.RequestType)
            {
            }
        }

        /// <summary>
        /// Same shape as the open-window args. Only TimError and RequestType are copied.
        /// </summary>
        public class CloseMaintenanceWindowCompletedEventArgs : RequestCompletedEventArgs
        {
            public CloseMaintenanceWindowCompletedEventArgs(RequestCompletedEventArgs args)
                : base(args.TimError, args.RequestType)
            {
            }
        }

        /// <summary>
        /// Has no result data. Callers check TimError to know whether the service menu was
        /// activated.
        /// </summary>
        public class ActivateServiceMenuCompletedEventArgs : RequestCompletedEventArgs
        {
            public ActivateServiceMenuCompletedEventArgs(RequestCompletedEventArgs args)
                : base(args.TimError, args.RequestType)
            {
            }
        }

        /// <summary>
        /// Has no payload. A later dialog request depends only on TimError here being null.
        /// </summary>
        public class OpenDialogModeCompletedEventArgs : RequestCompletedEventArgs
        {
            public OpenDialogModeCompletedEventArgs(RequestCompletedEventArgs args)
                : base(args.TimError, args.RequestType)
            {
            }
        }

        /// <summary>
        /// Copies only the error and request type. Nothing else from args survives.
        /// </summary>
        public class CloseDialogModeCompletedEventArgs : RequestCompletedEventArgs
        {
            public CloseDialogModeCompletedEventArgs(RequestCompletedEventArgs args)
                : base(args.TimError, args.RequestType)
            {
            }
        }

        /// <summary>
        /// Adds a ShowSignatureCaptureResponse that is kept only for a successful request.
        /// </summary>
        public class ShowSignatureCaptureCompletedEventArgs : RequestCompletedEventArgs
        {
            /// <summary>
            /// Protected, so a subclass can assign it directly and bypass the TimError check in the
            /// constructor.
            /// </summary>
            protected ShowSignatureCaptureResponse m_ShowSignatureCaptureResponse;

            public ShowSignatureCaptureResponse ShowSignatureCaptureResponse
            {
                get
                {
                    // The base check runs before every read. If it returns on an errored result,
                    // the value is null because the constructor never stored it.
                    RaiseExceptionIfNecessary();
                    return m_ShowSignatureCaptureResponse;
                }
            }

            public ShowSignatureCaptureCompletedEventArgs(RequestCompletedEventArgs args, ShowSignatureCaptureResponse response)
                : base(args.TimError, args.RequestType)
            {
                // The response argument is dropped whenever args carries an error, even if it is
                // non-null. A failed request therefore never exposes a response object.
                if (args.TimError == null)
                {
                    m_ShowSignatureCaptureResponse = response;
                }
            }
        }

        /// <summary>
        /// Adds a ShowDialogResponse that follows the same rule: stored only when TimError is null.
        /// </summary>
        public class ShowDialogCompletedEventArgs : RequestCompletedEventArgs
        {
            /// <summary>
            /// Protected, so a subclass may set it without the constructor's error check.
            /// </summary>
            protected ShowDialogResponse m_ShowDialogResponse;

            public ShowDialogResponse ShowDialogResponse
            {
                get
                {
                    // The error check comes first, so an errored result never reaches the return
                    // of the stored response.
                    RaiseExceptionIfNecessary();
                    return m_ShowDialogResponse;
                }
            }

            public ShowDialogCompletedEventArgs(RequestCompletedEventArgs args, ShowDialogResponse response)
                : base(args.TimError, args.RequestType)
            {
                // On error the response parameter is ignored and the field stays null.
                if (args.TimError == null)
                {
                    m_ShowDialogResponse = response;
                }
            }
        }

        /// <summary>
        /// Adds a BalanceInquiryResponse, stored only for a successful request.
        /// </summary>
        public class BalanceInquiryCompletedEventArgs : RequestCompletedEventArgs
        {
            protected BalanceInquiryResponse m_BalanceInquiryResponse;

            public BalanceInquiryResponse BalanceInquiryResponse
            {
                get
                {
                    // Runs the base error check before handing out the response, as the other
                    // typed args do.
                    RaiseExceptionIfNecessary();
                    return m_BalanceInquiryResponse;
                }
            }

            public BalanceInquiryCompletedEventArgs(RequestCompletedEventArgs args, BalanceInquiryResponse response)
                : base(args.TimError, args.RequestType)
            {
                // The response is kept only without an error. With an error the field keeps its
                // default of null.
                if (args.TimError == null)
                {
                    m_BalanceInquiryResponse = response;
                }
            }
        }

        /// <summary>
        /// The payload type is CardData rather than a dedicated response type. It follows the same
        /// success-only rule.
        /// </summary>
        public class QueryLoyaltyCompletedEventArgs : RequestCompletedEventArgs
        {
            protected CardData m_QueryLoyaltyResponse;

            public CardData QueryLoyaltyResponse
            {
                get
                {
                    // The base check guards every read. An errored result yields null if the check
                    // returns.
                    RaiseExceptionIfNecessary();
                    return m_QueryLoyaltyResponse;
                }
            }

            public QueryLoyaltyCompletedEventArgs(RequestCompletedEventArgs args, CardData response)
                : base(args.TimError, args.RequestType)
            {
                // CardData from a failed request is discarded here, even when a non-null value was
                // passed.
                if (args.TimError == null)
                {
                    m_QueryLoyaltyResponse = response;
                }
            }
        }

        #region public delegates

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="activateCompletedEventArgs">The event arguments</param>
        public delegate void ActivateCompletedEventHandler(object sender, ActivateCompletedEventArgs activateCompletedEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="activateServiceMenuEventArgs">The event arguments</param>
        public delegate void ActivateServiceMenuCompletedEventHandler(object sender, ActivateServiceMenuCompletedEventArgs activateServiceMenuEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="applicationInformationEventArgs">The event arguments</param>
        public delegate void ApplicationInformationCompletedEventHandler(object sender, ApplicationInformationCompletedEventArgs applicationInformationEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="balanceCompletedEventArgs">The event arguments</param>
        public delegate void BalanceCompletedEventHandler(object sender, BalanceCompletedEventArgs balanceCompletedEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="balanceInquiryEventArgs">The event arguments</param>
        public delegate void BalanceInquiryCompletedEventHandler(object sender, BalanceInquiryCompletedEventArgs balanceInquiryEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="changeSettingsEventArgs">The event arguments</param>
        public delegate void ChangeSettingsCompletedEventHandler(object sender, ChangeSettingsCompletedEventArgs changeSettingsEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="closeDialogModeEventArgs">The event arguments</param>
        public delegate void CloseDialogModeCompletedEventHandler(object sender, CloseDialogModeCompletedEventArgs closeDialogModeEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="closeMaintenanceWindowEventArgs">The event arguments</param>
        public delegate void CloseMaintenanceWindowCompletedEventHandler(object sender, CloseMaintenanceWindowCompletedEventArgs closeMaintenanceWindowEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="closeReaderEventArgs">The event arguments</param>
        public delegate void CloseReaderCompletedEventHandler(object sender, CloseReaderCompletedEventArgs closeReaderEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="commitEventArgs">The event arguments</param>
        public delegate void CommitCompletedEventHandler(object sender, CommitCompletedEventArgs commitEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="exception">The event exception (null if no exception)</param>
        public delegate void ConnectCompletedHandler(object sender, TimException exception);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="counterRequestCompletedEventArgs">The event arguments</param>
        public delegate void CounterRequestCompletedEventHandler(object sender, CounterRequestCompletedEventArgs counterRequestCompletedEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="dccRatesCompletedEventArgs">The event arguments</param>
        public delegate void DccRatesCompletedEventHandler(object sender, DccRatesCompletedEventArgs dccRatesCompletedEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="deactivateCompletedEventArgs">The event arguments</param>
        public delegate void DeactivateCompletedEventHandler(object sender, DeactivateCompletedEventArgs deactivateCompletedEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="exception">The event exception (null if no exception)</param>
        public delegate void DisconnectedHandler(object sender, TimException exception);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="ejectCardEventArgs">The event arguments</param>
        public delegate void EjectCardCompletedEventHandler(object sender, EjectCardCompletedEventArgs ejectCardEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="hardwareInformationEventArgs">The event arguments</param>
        public delegate void HardwareInformationCompletedEventHandler(object sender, HardwareInformationCompletedEventArgs hardwareInformationEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="initTransactionEventArgs">The event arguments</param>
        public delegate void InitTransactionCompletedEventHandler(object sender, InitTransactionCompletedEventArgs initTransactionEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="loginEventArgs">The event arguments</param>
        public delegate void LoginCompletedEventHandler(object sender, LoginCompletedEventArgs loginEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="logoutEventArgs">The event arguments</param>
        public delegate void LogoutCompletedEventHandler(object sender, LogoutCompletedEventArgs logoutEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="openDialogModeEventArgs">The event arguments</param>
        public delegate void OpenDialogModeCompletedEventHandler(object sender, OpenDialogModeCompletedEventArgs openDialogModeEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="openMaintenanceWindowEventArgs">The event arguments</param>
        public delegate void OpenMaintenanceWindowCompletedEventHandler(object sender, OpenMaintenanceWindowCompletedEventArgs openMaintenanceWindowEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="openReaderEventArgs">The event arguments</param>
        public delegate void OpenReaderCompletedEventHandler(object sender, OpenReaderCompletedEventArgs openReaderEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="balanceInquiryEventArgs">The event arguments</param>
        public delegate void QueryLoyaltyCompletedEventHandler(object sender, QueryLoyaltyCompletedEventArgs balanceInquiryEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="rebootEventArgs">The event arguments</param>
        public delegate void RebootCompletedEventHandler(object sender, RebootCompletedEventArgs rebootEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="receiptRequestCompletedEventArgs">The event arguments</param>
        public delegate void ReceiptRequestCompletedEventHandler(object sender, ReceiptRequestCompletedEventArgs receiptRequestCompletedEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="reconciliationCompletedEventArgs">The event arguments</param>
        public delegate void ReconciliationCompletedEventHandler(object sender, ReconciliationCompletedEventArgs reconciliationCompletedEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="reconfigCompletedEventArgs">The event arguments</param>
        public delegate void ReconfigCompletedEventHandler(object sender, ReconfigCompletedEventArgs reconfigCompletedEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="rollbackCompletedEventArgs">The event arguments</param>
        public delegate void RollbackCompletedEventHandler(object sender, RollbackCompletedEventArgs rollbackCompletedEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="showSignatureCaptureEventArgs">The event arguments</param>
        public delegate void ShowSignatureCaptureCompletedEventHandler(object sender, ShowSignatureCaptureCompletedEventArgs showSignatureCaptureEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="showDialogEventArgs">The event arguments</param>
        public delegate void ShowDialogCompletedEventHandler(object sender, ShowDialogCompletedEventArgs showDialogEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="softwareUpdateCompletedEventArgs">The event arguments</param>
        public delegate void SoftwareUpdateCompletedEventHandler(object sender, SoftwareUpdateCompletedEventArgs softwareUpdateCompletedEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="systemInformationCompletedEventArgs">The event arguments</param>
        public delegate void SystemInformationCompletedEventHandler(object sender, SystemInformationCompletedEventArgs systemInformationCompletedEventArgs);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="status">The terminal status</param>
        public delegate void TerminalStatusChangedHandler(object sender, TerminalStatus status);

        /// <param name="sender">TimApi object that has triggered this event</param>
        /// <param name="transactionCompletedEventArgs">The event arguments</param>
        public delegate void TransactionCompletedEventHandler(object sender, TransactionCompletedEventArgs transactionCompletedEventArgs);

        #endregion
    }
}

using System;
using SOLVEFEN.TimApi.Constants;
#if DEBUG
using SOLVEFEN.TimApi.Utility;
#endif

namespace SOLVEFEN.TimApi.StateMachine.States
{

    /// <summary>
    /// Initial state while initializing IPT connection.
    /// </summary>
    public class Connecting:DefaultState
    {
    
        public Connecting(AbstractContext context):base(context)
        {
        }

        public override void activate()
        {
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingActivate();
        }

        public override void applicationInformation()
        {
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingApplicationInformation();
        }

        public override void cancel()
        {
            Context.actionSetPendingCancel();
        }

        public override void changeSettings()
        {
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingChangeSettings();
        }

        public override void commit()
        {
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingCommit();            
        }

        public override void connect()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void counterRequest()
        {
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingCounterRequest();
        }

        public override void deactivate()
        {
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingDeactivate();
        }
       

        public override void dccRates()
        {
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingDccRates();
        }

        public override void hardwareInformation()
        {
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingHardwareInformation();
        }
        

        public override void initTransaction()
        {
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingInitTransaction();
        }


        public override void login()
        {
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingLogin();
        }


        public override void logout()
        {
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingLogout();
        }


        public override void reboot()
        {
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingReboot();
            
        }
        

        public override void reconciliation()
        {
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingReconciliation();
        }


        public override void receiptRequest()
        {
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingReceiptRequest();
        }

        public override void reconfig()
        {
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingReconfig();
        }

        

        public override void softwareUpdate()
        {
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingSoftwareUpdate();
        }

        

        public override void systemInformation()
        {
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingSystemInformation();
        }


        public override void transaction()
        {
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingTransaction();
        }



        public override void connected()
        {
            if (Context.conditionIsEnabledAutoLogin())
            {
                Context.actionSetDefaultLoginRequest();
                Context.setState(new LoginRequest(Context));
            }
            else
            {
                Context.setState(new LoggedOut(Context));
            }
        }

        public override void connectFailed()
        {
            if (Context.conditionIsEnabledAutoConnect() && !Context.conditionRunAwayProtection())
            {
                Context.actionRunAwayProtection();
                Context.actionClearPendingEvent();
                Context.actionConnect();
                Context.setState(new Connecting(Context));
            }
            else
            {
                Context.actionClearPendingEvent();
                Context.setState(new Disconnected(Context));
            }
        }


        

        public override void notificationKeepAlive()
        {
        }

        public override void keepAliveTimeout()
        {
        }

        public override void keepAliveTimer()
        {
        }

        public override void closeReader()
        {
            if (!Context.conditionHasGuideUnattended())
            {
                Context.actionErrorDisabledFeature();
            }
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingCloseReader();
        }

        public override void openReader()
        {
            if (!Context.conditionHasGuideUnattended())
            {
                Context.actionErrorDisabledFeature();
            }
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingOpenReader();
        }

        public override void ejectCard()
        {
            if (!Context.conditionHasGuideUnattended() && !Context.conditionHasGuideAdvancedRetail())
            {
                Context.actionErrorDisabledFeature();
            }
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingEjectCard();
        }

        public override void openMaintenanceWindow()
        {
            if (!Context.conditionHasGuideUnattended())
            {
                Context.actionErrorDisabledFeature();
            }
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingOpenMaintenanceWindow();
        }

        public override void closeMaintenanceWindow()
        {
            if (!Context.conditionHasGuideUnattended())
            {
                Context.actionErrorDisabledFeature();
            }
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingCloseMaintenanceWindow();
        }

        public override void activateServiceMenu()
        {
            if (!Context.conditionHasGuideUnattended())
            {
                Context.actionErrorDisabledFeature();
            }
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingActivateServiceMenu();
        }

        public override void balanceInquiry()
        {
            if (!Context.conditionHasGuideAdvancedRetail())
            {
                Context.actionErrorDisabledFeature();
            }
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingBalanceInquiry();
        }

        public override void queryLoyalty()
        {
            if (!Context.conditionHasGuideAdvancedRetail())
            {
                Context.actionErrorDisabledFeature();
            }
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingQueryLoyalty();
        }

        public override void openDialogMode()
        {
            if (!Context.conditionHasGuideDialog())
            {
                Context.actionErrorDisabledFeature();
            }
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingOpenDialogMode();
        }

        public override void closeDialogMode()
        {
            if (!Context.conditionHasGuideDialog())
            {
                Context.actionErrorDisabledFeature();
            }
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingCloseDialogMode();
        }

        public override void showSignatureCapture()
        {
            if (!Context.conditionHasGuideDialog())
            {
                Context.actionErrorDisabledFeature();
            }
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingShowSignatureCapture();
        }

        public override void showDialog()
        {
            if (!Context.conditionHasGuideDialog())
            {
                Context.actionErrorDisabledFeature();
            }
            if (Context.conditionHasPendingEvent())
            {
                Context.actionErrorRequestInProgress();
            }
            Context.actionSetPendingShowDialog();
        }

        public override System.String getName()
        {
            return "Connecting";
        }
    }
}

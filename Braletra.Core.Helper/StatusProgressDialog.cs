/*
 * Shows frmStatus on its own thread and fills its progress bar over a fixed number of seconds from
 * a second thread, then signals the caller. Show starts both threads. The dialog thread builds the
 * form and stores delegates to its setters, and the updater thread waits on _updatersAssigned
 * before using them. When the time is up, the updater has the form finish and close, then sets the
 * caller's wait handle.
 */
using System.Windows.Forms;
using System.Threading;
using Braletra.Core.Helper.Delegates;

namespace Braletra.Core.Helper
{
    /// <summary>
    /// allows to simply show a progress dialog with a given message
    /// </summary>
    public class StatusProgressDialog
    {
        private Thread _progressUpdateThread;
        private Thread _statusDialogThread;
        private Form _parentWindow;
        /// <summary>
        /// The caller's handle; it may be null and is set only after the form has been told to
        /// close.
        /// </summary>
        private EventWaitHandle _SignalEndHandle;
        private ManualResetEvent _updatersAssigned = new ManualResetEvent(false);

        /// <summary>
        /// Seconds; the bar advances 50 units every 50 ms, so its units are milliseconds.
        /// </summary>
        private int _timeToWait;
        private int _progressValue;

        private SendStatusMessage _statusMessageUpdater;
        private SendProgress _sendProgressStatusUpdater;
        private SendMaxProgressValue _sendMaxProgressValueUpdater;
        private SignalEnd _signalEnd;


        private string _statusText = "";
        private string _done = "";

        public StatusProgressDialog(int timeToWait, string statusText, ref EventWaitHandle signalEndHandle, Form owner, string strDone)
        {
            this._SignalEndHandle = signalEndHandle;
            this._parentWindow = owner;
            this._statusText = statusText;
            this._timeToWait = timeToWait;
            this._done = strDone;

            //create the update thread
            this._progressUpdateThread = new Thread(new ThreadStart(this.UpdateProgressThread));
            // Both threads are created once here, so Show can be called only once per instance.
            this._statusDialogThread = new Thread(new ThreadStart(this.ShowDialogThread));
        }

        public void Show()
        {
            if (this._statusDialogThread != null && this._progressUpdateThread != null)
            {
                this._statusDialogThread.Start();
                this._progressUpdateThread.Start();
            }
        }


        private void ShowDialogThread()
        {
            // The form is created on this thread, so this thread owns its handle, and the form's
            // setters marshal the updater thread's calls to it; ShowIt blocks here until the form
            // closes.
            frmStatus statusFrm = new frmStatus(this._parentWindow, _done);
            
            this._statusMessageUpdater = new SendStatusMessage(statusFrm.SetMessageText);
            this._sendProgressStatusUpdater = new SendProgress(statusFrm.SetProgress);
            this._sendMaxProgressValueUpdater = new SendMaxProgressValue(statusFrm.SetMaxProgressLevel);
            this._signalEnd = new SignalEnd(statusFrm.HandleEndSignal);
            this._updatersAssigned.Set();

            statusFrm.ShowIt();
        }

        private void UpdateProgressThread()
        {
            // The delegates called below are assigned on the dialog thread in ShowDialogThread;
            // the first call waits until that thread has assigned them.
            this._updatersAssigned.WaitOne();
            Thread.Sleep(500); //wait for dialog to appear

            this._statusMessageUpdater(this._statusText);

            // For timeToWait 3 this gives 60 steps, a maximum of 3000 and values 50 through 3000,
            // about 3 s plus the 500 ms start delay.
            int maxCounter = this._timeToWait * 20;
            this._sendMaxProgressValueUpdater(this._timeToWait * 1000);

            for (int i = 0; i < maxCounter; i++)
            {
                this._progressValue += 50;

                this._sendProgressStatusUpdater(this._progressValue);
                Thread.Sleep(50);
            }

            // HandleEndSignal fills the bar, shows the done text, waits one second and runs the
            // close on the dialog thread before returning, so the handle below is set after that.
            this._signalEnd(0);

            if (this._SignalEndHandle != null)
                this._SignalEndHandle.Set();

            Thread.Sleep(100);
        }
    }
}

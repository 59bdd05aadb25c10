/*
 * Shows a given splash form modally on its own thread and closes it from another thread, keeping
 * it up for about five seconds at least. Show starts the thread, which records the show time and
 * runs the form's message loop. Close waits until the form's handle exists, then runs CloseDialog
 * on the splash thread through Invoke. Without a prior Show there is no thread to wait for, and
 * the close runs on the caller.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace Braletra.Core.Helper
{
    public class SplashScreen
    {
        private Thread _SplashScreenThread;
        private Form _SplashScreenDialog;
        private DateTime _ShownTime = new DateTime();
        /// <summary>
        /// Set by the HandleCreated handler in ShowDialog; it stays set once signalled, so a
        /// repeated Close does not block on it.
        /// </summary>
        private ManualResetEvent _HandleCreated = new ManualResetEvent(false);

        public SplashScreen(Form frmSplash)
        {
            this._SplashScreenDialog = frmSplash;
        }
        
        /// <summary>
        /// A Thread can be started only once, so calling Show a second time before Close throws.
        /// </summary>
        public void Show()
        {
            if (_SplashScreenThread == null)
                _SplashScreenThread = new Thread(new ThreadStart(ShowDialog));

            _SplashScreenThread.Start();
        }

        private delegate void CloseDialogThreadSafe();

        public void Close(int errorCode)
        {
            // Until the splash thread has created the dialog's handle, InvokeRequired reads false.
            if (_SplashScreenThread != null)
                _HandleCreated.WaitOne();
            if (_SplashScreenDialog != null && this._SplashScreenDialog.InvokeRequired == true)
            {
                CloseDialogThreadSafe d = new CloseDialogThreadSafe(this.CloseDialog);
                _SplashScreenDialog.Invoke(d);
            }
            else
            {
                CloseDialog();
            }
        }

        private void ShowDialog()
        {
            // Close waits for the dialog's handle, so CloseDialog reads the time set here.
            _ShownTime = DateTime.Now;
            if (_SplashScreenDialog != null)
            {
                // Subscribed before ShowDialog so the signal cannot be missed when the handle is
                // created inside it.
                _SplashScreenDialog.HandleCreated += delegate { _HandleCreated.Set(); };
                _SplashScreenDialog.ShowDialog();
            }
        }

        /// <summary>
        /// Runs on the splash thread when invoked. The sleep uses whole seconds, so after 2.3 s
        /// shown it waits (int)2.7 = 2 s. Close blocks for that time, because Invoke is
        /// synchronous.
        /// </summary>
        private void CloseDialog()
        {
            DateTime now = DateTime.Now;

            double secondsShown = now.Subtract(_ShownTime).TotalSeconds;
            if (secondsShown < 5)
            {
                Thread.Sleep(((int)(5-secondsShown))*1000);
            }

            if (_SplashScreenDialog != null)
            {
                this._SplashScreenDialog.Close();
                this._SplashScreenDialog = null;
                this._SplashScreenThread = null;
            }
        }
    }
}

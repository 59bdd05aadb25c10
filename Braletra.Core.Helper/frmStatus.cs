/*
 * Modal status window with a progress bar and a label whose setters can be called from any thread.
 * Each public setter checks InvokeRequired, and when called from another thread it runs its
 * private counterpart on the form's thread through the synchronous Invoke, so the caller blocks
 * until the control is updated. ShowIt shows the form modally and maps a non-zero end code to No.
 * HandleEndSignal completes the bar, shows the done text and closes the form, which ends ShowIt.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;

namespace Braletra.Core.Helper
{
	/// <summary>
	/// shows a dialog with an progress bar
	/// </summary>    
	public class frmStatus : Form
	{
        #region with Designer-code generated code

        private System.ComponentModel.IContainer components;
		private ProgressBar progressBar1;
		private System.Windows.Forms.Label lblCurrentAction;
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblCurrentAction = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(0, 12);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(342, 31);
            this.progressBar1.TabIndex = 0;
            this.progressBar1.UseWaitCursor = true;
            // 
            // lblCurrentAction
            // 
            this.lblCurrentAction.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentAction.Location = new System.Drawing.Point(-3, 46);
            this.lblCurrentAction.Name = "lblCurrentAction";
            this.lblCurrentAction.Size = new System.Drawing.Size(345, 22);
            this.lblCurrentAction.TabIndex = 1;
            this.lblCurrentAction.UseWaitCursor = true;
            // 
            // frmStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(342, 76);
            this.ControlBox = false;
            this.Controls.Add(this.lblCurrentAction);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmStatus";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Status";
            this.TopMost = true;
            this.UseWaitCursor = true;
            this.ResumeLayout(false);

        }
		#endregion
        #endregion
        #region variables

        /// <summary>
        /// Set by HandleEndSignal before the form closes, so ShowIt reads it after ShowDialog
        /// returns.
        /// </summary>
        private int _errorCode;
		/// <summary>
		/// Last maximum given to SetMaxProgressLevel; HandleEndSignal reuses it to fill the bar.
		/// </summary>
		private int _maxValue;
        
        private Form _parent;
        private string _done = "";
        #endregion

        #region methods

        public frmStatus(Form parent, string strDone)
        {
			InitializeComponent();
            this.progressBar1.Value = 0;
            this._done = strDone;

            this._parent = parent;
        }

		public DialogResult ShowIt()
		{
            DialogResult result;            
            // Blocks until CloseMeThreadSafe closes the form.
            result = this.ShowDialog();   
            if (_errorCode != 0)
				result = System.Windows.Forms.DialogResult.No;
																			   			
			return result;
		}
        #endregion

        #region public thread-safe members

        private delegate void SetIntCallback(int value);
        private delegate void SetTextCallback(string text);
        private delegate void CloseDialogThreadSafe();

        public void SetProgress(int value)
        {
            if (this.progressBar1.InvokeRequired == true)
            {
                SetIntCallback delMethod = new SetIntCallback(this.SetProgressThreadSafe);
                this.Invoke(delMethod, value);
            }
            else
                this.SetProgressThreadSafe(value);
        }

        public void SetMaxProgressLevel(int maxValue)
        {
            if (this.progressBar1.InvokeRequired == true)
            {
                SetIntCallback delMethod = new SetIntCallback(this.SetMaxProgressLevelThreadSafe);
                this.Invoke(delMethod, maxValue);
            }
            else
                this.SetMaxProgressLevelThreadSafe(maxValue);

            // Stored after the bar has been updated, on the calling thread.
            this._maxValue = maxValue;
        }

        public void SetMessageText(string message)
        {
            if (this.lblCurrentAction.InvokeRequired == true)
            {
                SetTextCallback delMethod = new SetTextCallback(this.SetMessageTextThreadSafe);
                this.Invoke(delMethod, message);
            }
            else
                this.SetMessageTextThreadSafe(message);
        }

        /// <summary>
        /// Runs on the calling thread, so the one-second sleep happens there; when that is another
        /// thread, the form's own thread stays free to paint the done text meanwhile.
        /// </summary>
        public void HandleEndSignal(int errorCode)
        {
            this._errorCode = errorCode;

            // Re-applying the maximum and then setting the value to it fills the bar even if the
            // timed steps stopped short.
            this.SetMaxProgressLevel(this._maxValue);
            this.SetProgress(this._maxValue);
            this.SetMessageText(this._done);

            Thread.Sleep(1000);

            if (this.InvokeRequired == true)
            {
                CloseDialogThreadSafe delMethod = new CloseDialogThreadSafe(this.CloseMeThreadSafe);
                this.Invoke(delMethod);
            }
            else
                this.CloseMeThreadSafe();
        }
        #endregion 

        #region private thread-safe members

        private void SetMessageTextThreadSafe(string message)
        {
           this.lblCurrentAction.Text = message; 
        }

        private void SetProgressThreadSafe(int progressValue)
        {
            // ProgressBar.Value throws for values above Maximum, so such values are dropped here
            // instead.
            if (progressValue <= this.progressBar1.Maximum)
                this.progressBar1.Value = progressValue;
        }

        private void SetMaxProgressLevelThreadSafe(int maxValue)
        {
            this.progressBar1.Maximum = maxValue;
        }

        private void CloseMeThreadSafe()
        {
            this.Close();
        }

        #endregion
    }
}

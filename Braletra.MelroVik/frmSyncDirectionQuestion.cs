/*
 * Dialog that asks which way data is copied once an amplifier is detected. It reports the choice
 * through DialogResult: Yes copies to the app, No copies to the amplifier after a warning, and
 * Cancel works offline.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Braletra.MelroVik.Properties;

namespace Braletra.MelroVik
{
    public partial class frmSyncDirectionQuestion : Form
    {
        /// <summary>
        /// Replaces the designer's placeholder texts with localized resource strings.
        /// </summary>
        public frmSyncDirectionQuestion()
        {
            InitializeComponent();

            Text = Resources.ResourceManager.GetString("Question");
            lblDescription.Text = Resources.ResourceManager.GetString("ConnectedAmpDetected");
            lblDirection.Text = Resources.ResourceManager.GetString("ConnectedAmpDirection");
            btn2Amp.Text = Resources.ResourceManager.GetString("Button2Amp");
            btn2App.Text = Resources.ResourceManager.GetString("Button2App");
            btnOffline.Text = Resources.ResourceManager.GetString("ButtonOffline");
        }

        private void btn2App_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        /// <summary>
        /// Asks for confirmation with a warning message box before choosing this direction. If the
        /// user answers No, the dialog stays open with no result set.
        /// </summary>
        private void btn2Amp_Click(object sender, EventArgs e)
        {
            string title = Resources.ResourceManager.GetString("Question");
            string msg = Resources.ResourceManager.GetString("DataWillBeDeleted");

            DialogResult result = MessageBox.Show(this, msg, title,
                                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

            if (result == DialogResult.Yes)
            {
                this.DialogResult = DialogResult.No;
                this.Close();
            }
        }

        /// <summary>
        /// The designer also sets this button's DialogResult to Cancel.
        /// </summary>
        private void btnOffline_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

    }
}

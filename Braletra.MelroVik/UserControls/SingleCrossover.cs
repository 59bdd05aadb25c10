using System;
using System.Windows.Forms;

using Braletra.Core.CustomControls;
using Braletra.Core.DataStructs.Base;
using Braletra.Core.Helper;

namespace Braletra.MelroVik.UserControls
{
    /// <summary>
    /// Single crossover module, used in CrossoverSettings
    /// </summary>
    public partial class SingleCrossover : UserControl
    {
        #region Private Values

        /// <summary>
        /// Filter types in the order of the cmbType items. The slope and Q combos need no such
        /// list: their indexes are the SlewRate and QSelection codes, and -1 (no selection) is
        /// undefined.
        /// </summary>
        private static readonly DataSingleBiQuad.FilterType[] _filterTypes = new DataSingleBiQuad.FilterType[]
        {
            DataSingleBiQuad.FilterType.HighPass,
            DataSingleBiQuad.FilterType.LowPass
        };

        #endregion Private Values

        #region Constructor

        public SingleCrossover()
        {
            this.InitializeComponent();

            // A new editor shows the values of a new crossover.
            this.SetData(new DataSingleBiQuad());

            // Return runs the same validation as leaving a box.
            Keys[] keyData = new Keys[] { Keys.Return };
            this.txtFC.RegisterKeys(OnProcessKeys, keyData);
            this.txtQ.RegisterKeys(OnProcessKeys, keyData);
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Process key event
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="keyData">pressed key</param>
        public void OnProcessKeys(object sender, Keys keyData)
        {
            if (keyData == Keys.Return)
            {
                ValidateInput(sender);
            }
        }

        /// <summary>
        /// fills data structure with entered data; _componentIndex stays as it is
        /// </summary>
        /// <param name="data">data structure</param>
        public void GetData(ref DataSingleBiQuad data)
        {
            data.enabled = chkEnable.Checked;

            // Only high and low pass can be chosen. Without a choice the stored type stays.
            if (cmbType.SelectedIndex >= 0)
            {
                data.filterType = _filterTypes[cmbType.SelectedIndex];
            }

            // Text that fails to parse leaves the stored value.
            int fc;
            if (int.TryParse(txtFC.Text, out fc))
            {
                data.iFrequence = fc;
            }

            data.slewRate = (DataSingleBiQuad.SlewRate)cmbSlewRate.SelectedIndex;
            data.qSelection = (DataSingleBiQuad.QSelection)cmbQ.SelectedIndex;

            // A named Q takes its factor from the calculator, so SendCrossovers recognises the
            // Butterworth Q (Q_2_30) of a 24 dB slope.
            // Without a selection the stored Q stays.
            double q;
            if (data.qSelection == DataSingleBiQuad.QSelection.Manual)
            {
                if (double.TryParse(txtQ.Text, out q))
                {
                    data.dQ = q;
                }
            }
            else if (data.qSelection != DataSingleBiQuad.QSelection.undefined)
            {
                data.dQ = BiQuadCalculator.GetQFactor(data.qSelection);
            }
        }

        /// <summary>
        /// sets data
        /// </summary>
        /// <param name="data">data</param>
        public void SetData(DataSingleBiQuad data)
        {
            chkEnable.Checked = data.enabled;
            cmbType.SelectedIndex = Array.IndexOf(_filterTypes, data.filterType);
            txtFC.Text = data.iFrequence.ToString();
            cmbSlewRate.SelectedIndex = (int)data.slewRate;
            // The Q combo fills txtQ with the selection's factor; the stored Q replaces it.
            cmbQ.SelectedIndex = (int)data.qSelection;
            txtQ.Text = data.dQ.ToString("0.000");

            this.SetAccess();
        }

        #endregion Public Methods

        #region Event Handler

        private void chkEnable_CheckedChanged(object sender, EventArgs e)
        {
            this.SetAccess();
        }

        private void cmbQ_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataSingleBiQuad.QSelection selection = (DataSingleBiQuad.QSelection)cmbQ.SelectedIndex;

            if (selection != DataSingleBiQuad.QSelection.Manual && selection != DataSingleBiQuad.QSelection.undefined)
            {
                txtQ.Text = BiQuadCalculator.GetQFactor(selection).ToString("0.000");
            }

            this.SetAccess();
        }

        private void txtFC_Leave(object sender, EventArgs e)
        {
            this.ValidateInput(sender);
        }

        private void txtQ_Leave(object sender, EventArgs e)
        {
            this.ValidateInput(sender);
        }

        #endregion Event Handler

        #region Helper Methods

        /// <summary>
        /// Every field follows the enable box; Q is typed only for a manual Q.
        /// </summary>
        private void SetAccess()
        {
            bool enabled = chkEnable.Checked;

            cmbType.Enabled = enabled;
            txtFC.Enabled = enabled;
            cmbSlewRate.Enabled = enabled;
            cmbQ.Enabled = enabled;
            txtQ.Enabled = enabled && cmbQ.SelectedIndex == (int)DataSingleBiQuad.QSelection.Manual;
        }

        /// <summary>
        /// Checks the entered frequency (20 to 20000 Hz) or Q (0.07 to 5.0), both inclusive, and
        /// returns to the box with a message when it is out of range.
        /// </summary>
        /// <param name="sender">the text box</param>
        private void ValidateInput(object sender)
        {
            CustomFloatTextBox textBox = (CustomFloatTextBox)sender;
            double value;
            bool ok = double.TryParse(textBox.Text, out value);
            string message;

            if (textBox == txtFC)
            {
                ok = ok && value >= 20 && value <= 20000;
                message = Properties.Resources.InvalidFrequence;
            }
            else
            {
                ok = ok && value >= 0.07 && value <= 5.0;
                message = Properties.Resources.InvalidQ;
            }

            if (!ok)
            {
                MessageBox.Show(message, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                textBox.Focus();
            }
        }

        #endregion Helper Methods
    }
}

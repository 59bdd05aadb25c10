/*
 * Edits one parametric EQ band. A checkbox enables the band, and the type combo decides which of
 * the Fc, gain, bandwidth and Q boxes are usable and fills them with defaults. Each box is
 * validated when it is left or when Return is pressed. A valid edit calls the registered handler
 * with the band's index, and the owner can then read the band through GetData. SetData fills the
 * controls from stored data and raises _initializing so that validation is skipped meanwhile. The
 * checkbox and combo change handlers still run during SetData, so the type must be set before the
 * text boxes are written.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Braletra.Core.CustomControls;
using Braletra.Core.DataStructs.Base;
using Braletra.Core.Helper;

namespace Braletra.MelroVik.UserControls
{
    /// <summary>
    /// Single ParametricEQ module, used in ParametricEQ
    /// </summary>
    public partial class SingleParaEQ : UserControl
    {
        #region Enums

        /// <summary>
        /// Indexes of different filter type
        /// </summary>
        private enum TypeIndex
        {
            /// <summary>
            /// Values follow the order of the combo items, so a selected index casts straight to a
            /// type; None matches the index -1 of an empty selection.
            /// </summary>
            None = -1,
            HighShelf,
            LowShelf,
            Notch,
            HP6,
            HP12,
            LP6,
            LP12
        }

        /// <summary>
        /// Fields mask
        /// </summary>
        private enum Fieldmask
        {
            None = 0x00,
            Gain = 0x01,
            FC = 0x02,
            BW = 0x04,
            Q = 0x08
        }

        #endregion Enums

        #region Private Values

        /// <summary>
        /// flag wether created or not
        /// </summary>
        private bool _initializing;        

        /// <summary>
        /// current mode
        /// </summary>
        private TypeIndex _currentMode = TypeIndex.None;        

        /// <summary>
        /// index of component corresponding to the filter type
        /// </summary>
        private int _componentNumber;
        
        /// <summary>
        /// index
        /// </summary>
        private int _index;

        /// <summary>
        /// delegate
        /// </summary>
        private frmParaEQ.DataHasChangedOnExpertFilter _dataChangedHandler;

        #endregion Private Values

        #region Constructor

        public SingleParaEQ()
        {
            this.InitializeComponent();

            // Only the checkbox stays usable until the band is enabled and a type is picked.
            this.DeactivateAll();

            // Return in any of the four boxes is routed to OnProcessKeys, so pressing it validates
            // the box the same way as leaving it.
            Keys[] keyData = new Keys[]{Keys.Return};
            this.txtQ.RegisterKeys(OnProcessKeys, keyData);
            this.txtFC.RegisterKeys(OnProcessKeys, keyData);
            this.txtBW.RegisterKeys(OnProcessKeys, keyData);
            this.txtGain.RegisterKeys(OnProcessKeys, keyData);
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Activates
        /// </summary>
        public void Activate()
        {
            chkEnable.Focus();
        }
        
        /// <summary>
        /// Sets the component index and the mapping component
        /// </summary>
        /// <param name="componentNumber">component index</param>
        /// <param name="index">index of corresponding filter type in XML</param>
        public void SetComponentNumberAndIndex(int componentNumber, int index)
        {
            // _componentNumber is copied into each DataSingleBiQuad by GetData; _index is what
            // DataHasChanged passes back to the handler.
            _componentNumber = componentNumber;
            _index = index;
        }

        /// <summary>
        /// Registers a callback function to be used if data are modyfied
        /// </summary>
        /// <param name="handler"></param>
        public void SetDataChangedHandler(frmParaEQ.DataHasChangedOnExpertFilter handler)
        {
            // Replaces any earlier handler; with none set, validated edits notify no one.
            _dataChangedHandler = handler;
        }

        /// <summary>
        /// Process key event
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="keyData">pressed key</param>
        public void OnProcessKeys(object sender, Keys keyData)
        {
            // Only Return is handled, matching the key registered in the constructor.
            if (keyData == Keys.Return)
            {
                ValidateAndUpdate(sender);                
            }
        }

        /// <summary>
        /// fills data structure with entered data
        /// </summary>
        /// <param name="data">data structure</param>
        public void GetData(ref DataSingleBiQuad data)
        {
            // The component index is written whether or not the band is enabled.
            data._componentIndex = _componentNumber;

            //check if filter is filled
            if (chkEnable.Checked)
            {
                data.enabled = true;

                // Every enabled type starts with Manual Q selection; the shelf cases below then
                // overwrite dQ itself.
                data.qSelection = DataSingleBiQuad.QSelection.Manual;

                // Empty or unparsable text reads as zero instead of failing, here and for Fc,
                // bandwidth and gain below.
                double tempval = 0;
                if (double.TryParse(txtQ.Text, out tempval))
                {
                    data.dQ = (float)tempval;
                }
                else
                {
                    data.dQ = 0.0f;
                }

                if (!int.TryParse(txtFC.Text, out data.iFrequence))
                {
                    data.iFrequence = 0;
                }

                // The bandwidth is not stored in data; it only feeds the notch Q below.
                int iBW = 0;
                if (!int.TryParse(txtBW.Text, out iBW))
                {
                    iBW = 0;
                }

                if (!double.TryParse(txtGain.Text, out tempval))
                {
                    data.fGain = 0.0f;
                }
                else
                {
                    data.fGain = (float)tempval;
                }

                // The type decides which parsed values are kept: shelves replace dQ with the BW2 Q
                // factor, the notch derives dQ from Fc and bandwidth, and the pass filters keep
                // the typed Q and add the slope.
                switch (_currentMode)
                {
                    // With no type chosen, filterType and slewRate in data stay as the caller left
                    // them, while the parsed values are still written.
                    case TypeIndex.None:
                        break;
                    case TypeIndex.HighShelf:
                        data.filterType = DataSingleBiQuad.FilterType.HighShelf;
                        data.slewRate = DataSingleBiQuad.SlewRate.Not_Used;
                        data.dQ = BiQuadCalculator.GetQFactor(DataSingleBiQuad.QSelection.BW2);
                        break;
                    case TypeIndex.LowShelf:
                        data.filterType = DataSingleBiQuad.FilterType.LowShelf;
                        data.slewRate = DataSingleBiQuad.SlewRate.Not_Used;
                        data.dQ = BiQuadCalculator.GetQFactor(DataSingleBiQuad.QSelection.BW2);
                        break;
                    case TypeIndex.Notch:
                        data.filterType = DataSingleBiQuad.FilterType.Notch;
                        data.slewRate = DataSingleBiQuad.SlewRate.Not_Used;
                        // Q = Fc / BW rounded to three decimals: 500 Hz over 50 Hz gives 10.000.
                        // With a zero bandwidth, dQ keeps the value read from txtQ, which is zero
                        // when that box is blank.
                        if(iBW != 0)
                            data.dQ = Math.Round((double)data.iFrequence / (double)iBW, 3);
                        break;
                    case TypeIndex.HP6:
                        data.filterType = DataSingleBiQuad.FilterType.HighPass;
                        data.slewRate = DataSingleBiQuad.SlewRate.dB6;
                        data.qSelection = DataSingleBiQuad.QSelection.Manual;
                        break;
                    case TypeIndex.HP12:
                        data.filterType = DataSingleBiQuad.FilterType.HighPass;
                        data.slewRate = DataSingleBiQuad.SlewRate.dB12;
                        data.qSelection = DataSingleBiQuad.QSelection.Manual;
                        break;
                    case TypeIndex.LP6:
                        data.filterType = DataSingleBiQuad.FilterType.LowPass;
                        data.slewRate = DataSingleBiQuad.SlewRate.dB6;
                        data.qSelection = DataSingleBiQuad.QSelection.Manual;
                        break;
                    case TypeIndex.LP12:
                        data.filterType = DataSingleBiQuad.FilterType.LowPass;
                        data.slewRate = DataSingleBiQuad.SlewRate.dB12;
                        data.qSelection = DataSingleBiQuad.QSelection.Manual;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                //filter is off
                data.enabled = false;
                // A disabled band is written as an all-pass with zeroed values; qSelection is left
                // as it was.
                data.filterType = DataSingleBiQuad.FilterType.AllPass;
                data.dQ = 0.0;
                data.iFrequence = 0;
                data.fGain = 0.0f;
                data.slewRate = DataSingleBiQuad.SlewRate.Not_Used;
            }
        }

        /// <summary>
        /// sets data
        /// </summary>
        /// <param name="data">data</param>
        public void SetData(DataSingleBiQuad data)
        {
            // Blocks ValidateAndUpdate while the boxes are filled; the checkbox and combo change
            // handlers still run.
            _initializing = true;
            // A change of Checked fires chkEnable_CheckedChanged, which clears the type selection
            // and, through the combo handler, empties and disables the boxes.
            chkEnable.Checked = data.enabled;

            if (data.enabled)
            {
                // A new index fires cmbType_SelectedIndexChanged, which sets _currentMode, enables
                // boxes and writes defaults, so this must come before the text writes below that
                // replace them. A type with no mapping gives -1.
                cmbType.SelectedIndex = (int)Convert2TypeIndex(data);
                
                if (data.filterType == DataSingleBiQuad.FilterType.Notch)
                {
                    // A zero Q is skipped because it would be divided by; the bandwidth then keeps
                    // the default 50 written by the type selection.
                    if (data.dQ != 0)
                    {
                        // This is the inverse of the Q derivation in GetData, rounded to an
                        // integer: 500 Hz with Q 10.000 gives a bandwidth of 50.
                        txtBW.Text = ((int)Math.Round(data.iFrequence / data.dQ)).ToString();
                    }
                }

                // Only the field the type uses is written; the other boxes keep what the selection
                // change put there.
                if ((data.filterType == DataSingleBiQuad.FilterType.LowPass) ||
                  (data.filterType == DataSingleBiQuad.FilterType.HighPass))
                {
                    // Q is shown with three decimals, like the 1.000 default.
                    txtQ.Text = data.dQ.ToString("0.000");
                }

                if ((data.filterType == DataSingleBiQuad.FilterType.LowShelf) ||
                  (data.filterType == DataSingleBiQuad.FilterType.HighShelf))
                {
                    txtGain.Text = data.fGain.ToString("0.0");
                }

                // Fc is written for every enabled type, replacing the 500 Hz default.
                txtFC.Text = data.iFrequence.ToString();
            }

            _initializing = false;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// converts filter data in typeindex
        /// </summary>
        /// <param name="biQuadData">filter data</param>
        /// <returns>type index</returns>
        private TypeIndex Convert2TypeIndex(DataSingleBiQuad biQuadData)
        {
            // Types not handled below, and pass filters with a slew rate other than 6 or 12 dB,
            // give None and so an empty combo selection.
            TypeIndex index = TypeIndex.None;

            switch (biQuadData.filterType)
            {
                case DataSingleBiQuad.FilterType.HighPass:
                    if (biQuadData.slewRate == DataSingleBiQuad.SlewRate.dB6)
                    {
                        index = TypeIndex.HP6;
                    }
                    if (biQuadData.slewRate == DataSingleBiQuad.SlewRate.dB12)
                    {
                        index = TypeIndex.HP12;
                    }
                    break;
                case DataSingleBiQuad.FilterType.LowPass:
                    if (biQuadData.slewRate == DataSingleBiQuad.SlewRate.dB6)
                    {
                        index = TypeIndex.LP6;
                    }
                    if (biQuadData.slewRate == DataSingleBiQuad.SlewRate.dB12)
                    {
                        index = TypeIndex.LP12;
                    }
                    break;
                case DataSingleBiQuad.FilterType.HighShelf:
                    index = TypeIndex.HighShelf;
                    break;
                case DataSingleBiQuad.FilterType.LowShelf:
                    index = TypeIndex.LowShelf;
                    break;
                case DataSingleBiQuad.FilterType.Notch:
                    index = TypeIndex.Notch;
                    break;
            }

            return index;
        }

        /// <summary>
        /// Resets controls
        /// </summary>
        private void ResetControls()
        {
            double val = 1.0;

            cmbType.SelectedIndex = -1;
            txtFC.Text = "200";
            txtBW.Text = "5";
            txtQ.Text = val.ToString("0.000");
            val = 0.0;
            txtGain.Text = val.ToString("0.0");
        }

        /// <summary>
        /// Deactivates all controls
        /// </summary>
        private void DeactivateAll()
        {
            // chkEnable is left enabled, so the band can still be switched on.
            cmbType.Enabled = false;
            txtFC.Enabled = false;
            txtBW.Enabled = false;
            txtQ.Enabled = false;
            txtGain.Enabled = false;
        }

        #endregion Private Methods

        #region Event Handler

        /// <summary>
        /// changed state of checkbox
        /// </summary>
        /// <param name="sender">source</param>
        /// <param name="e">events</param>
        private void chkEnable_CheckedChanged(object sender, EventArgs e)
        {
            // Only the combo follows the checkbox; the text boxes are enabled later by the type
            // selection.
            if (chkEnable.Checked)
            {
                cmbType.Enabled = true;
            }
            else
            {
                cmbType.Enabled = false;
            }

            // Clearing a selection runs the None case of cmbType_SelectedIndexChanged, which
            // blanks and disables the four boxes, so a re-enabled band starts with no type.
            cmbType.SelectedIndex = -1;                       
        }
        
        /// <summary>
        /// Leave FC text box
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event data</param>
        private void txtFC_Leave(object sender, EventArgs e)
        {
            // Leaving a box validates it and, if the value is valid, notifies the handler; the
            // other three leave handlers work the same way.
            this.ValidateAndUpdate(sender);
        }

        /// <summary>
        /// Leave Q text box
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event data</param>
        private void txtQ_Leave(object sender, EventArgs e)
        {
            this.ValidateAndUpdate(sender);
        }

        /// <summary>
        /// Leave Gain text box
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event data</param>
        private void txtGain_Leave(object sender, EventArgs e)
        {
            this.ValidateAndUpdate(sender);
        }

        /// <summary>
        /// Leave BW text box
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event data</param>
        private void txtBW_Leave(object sender, EventArgs e)
        {
            this.ValidateAndUpdate(sender);
        }

        /// <summary>
        /// Changed filter type
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event data</param>
        private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo index doubles as the TypeIndex; -1 means no selection.
            int i = cmbType.SelectedIndex;
            const int defaultFc = 500;
            const int defaultBw = 50;

            switch ((TypeIndex)i) 
            {
                // Blanks every box, so GetData would read all values as zero.
                case TypeIndex.None:
                    pictureBox1.Image = null;
                    this.txtFC.Enabled = false;
                    this.txtBW.Enabled = false;
                    this.txtQ.Enabled = false;
                    this.txtGain.Enabled = false;
                    this.txtBW.Text = "";
                    this.txtQ.Text = "";
                    this.txtFC.Text = "";
                    this.txtGain.Text = "";
                    break;
                case TypeIndex.HighShelf:
                    pictureBox1.Image = global::Braletra.MelroVik.Properties.Resources.HighShelf;
                    this.SetAccess4Shelf();
                    break;
                case TypeIndex.LowShelf:
                    pictureBox1.Image = global::Braletra.MelroVik.Properties.Resources.LowShelf;
                    this.SetAccess4Shelf();
                    break;
                // Defaults of 500 Hz and 50 Hz bandwidth give a Q of 10.000 once GetData derives
                // it; the Q box stays disabled because Q is computed.
                case TypeIndex.Notch:
                    pictureBox1.Image = global::Braletra.MelroVik.Properties.Resources.Notch;
                    this.txtFC.Enabled = true;
                    this.txtBW.Enabled = true;
                    this.txtQ.Enabled = false;
                    this.txtGain.Enabled = false;
                    this.txtBW.Text = defaultBw.ToString();
                    this.txtQ.Text = "";
                    this.txtFC.Text = defaultFc.ToString();
                    this.txtGain.Text = "0";
                    break;
                // The 6 and 12 dB variants share image and inputs; the slope only differs in
                // GetData.
                case TypeIndex.HP6:
                case TypeIndex.HP12:
                    pictureBox1.Image = global::Braletra.MelroVik.Properties.Resources.HighPass;
                    this.SetAccess4HLPass();
                    break;
                case TypeIndex.LP6:
                case TypeIndex.LP12:
                    pictureBox1.Image = global::Braletra.MelroVik.Properties.Resources.LowPass;
                    this.SetAccess4HLPass();
                    break;
            }

            // Stored after the controls are set; GetData reads it to choose the filter type.
            _currentMode = (TypeIndex)i;
        }

        #endregion Event Handler

        #region Helper Methods

        /// <summary>
        /// sets access to NF and SF controls
        /// </summary>
        private void SetAccess4Shelf()
        {
            // Shelves take Fc and gain; bandwidth and Q are blanked and disabled, and the 0 dB
            // default lies inside the ±12 dB range ValidateGainInput accepts.
            const int defaultFc = 500;
            const int defaultGain = 0;

            this.txtFC.Enabled = true;
            this.txtGain.Enabled = true;
            this.txtBW.Enabled = false;
            this.txtQ.Enabled = false;
            this.txtBW.Text = "";
            this.txtQ.Text = "";
            this.txtFC.Text = defaultFc.ToString();
            this.txtGain.Text = defaultGain.ToString();
        }

        /// <summary>
        /// sets access to high and low pass controls
        /// </summary>
        private void SetAccess4HLPass()
        {
            // Pass filters take Fc and Q; the default Q of 1.000 lies inside the 0.5 to 1.5 range
            // ValidateQInput accepts.
            const int defaultFc = 500;
            const float defaultQ = 1.0f;

            this.txtFC.Enabled = true;
            this.txtQ.Enabled = true;
            this.txtGain.Enabled = false;
            this.txtBW.Enabled = false;
            this.txtQ.Text = defaultQ.ToString("0.000");
            this.txtFC.Text = defaultFc.ToString();
            this.txtGain.Text = "";
        }

        /// <summary>
        /// Checks validation of entered values.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <returns>validation result</returns>
        private bool ValidateFCInput(object sender)
        {
            int i = 0;
            bool err = false;
            // Serves both the Fc and the bandwidth box, so the 10 to 20000 range below applies to
            // the bandwidth as well.
            TextBox textBox = (TextBox)sender;

            string text = textBox.Text;
            // An empty box passes, so the handler is still notified; GetData later reads it as
            // zero.
            if (text == "") return true;

            try
            {
                // Non-numeric text and values beyond the int range end in the same error.
                i = Convert.ToInt32(text);

            }
            catch (System.FormatException)
            {
                err = true;
            }
            catch (System.OverflowException)
            {
                err = true;
            }

            // Bad input shows a message and puts focus back on the box, and no update is sent.
            if (err || i < 10 || i > 20000)
            {
                MessageBox.Show(Properties.Resources.InvalidFrequence, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                textBox.Focus();

                return false;
            }
            else
            {
                // notch
                if (cmbType.SelectedIndex == (int)TypeIndex.Notch)
                {
                    // For a notch, the resulting Q is checked too, taking the other box's current
                    // text as the second operand.
                    int bw = 0;
                    bool ok = true;
                    double q = 0.0;

                    // Here i is the new Fc and bw the bandwidth: Fc 20000 with BW 100 gives Q 200,
                    // which is rejected.
                    if (textBox.Name == "txtFC" )
                    {
                          if (!int.TryParse(txtBW.Text, out bw))
						    {
							    ok = false;
						    }
                          else
                          {
                              q = Math.Round((double)i / (double)bw, 3);
                          }
  					}

                    // In this branch i is the new bandwidth and bw holds the Fc text, so q is
                    // still Fc / BW: 500 over 10 gives 50, which passes.
                    if (textBox.Name == "txtBW")
                    {
                        if (!int.TryParse(txtFC.Text, out bw))
                        {
                            ok = false;
                        }
                        else
                        {
                            q = Math.Round((double)bw / (double)i, 3);
                        }
                    }

                    // A blank or non-numeric partner box counts as invalid; a partner bandwidth of
                    // 0 makes q infinite, which fails the Q > 120 test.
                    if (!ok || q > 120 )
                    {
                        MessageBox.Show(Properties.Resources.InvalidNotchParameters, Properties.Resources.Error,
                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        textBox.Focus();

                        return false;
                    }

                }

                return true;
            }
        }

        /// <summary>
        /// Checks validation of entered values.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <returns>validation result</returns>
        private bool ValidateQInput(object sender)
        {
            double q = 0;
            bool err = false;
            CustomFloatTextBox textBox = (CustomFloatTextBox)sender;

            string text = textBox.Text;
            // A blank Q becomes 0, below the 0.5 minimum, so an empty Q box is always rejected.
            if (text == "") text = "0";

            try
            {
                q = Convert.ToDouble(text);

            }
            catch (System.FormatException)
            {
                err = true;
            }
            catch (System.OverflowException)
            {
                err = true;
            }

            // Both bounds are inclusive: 0.5 and 1.5 pass.
            if (err || q < 0.5 || q > 1.5)
            {
                MessageBox.Show(Properties.Resources.InvalidQSmall, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                textBox.Focus();

                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Checks validation of entered values.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <returns>validation result</returns>
        private bool ValidateGainInput(object sender)
        {
            double gain = 0;
            bool err = false;
            CustomFloatTextBox textBox = (CustomFloatTextBox)sender;

            string text = textBox.Text;
            // Unlike Q, a blank gain reads as 0 dB and passes.
            if (text == "") text = "0";

            try
            {
                gain = Convert.ToDouble(text);

            }
            catch (System.FormatException)
            {
                err = true;
            }
            catch (System.OverflowException)
            {
                err = true;
            }

            // Accepts -12 to +12 dB, both ends included.
            if (err || gain < -12 || gain > 12)
            {
                MessageBox.Show(Properties.Resources.InvalidGain, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                textBox.Focus();
                err = true;
            }

            return !err;
        }

        /// <summary>
        /// Checks if the data are entered correctly and updates graph if yes
        /// </summary>
        /// <param name="sender">event sender</param>
        private void ValidateAndUpdate(object sender)
        {
            bool dataOK = false;

            // Nothing is validated while SetData fills the controls, nor for a sender that is not
            // a CustomFloatTextBox; the box name then picks the validator, and any other name
            // leaves dataOK false.
            if (!_initializing && sender is CustomFloatTextBox)
            {
                CustomFloatTextBox textBox = (CustomFloatTextBox)sender;
                switch (textBox.Name)
                {
                    case "txtBW":
                    case "txtFC":
                        dataOK = ValidateFCInput(sender);
                        break;

                    case "txtQ":
                        dataOK = ValidateQInput(sender);
                        break;

                    case "txtGain":
                        dataOK = ValidateGainInput(sender);
                        break;
                }
            }

            // update
            if (dataOK)
            {
                // Only input that passed its validator reaches the handler.
                DataHasChanged();
            }
        }
        
        /// <summary>
        /// Makes an update if the user leafs a textbox
        /// </summary>
        private void DataHasChanged()
        {
            // The handler receives this control and the index set through
            // SetComponentNumberAndIndex; without one, nothing happens.
            if (_dataChangedHandler != null)
            {
                _dataChangedHandler(this, _index);
            }
        }

        #endregion Helper Methods
    }
}

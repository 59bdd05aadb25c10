/*
 * Shows a 30-band graphic equalizer for the front or the rear channels, with a left-channel row, a
 * middle row whose control drives both channels, a right-channel row, Q labels and per-band
 * buttons that open the parametric dialog frmEQExtended. Band values are stored in
 * Program._dataSettingsOverview, whose slot is picked by the low bit of the preset value.
 * DePopulateData copies stored values into the controls, PopulateData copies them back, and
 * DataHasChanged sends a single changed band through DataExchanger. Keyboard movement runs through
 * OnMoveNext, which moves within a row, and OnMove2NextArea, which moves between rows. The preset
 * buttons switch between preset 1 and 2 while keeping the normal or summing family.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Braletra.Core.CustomControls;
using Braletra.Core.DataStructs.Base;
using Braletra.Core.UserControls.Base;
using Braletra.MelroVik.UserControls;
using System.Drawing;

namespace Braletra.MelroVik
{
    public partial class frmEQ : Form
    {
        /// <summary>
        /// Called when the extension dialog has changed an EQ value.
        /// </summary>
        /// <param name="pos">The position.</param>
        /// <param name="index">The index.</param>
        /// <param name="data">The data.</param>
        public delegate void OnEQChangedByExtention(ControlPosition pos, int index, DataSingleEQ data);

        #region members
        
        /// <summary>
        /// One center frequency in Hz per band and table column, so index 0 is 25 Hz and index 29
        /// is 20000 Hz; the 30 entries match the 30 columns and the 30-element arrays in EQList.
        /// </summary>
        private static int[] fcList = new int[]
		{
			25, 31, 40, 50, 63, 80, 100, 125, 160, 200, 250, 315, 400, 500, 630, 800,
			1000, 1250, 1600, 2000, 2500, 3150, 4000, 5000, 6300, 8000, 10000, 12500, 16000, 20000
		};

        private DataBase.FrontRear _frontRear = DataBase.FrontRear.Unknown;
        private PresetDefinition _presetSelection = PresetDefinition.Undefined;
        /// <summary>
        /// True only while ShowDialog on the extension dialog is blocking, which lets
        /// CloseIfExtensionIsActive close it from outside.
        /// </summary>
        private bool _extentionDialogIsActive = false;
        /// <summary>
        /// A single dialog instance is reused for every band's button click.
        /// </summary>
        private frmEQExtended _eqExtention = new frmEQExtended();
        /// <summary>
        /// Makes DataHasChanged ignore change callbacks while the child controls are being built.
        /// </summary>
        private bool _inititializing = true;
        private EQList _EQ = new EQList();
        /// <summary>
        /// Last band index reported by OnMove2NextArea, which ProcessDialogKey uses to return Tab
        /// focus to that band.
        /// </summary>
        private uint _currentEQIndex = 0;
        #endregion

        #region construction and destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="frmEQ"/> class.
        /// </summary>
        /// <param name="frSelection">The fr selection.</param>
        public frmEQ(DataBase.FrontRear frSelection)
        {
            InitializeComponent();
            _frontRear = frSelection;
            _presetSelection = PresetDefinition.Undefined;
            this.AdaptCaptions();
            this.SuspendLayout();
            // The controls are built while layout is suspended, and the flag is cleared only
            // afterwards, so band callbacks raised during creation are neither logged nor sent.
            this.CreateChildComponents();
            this.AddLabels();
            this.ResumeLayout();
            _inititializing = false;
            // Fills the new controls from the stored slot for the current preset, which is still
            // Undefined at this point.
            this.DePopulateData();
        }

        #endregion

        #region methods

        /// <summary>
        /// Sets the preset.
        /// </summary>
        /// <param name="currentPreset">The current preset.</param>
        public void SetPreset(PresetDefinition currentPreset)
        {
            _presetSelection = currentPreset;
            this.AdaptCaptions();

            // The button for the active preset is disabled so it can't be chosen again; any other
            // value, Undefined included, enables Preset 1 and disables Preset 2.
            if (currentPreset == PresetDefinition.NormalPreset1 ||
                currentPreset == PresetDefinition.SummingPreset1)
            {
                this.btnPreset1.Enabled = false;
                this.btnPreset2.Enabled = true;
            }
            else
            {
                this.btnPreset1.Enabled = true;
                this.btnPreset2.Enabled = false;
            }
        }

        /// <summary>
        /// Closes the extension dialog if it is active.
        /// </summary>
        /// <returns></returns>
        public bool CloseIfExtensionIsActive()
        {
            bool retValue = false;

            // Returns true only when the modal dialog was open and Close was requested, so a
            // caller can tell whether the key or event was used up.
            if (_extentionDialogIsActive && _eqExtention != null)
            {
                _eqExtention.Close();
                retValue = true;
            }

            return retValue;
        }

        /// <summary>
        /// Called when [move2 next area].
        /// </summary>
        /// <param name="dir">The dir.</param>
        /// <param name="currentIndex">Index of the current.</param>
        /// <param name="currentPosition">The current position.</param>
        public void OnMove2NextArea(Direction dir, uint currentIndex, ControlPosition currentPosition)
        {
            // Moving Forward goes left row, then middle row, then right row, then the Par EQ
            // button, then Back; Backward runs the same chain in reverse, and Backward from the
            // left row jumps to Back. Each step stays on the same band index.
            if (currentPosition == ControlPosition.Left)
            {
                if (dir == Direction.Forward)
                {
                    _EQ.Middle[currentIndex].Activate();
                }
                if (dir == Direction.Backward)
                {
                    this.btnBack.Focus();
                }
            }

            if (currentPosition == ControlPosition.Middle)
            {
                if (dir == Direction.Forward)
                {
                    _EQ.Right[currentIndex].Activate();
                }
                if (dir == Direction.Backward)
                {
                    _EQ.Left[currentIndex].Activate();
                }
            }
            if (currentPosition == ControlPosition.Right)
            {
                if (dir == Direction.Forward)
                {
                    _EQ.Buttons[currentIndex].Focus();
                }
                if (dir == Direction.Backward)
                {
                    _EQ.Middle[currentIndex].Activate();
                }
            }

            // ESC is the position reported for the Par EQ buttons by HandleKeysFromControls.
            if (currentPosition == ControlPosition.ESC)
            {
                if (dir == Direction.Forward)
                {
                    this.btnBack.Focus();
                }
                if (dir == Direction.Backward)
                {
                    _EQ.Right[currentIndex].Activate();
                }
            }

            _currentEQIndex = currentIndex;
        }

        /// <summary>
        /// Called when [move next].
        /// </summary>
        /// <param name="dir">The dir.</param>
        /// <param name="currentIndex">Index of the current.</param>
        /// <param name="pos">The pos.</param>
        public void OnMoveNext(Direction dir, uint currentIndex, ControlPosition pos)
        {
            // Wraps around using the row length of 30: Forward from 29 goes to 0, and Backward
            // from 0 goes to 29.
            if (dir == Direction.Forward)
            {
                if (currentIndex == _EQ.Left.Length - 1)
                {
                    currentIndex = 0;
                }
                else
                {
                    currentIndex += 1;
                }
            }

            if (dir == Direction.Backward)
            {
                if (currentIndex == 0)
                {
                    currentIndex = (uint)_EQ.Left.Length - 1;
                }
                else
                {
                    currentIndex -= 1;
                }
            }

            // Only the three slider rows are activated; any other position changes the index but
            // moves focus nowhere.
            switch (pos)
            {
                case ControlPosition.Left:
                    _EQ.Left[currentIndex].Activate();
                    break;
                case ControlPosition.Right:
                    _EQ.Right[currentIndex].Activate();
                    break;
                case ControlPosition.Middle:
                    _EQ.Middle[currentIndex].Activate();
                    break;
            }
        }

        /// <summary>
        /// Datas the has changed.
        /// </summary>
        /// <param name="pos">The pos.</param>
        /// <param name="index">The index.</param>
        public void DataHasChanged(ControlPosition pos, int index)
        {
            // Ignores changes while the constructor is still creating controls.
            if (_inititializing)
            {
                return;
            }

            // Channel 0 is the left row and 1 is the right row, matching the LeftRightChannels
            // index used everywhere in this form.
            int ch = 0;
            SingleEQ changedEQ = null;
            if (pos == ControlPosition.Left)
            {
                ch = 0;
                changedEQ = _EQ.Left[index];
            }

            if (pos == ControlPosition.Right)
            {
                ch = 1;
                changedEQ = _EQ.Right[index];
            }

            int fr = (int)_frontRear;
            // Selects the stored entry by preset slot (low bit of the preset), front/rear, channel
            // and band index, then GetData fills it from the control that changed.
            DataSingleEQ data = Program._dataSettingsOverview[((int)_presetSelection) & 1].GraphicEQs.FrontRearSelection[fr].LeftRightChannels[ch].EQList[index];
            changedEQ.GetData(ref data);
            // Gain is logged with one decimal and Q with three, for example 2.5 dB and 0.707.
            Program.Log.InfoFormat("Value of EQ at frequence {0}Hz has changed. new gain is {1} dB, Q factor is {2}", 
                        data.iFrequence.ToString(),
                        data.fGain.ToString("0.0"),
                        data.dQ.ToString("0.000"));
            
			DataExchanger.SendEQ(_presetSelection, fr, ch, index);
        }

        /// <summary>
        /// Datas the has changed by extention dialog.
        /// </summary>
        /// <param name="pos">The pos.</param>
        /// <param name="index">The index.</param>
        /// <param name="data">The data.</param>
        public void DataHasChangedByExtentionDialog(ControlPosition pos, int index, DataSingleEQ data)
        {
            // ControlLeft and ControlRight push the dialog's value into the matching band and
            // raise its change notification; Apply only refreshes that band's Q label; anything
            // else is ignored.
            switch (pos)
            {
                case ControlPosition.ControlLeft:
                    _EQ.Left[index].SetData(data);
                    _EQ.Left[index].OnDataHasChanged();
                    break;

                case ControlPosition.ControlRight:
                    _EQ.Right[index].SetData(data);
                    _EQ.Right[index].OnDataHasChanged();
                    break;

                case ControlPosition.Apply:
                    this.SetQLabelText(index, data.dQ);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Populates the data.
        /// </summary>
        public void PopulateData()
        {
            // Copies the control values back into stored data, which is the reverse of
            // DePopulateData.
            for (int i = 0; i < _EQ.Left.Length; i++)
            {
                if (_presetSelection == PresetDefinition.Undefined)
                {
                    // With no preset chosen yet, the controls' values are written into both stored
                    // sets, slot 0 and then slot 1, through the band controls' GetData.
                    DataSingleEQ left = Program._dataSettingsOverview[0].GraphicEQs.FrontRearSelection[(int)(_frontRear)].LeftRightChannels[(int)ControlPosition.Left].EQList[i];
                    DataSingleEQ right = Program._dataSettingsOverview[0].GraphicEQs.FrontRearSelection[(int)(_frontRear)].LeftRightChannels[1].EQList[i];
                    _EQ.Left[i].GetData(ref left);
                    _EQ.Right[i].GetData(ref right);

                    left = Program._dataSettingsOverview[1].GraphicEQs.FrontRearSelection[(int)(_frontRear)].LeftRightChannels[0].EQList[i];
                    right = Program._dataSettingsOverview[1].GraphicEQs.FrontRearSelection[(int)(_frontRear)].LeftRightChannels[1].EQList[i];
                    _EQ.Left[i].GetData(ref left);
                    _EQ.Right[i].GetData(ref right);
                }
                else
                {
                    // With a preset chosen, only that preset's slot is written.
                    DataSingleEQ left = Program._dataSettingsOverview[((int)(_presetSelection)) & 1].GraphicEQs.FrontRearSelection[(int)(_frontRear)].LeftRightChannels[0].EQList[i];
                    DataSingleEQ right = Program._dataSettingsOverview[((int)(_presetSelection)) & 1].GraphicEQs.FrontRearSelection[(int)(_frontRear)].LeftRightChannels[1].EQList[i];
                    _EQ.Left[i].GetData(ref left);
                    _EQ.Right[i].GetData(ref right);
                }
            }
        }

        /// <summary>
        /// Populates the data.
        /// </summary>
        public void DePopulateData()
        {
            // Loads each stored band into the left and right controls; the Q label shows the left
            // channel's Q.
            for (int i = 0; i < _EQ.Left.Length; i++)
            {
                DataSingleEQ left = Program._dataSettingsOverview[((int)(_presetSelection)) & 1].GraphicEQs.FrontRearSelection[(int)(_frontRear)].LeftRightChannels[0].EQList[i];
                DataSingleEQ right = Program._dataSettingsOverview[((int)(_presetSelection)) & 1].GraphicEQs.FrontRearSelection[(int)(_frontRear)].LeftRightChannels[1].EQList[i];
                _EQ.Left[i].SetData(left);
                _EQ.Right[i].SetData(right);

                this.SetQLabelText(i, left.dQ);
            }
        }

        /// <summary>
        /// Handles a click on the parametric EQ button.
        /// </summary>
        /// <param name="index">The index.</param>
        public void ParaEQButton_Clicked(int index)
        {
            // The callback is hooked up again on every click, so the shared dialog reports back to
            // this form's DataHasChangedByExtentionDialog.
            _eqExtention.SetDataChangedDelegate(new OnEQChangedByExtention(this.DataHasChangedByExtentionDialog));
            DataSingleEQ left = Program._dataSettingsOverview[((int)(_presetSelection)) & 1].GraphicEQs.FrontRearSelection[(int)(_frontRear)].LeftRightChannels[0].EQList[index];
            DataSingleEQ right = Program._dataSettingsOverview[((int)(_presetSelection)) & 1].GraphicEQs.FrontRearSelection[(int)(_frontRear)].LeftRightChannels[1].EQList[index];
            // The dialog receives both channels' stored entries for this band from the current
            // preset slot.
            _eqExtention.SetInitialData(left, right);
            _eqExtention.SetIndex(index);

            _extentionDialogIsActive = true;
            // ShowDialog blocks until the dialog closes, so the flag around it is true only while
            // the dialog is visible.
            _eqExtention.ShowDialog(this);
            _extentionDialogIsActive = false;
        }

        /// <summary>
        /// Handles the keys from controls.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="keyData">The key data.</param>
        public void HandleKeysFromControls(Object sender, Keys keyData)
        {
            // get the index
            if (sender is CustomIndexedButton)
            {
                // The button's index is its band column, set in CreateChildComponents.
                CustomIndexedButton b = (CustomIndexedButton)sender;
                int ind = b.GetIndex();

                switch (keyData)
                {
                    // Tab and Shift+Tab from a Par EQ button count as moves out of the ESC area,
                    // so Forward goes to Back and Backward goes to the right row.
                    case Keys.Tab:
                        this.OnMove2NextArea(Direction.Forward, (uint)ind, ControlPosition.ESC);
                        break;
                    case Keys.Shift | Keys.Tab:
                        this.OnMove2NextArea(Direction.Backward, (uint)ind, ControlPosition.ESC);
                        break;
                    case Keys.Return:
                        ParaEQButton_Clicked(ind);
                        break;
                }
            }
        }

        /// <summary>
        /// Gets the default FC.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public static int GetDefaultFC(int index)
        {
            // Valid indexes are 0 to 29; anything else throws IndexOutOfRangeException.
            return fcList[index];
        }
        #endregion

        #region overrides
        /// <summary>
        /// Processes a dialog key.
        /// </summary>
        /// <param name="keyData">One of the <see cref="T:System.Windows.Forms.Keys"/> values that represents the key to process.</param>
        /// <returns>
        /// true if the key was processed by the control; otherwise, false.
        /// </returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Modifiers are masked off, so Tab and Shift+Tab both match here.
            Keys key = keyData & Keys.KeyCode;

            if (key == Keys.Tab)
            {
                if (_currentEQIndex >= 0 && _currentEQIndex < _EQ.Left.Count())
                {
                    // Returning true consumes the key, so Tab sends focus back to the left-row
                    // band at the last recorded index. Every other key returns false without
                    // calling the base implementation.
                    _EQ.Left[_currentEQIndex].Activate();
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region eventhandler

        /// <summary>
        /// Handles the Click event of the btnBack control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void btnBack_Click(object sender, EventArgs e)
		{
            // Saves the controls' current values into stored data before closing.
            this.PopulateData();
			base.Close();
		}

        /// <summary>
        /// Handles the Load event of the frmEQ control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void frmEQ_Load(object sender, EventArgs e)
		{
            // Focus starts on the first left band, the 25 Hz column.
            _EQ.Left[0].Focus();
            _EQ.Left[0].Activate();
		}

        /// <summary>
        /// Sets the QLabel text.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="q">The q.</param>
        private void SetQLabelText(int index, double q)
        {
            if (index <= _EQ.QLabel.Length)
            {
                // Writes two lines, "Q" and the value with three decimals, so 1.0 is shown as
                // "Q\n1.000".
                _EQ.QLabel[index].Text = string.Format("Q\n{0}", q.ToString("0.000"));
            }
        }


        private void btnPreset1_Click(object sender, EventArgs e)
		{
            
            // Stays in the summing family when the form is in a summing preset, otherwise switches
            // to the normal preset 1, reloads the controls from the new slot and then passes the
            // preset on to the other controls.
            if (_presetSelection == PresetDefinition.SummingPreset1 ||
                _presetSelection == PresetDefinition.SummingPreset2)
            {
                SetPreset(PresetDefinition.SummingPreset1);
                this.DePopulateData();
                Program.SetPreset4AllControls(PresetDefinition.SummingPreset1, this);
            }
            else
            {
                SetPreset(PresetDefinition.NormalPreset1);
                this.DePopulateData();
                Program.SetPreset4AllControls(PresetDefinition.NormalPreset1, this);
            }
            
		}

		private void btnPreset2_Click(object sender, EventArgs e)
		{

            // Same as Preset 1 but targets preset 2 of the current family; Undefined falls into
            // the normal branch.
            if (_presetSelection == PresetDefinition.SummingPreset1 ||
                _presetSelection == PresetDefinition.SummingPreset2)
            {
                SetPreset(PresetDefinition.SummingPreset2);
                this.DePopulateData();
                Program.SetPreset4AllControls(PresetDefinition.SummingPreset2, this);
            }
            else
            {
                SetPreset(PresetDefinition.NormalPreset2);
                this.DePopulateData();
                Program.SetPreset4AllControls(PresetDefinition.NormalPreset2, this);
            }
		}


        #endregion

        #region private helper methods
        /// <summary>
        /// Adds the labels.
        /// </summary>
        private void AddLabels()
        {
            // label left
            Label label = new Label();
            
            label.Text = Properties.Resources.ResourceManager.GetString("lblLeftChannel");
            // The left-channel header sits in row 0 and spans all 30 columns.
            this.tPanel.Controls.Add(label, 0, (int)TablePosition.LeftChHeader);
            label.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
			label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            
            tPanel.SetColumnSpan(label, 30);
            
            // label right
            lblRightChannel.Text = Properties.Resources.ResourceManager.GetString("lblRightChannel");

            // lable footer
            this.lblCopyright.Text = Properties.Resources.ResourceManager.GetString("lblCopyright");
        }

        /// <summary>
        /// Adapts the captions.
        /// </summary>
        private void AdaptCaptions()
        {
            // Unknown front/rear leaves the title set by the designer.
            if (_frontRear == DataBase.FrontRear.Front)
            {
                this.Text = Properties.Resources.ResourceManager.GetString("HeaderEQFront");
            }
            if (_frontRear == DataBase.FrontRear.Rear)
            {
                this.Text = Properties.Resources.ResourceManager.GetString("HeaderEQRear");
            }
        }

        /// <summary>
        /// Creates the child components.
        /// </summary>
        private void CreateChildComponents()
        {
            // These keys are registered on every Par EQ button and then handled in
            // HandleKeysFromControls.
            Keys[] keys = new Keys[3];
            keys[0] = Keys.Tab;
            keys[1] = Keys.Shift | Keys.Tab;
            keys[2] = Keys.Return;

            // Builds one column per band: the left band in row 1, the middle control in row 2, the
            // right band in row 3, the Q label in row 4 and the Par EQ button in row 5. Each
            // control is stored under the same index in EQList.
            for (uint i = 0; i < 30; i++)
            {
                SingleEQ left = new SingleEQ(
                    i,
                    new OnMove2NextControl(this.OnMoveNext),
                    new OnMove2NextArea(this.OnMove2NextArea),
                    ControlPosition.Left,
                    new OnEQChanged(this.DataHasChanged));
                left.SetFC(frmEQ.fcList[i]);
                this.tPanel.Controls.Add(left, (int)i, (int)TablePosition.LeftChannel);
                _EQ.Left[i] = left;

                SingleEQ right = new SingleEQ(
                    i,
                    new OnMove2NextControl(this.OnMoveNext),
                    new OnMove2NextArea(this.OnMove2NextArea),
                    ControlPosition.Right,
                    new OnEQChanged(this.DataHasChanged));
                right.SetFC(frmEQ.fcList[i]);
                tPanel.Controls.Add(right, (int)i, (int)TablePosition.RightChannel);
                _EQ.Right[i] = right;
                
                ControlAll control = new ControlAll(
                    i,
                    new OnMove2NextControl(this.OnMoveNext),
                    new OnMove2NextArea(this.OnMove2NextArea),
                    ControlPosition.Middle);
                tPanel.Controls.Add(control, (int)i, (int)TablePosition.AllChannel);
                control.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
                _EQ.Middle[i] = control;
                // The middle control passes its value changes to both the left and right band of
                // the column, so it adjusts both channels together.
                control.RegisterChangeValue(new ChangeValue(left.ChangeValue));
                control.RegisterChangeValue(new ChangeValue(right.ChangeValue));

                // set q values
                Label label = new Label();
                label.Width = 27;
                label.Height = 24;
                label.Font = new Font(label.Font.FontFamily, 6);
                label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                tPanel.Controls.Add(label, (int)i, (int)TablePosition.QFactor);
                tPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
                _EQ.QLabel[i] = label;
                // Every Q label starts at 1.000 until DePopulateData loads the stored values.
                this.SetQLabelText((int)i, 1.0);

                CustomIndexedButton button = new CustomIndexedButton((int)i, new ButtonClicked(this.ParaEQButton_Clicked));
                button.Height = 27;
                button.Width = 27;
                button.AutoSize = false;
                button.Text = "Par\nEQ";
                button.Font = new Font(button.Font.FontFamily, 6.75f);
				
                tPanel.Controls.Add(button, (int)i, (int)TablePosition.ParaEQButton);
                button.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
                _EQ.Buttons[i] = button;
                button.RegisterKeys(new OnProcessKey(this.HandleKeysFromControls), keys);
            }
        }

        #endregion

        #region nested types

        /// <summary>
        /// Rows of the table layout panel.
        /// </summary>
        private enum TablePosition
        {
            /// <summary>
            /// Row indexes into tPanel; their order matches the six RowStyles set by the designer,
            /// with heights of 20, 191, 50, 191, 28 and 34 px.
            /// </summary>
            LeftChHeader = 0,
            LeftChannel = 1,
            AllChannel = 2,
            RightChannel = 3,
            QFactor = 4,
            ParaEQButton = 5,
        }

        #endregion
    }

    /// <summary>
    /// Holds five parallel arrays of 30, each indexed by band column, which CreateChildComponents
    /// fills and the navigation and data methods read.
    /// </summary>
    class EQList
    {
        /// <summary>
        /// The right
        /// </summary>
        public SingleEQ[] Right = new SingleEQ[30];
        /// <summary>
        /// The left
        /// </summary>
        public SingleEQ[] Left = new SingleEQ[30];
        /// <summary>
        /// The middle
        /// </summary>
        public ControlAll[] Middle = new ControlAll[30];
        /// <summary>
        /// The q label
        /// </summary>
        public Label[] QLabel = new Label[30];
        /// <summary>
        /// The buttons
        /// </summary>
        public CustomIndexedButton[] Buttons = new CustomIndexedButton[30];
    }
}

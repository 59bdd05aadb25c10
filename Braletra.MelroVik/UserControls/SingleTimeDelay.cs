using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Braletra.Core.CustomControls;
using Braletra.Core.UserControls.Base;
using Braletra.MelroVik.DataStructs;
using Braletra.MelroVik.Properties;
using Braletra.Core.DataStructs.Base;

namespace Braletra.MelroVik.UserControls
{
    /// <summary>
    /// This is one channel's delay, level or phase editor. The shown value is held in _boxValue,
    /// and the scroll bar runs upside down against it. UpdateData and SetData convert that value to
    /// and from the stored integer.
    /// </summary>
    public class SingleTimeDelay : UserControl
    {
        #region Variables & Members
        /// <summary>
        /// Defines on what control is the focus
        /// </summary>
        /// <remarks>
        /// These flags are used for the GotFocusCustom and LostFocusCustom functions.
        /// </remarks>
        private enum ControlFocus
        {
            None = 0x0,
            MS = 0x1,
            CM = 0x2,
            SCROLL = 0x4,
            INCH = 0x8  
        }

        private enum MasterValue
        {
            Undefined = -1,
            Distance = 0,
            Time = 1,
            DistanceInch = 2
        }

        /// <summary>
        /// How the user control should behave
        /// </summary>
        /// <remarks>
        /// This variable defines how the user control should behave. Because this control
        /// is used by a lot of dialogs, the correct behavior must be set. Each mode has a
        /// value. Those values are stored everywhere which is a bit dirty, but as it's not 
        /// part of any interface or final product, I have to deal with it this way.
        /// 
        /// Another workaround would be a i.e. a class which is inherited from Delay, Level and 
        /// Phase. Or I inherit it from the base and don't need this variable at all.
        /// </remarks>
        public enum DisplayMode
        {
            Delay = 0,
            Level = 1,
            Phase = 2
        }

        private ControlPosition _pos = ControlPosition.None;  // 3 = front left, 5: front right, 7: rear left, 9: rear right, -1: invalid
        
        /// <summary>
        /// Defines the minimum time of the scroller
        /// </summary>
        private int _MaxValue = 750;
        /// <summary>
        /// This holds the current value in the unit of the mode: ms, dB or degrees.
        /// </summary>
        private float _boxValue = 0;

        // The following two values are needed to control some behavior which I don't want
        // to put into the event handler for the ValueChanged of the scrollbar. I didn't
        // want to treat this value custom but I have no other choice to make it work.
        private bool _manualScollbarChange = false;
        private int _haveFocus = (int)ControlFocus.None;

        private OnMove2NextArea _OnMove2NextArea;
        private TimeDelay.OnTimeDelayChanged _OnValueChanged;
        private CloseDialogMessage _OnCloseDialog;

        private DisplayMode _DisplayMode = DisplayMode.Delay;

        private Color _oldColor = new Color();
        private bool _initializing = true;

        private IContainer components;
        private CustomFloatTextBox txtCM;
        private CustomVScrollBar vScrollBar1;
        private CustomFloatTextBox txtMS;
        private Label lblDelayTime;
        private Label lblDelayDistance;
        private CustomButton btn1;
        private Panel panel1;
        private CustomFloatTextBox txtINCH;
        private Label lblINCH;
        #endregion
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="moveArea">Delegate used to move to the next part of the dialog</param>
        /// <param name="pos">The position of the control</param>
        /// <param name="valueChanged">Delegate used to inform about changes</param>
        /// <param name="closeUserCtrl">Delegate used to close the entire dialog with OK</param>
        /// <param name="myMode">How the control should behave</param>
        public SingleTimeDelay(OnMove2NextArea moveArea, ControlPosition pos, TimeDelay.OnTimeDelayChanged valueChanged,
            CloseDialogMessage closeUserCtrl, DisplayMode myMode)
        {
            _OnMove2NextArea = moveArea;
            _pos = pos;
            _OnValueChanged = valueChanged;
            _OnCloseDialog = closeUserCtrl;
            _DisplayMode = myMode;

            // While this flag is true, UpdateData returns 0 and SendData does nothing. The scroll
            // bar changes made during setup therefore report nothing to the dialog.
            _initializing = true;

            InitializeComponent();

            switch (_DisplayMode)
            { 
                case DisplayMode.Delay:
                    // A scroll bar can only be dragged to Maximum - LargeChange + 1. The extra 9
                    // keeps 750 reachable when LargeChange is 10, and 750 steps of 0.02 ms make
                    // 15.00 ms. Setting Value to 750 starts the control at 0 ms.
                    vScrollBar1.Maximum = 750 + 9;
                    _MaxValue = 750;
                    vScrollBar1.Value = _MaxValue;
                    // In Delay mode all three boxes are shown. The cm box and its label move 26
                    // pixels down, because the designer layout puts them at the same spot as the
                    // inch box. The panel and the scroll bar grow by the same amount.
                    this.Height = this.Height + 26;
                    txtCM.Top = txtCM.Top + 26;
                    lblDelayDistance.Top = lblDelayDistance.Top + 26;
                    this.panel1.Height = this.panel1.Height + 26;
                    this.vScrollBar1.Height = this.vScrollBar1.Height + 26; 
                    break;
                case DisplayMode.Level:
                    // With LargeChange 4, the highest value reachable by dragging is 246 - 4 + 1 =
                    // 243, which is -115.5 dB. Value 12 starts the control at 0 dB. _MaxValue 255
                    // is the largest stored level, not the scroll range.
                    vScrollBar1.Maximum = 243 + 3;
                    vScrollBar1.Minimum = 0;
                    _MaxValue = 255;
                    vScrollBar1.Value = 12;

                    vScrollBar1.SmallChange = 1;
                    vScrollBar1.LargeChange = 4;

                    txtCM.Visible = false;
                    txtINCH.Visible = false;

                    // The single value box takes the lower slot, next to the label that now reads
                    // "db".
                    txtMS.Top = txtCM.Top;
                    lblDelayDistance.Text = "db";
                    lblDelayTime.Visible = false;
                    lblINCH.Visible = false;

                    break;
                case DisplayMode.Phase:
                    // There are only two positions: 1 is 0° and 0 is 180°. A SmallChange of 1
                    // makes each arrow step flip the phase.
                    vScrollBar1.Maximum = 1;
                    _MaxValue = 1;
                    vScrollBar1.Value = 1;
                    vScrollBar1.SmallChange = _MaxValue;
                    vScrollBar1.LargeChange = 1;

                    txtCM.Visible = false;

                    txtMS.Top = txtCM.Top;
                    lblDelayDistance.Text = "°";
                    lblDelayTime.Visible = false;
                    txtINCH.Visible = false;
                    // The box is disabled so it never gets focus. Otherwise its Leave handler
                    // would check 0 or 180 against the gain range of -115.5 to 6 dB.
                    txtMS.Enabled = false;
                    lblINCH.Visible = false;

                    break;
            }

            // Register all keys which should be used from the dialog
            Keys[] commonKeys = new Keys[] { Keys.Down, Keys.Up };
            Keys[] specialKeys = new Keys[] { Keys.Tab, Keys.Tab | Keys.Shift, Keys.Escape };
            this.txtMS.RegisterKeys4KeyDown(HandleKeysFromControls, commonKeys);
            this.txtCM.RegisterKeys4KeyDown(HandleKeysFromControls, commonKeys);
            this.txtINCH.RegisterKeys4KeyDown(HandleKeysFromControls, commonKeys);
            this.txtMS.RegisterKeys(HandleKeysFromControls, specialKeys);
            this.txtCM.RegisterKeys(HandleKeysFromControls, specialKeys);
            this.txtINCH.RegisterKeys(HandleKeysFromControls, specialKeys);

            Keys[] scrollbarKeys4KeyDown = new Keys[] { Keys.Left, Keys.Right };
            this.vScrollBar1.RegisterKeys4KeyDown(HandleKeysFromControls, scrollbarKeys4KeyDown);
            this.vScrollBar1.RegisterKeys(HandleKeysFromControls, specialKeys);

            _oldColor = btn1.BackColor;
            _initializing = false;
        }

        #endregion 
         
        #region General Outside Functions
        /// <summary>
        /// Sets the correct title for the control - user controls can be used 
        /// on multiple dialogs so it's very important to call it
        /// </summary>
        /// <param name="resourceID">The resource ID</param>
        public void SetButtonText(string resourceID)
        {
            this.btn1.Text = Resources.ResourceManager.GetString(resourceID);
        }

        /// <summary>
        /// Activates this control by setting the focus to the scrollbar and 
        /// changing the panel color
        /// </summary>
        public void Activate()
        {
            this.vScrollBar1.Focus();
            this.btn1.BackColor = GlobalUserControl.GetBackgroundColor();
        }

        /// <summary>
        /// Deactivates this control by setting the backcolor to the default 
        /// and also resetting the panel color since it's always the last 
        /// active element the user interacted with on this dialog that has
        /// a different color than the rest
        /// </summary>
        public void Deactivate()
        {
            this.btn1.BackColor = _oldColor;
            panel1.BackColor = _oldColor;
        }
        #endregion
        #region Keyboard Type Functions
        /// <summary>
        /// This function is called when a key should be processed
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="keyData">The data from the key</param>
        public void HandleKeysFromControls(object sender, Keys keyData)
        {
            if (sender is CustomFloatTextBox)
            {
                CustomFloatTextBox txtCurr = (CustomFloatTextBox)sender;

                switch (keyData)
                {
                    case Keys.Down:
                        // In Delay mode, Down moves from ms to inch, then to cm, then to the
                        // scroll bar. The other modes go straight from ms to the scroll bar.
                        if (txtCurr.Name == "txtMS")  // going from top to bottom
                        {
                            if (_DisplayMode != DisplayMode.Delay)
                            {
                                vScrollBar1.Focus();
                            }
                            else
                            {
                                txtINCH.Focus();
                            }
                        }

                        if (txtCurr.Name == "txtINCH")  // going from top to bottom
                        {
                            if (_DisplayMode != DisplayMode.Delay)
                            {
                                vScrollBar1.Focus();
                            }
                            else
                            {
                                txtCM.Focus();
                            }
                        }

                        if (txtCurr.Name == "txtCM")    // going from top to bottom
                        {
                            vScrollBar1.Focus();
                        }
                        break;

                    case Keys.Up:
                        // Up from the top box wraps round to the scroll bar.
                        if (txtCurr.Name == "txtMS")    // going from bottom to top
                        {
                            vScrollBar1.Focus();
                        }

                        if (txtCurr.Name == "txtCM")  // going from bottom to top
                        {
                            txtINCH.Focus();
                        }

                        if (txtCurr.Name == "txtINCH")    // going from bottom to top
                        {
                            txtMS.Focus();
                        }
                        break;

                    case Keys.Tab:
                        Move2NextArea(Direction.Forward);
                        break;

                    case (Keys.Tab | Keys.Shift):
                        Move2NextArea(Direction.Backward);
                        break;

                    case Keys.Escape:
                        CloseTheUserControl();
                        break;
                }
            }

            if (sender is CustomVScrollBar)
            {
                switch (keyData)
                {
                    // Left returns to the ms box, while Right and Tab move to the next area of the
                    // dialog.
                    case Keys.Left:
                        txtMS.Focus();
                        break;
                    case Keys.Tab:
                    case Keys.Right:
                        Move2NextArea(Direction.Forward);
                        break;
                    case Keys.Tab | Keys.Shift:
                        Move2NextArea(Direction.Backward);
                        break;
                    case Keys.Escape:
                        CloseTheUserControl();
                        break; 
                }
            }
        }
        #endregion
        #region Data Type Functions
        /// <summary>
        /// Change the value of the amount
        /// </summary>
        /// <param name="vSet">Should the value be increased or decreased by the small step</param>
        public void ChangeValue(ValueSet vSet)
        {
            Program.Log.DebugFormat("ChangeValue at position={0} as been called with parameter {1}", _pos.ToString(), vSet.ToString());

            // This is the smaller of _MaxValue and the highest value the scroll bar can be dragged
            // to: 750 in Delay mode, 243 (-115.5 dB) in Level mode.
            int realMaximum = Math.Min(_MaxValue, vScrollBar1.Maximum - vScrollBar1.LargeChange + 1);
            // The scroll bar value grows downward while the shown value shrinks. Decreasing
            // therefore adds SmallChange, and increasing subtracts it.
            if (vSet == ValueSet.Decrease)
            {
                if (vScrollBar1.Value + vScrollBar1.SmallChange <= realMaximum)
                {
                    // The flag is cleared so the ValueChanged handler recalculates the boxes and
                    // sends the new value.
                    _manualScollbarChange = false;
                    vScrollBar1.Value = vScrollBar1.Value + vScrollBar1.SmallChange;
                    Program.Log.InfoFormat("Decreased time delay or level of {0} to {1} ms or db", _pos.ToString(), txtMS.Text);
                }
                else
                {
                    // In Phase mode, hitting either end is silent. The other modes show a message
                    // naming the channel number.
                    if (_DisplayMode != DisplayMode.Phase)
                    {
                        string message = string.Format(Resources.ResourceManager.GetString("MinReached"), GetChannelNumber());
                        MessageBox.Show(message, Resources.ResourceManager.GetString("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }

            if (vSet == ValueSet.Increase)
            {
                if (vScrollBar1.Value - vScrollBar1.SmallChange >= 0)
                {
                    _manualScollbarChange = false;
                    vScrollBar1.Value = vScrollBar1.Value - vScrollBar1.SmallChange;
                    Program.Log.InfoFormat("Increased time delay or level of {0} to {1} ms or db", _pos.ToString(), txtMS.Text);
                }
                else
                {
                    if (_DisplayMode != DisplayMode.Phase)
                    {
                        string message = string.Format(Resources.ResourceManager.GetString("MaxReached"), GetChannelNumber());
                        MessageBox.Show(message, Resources.ResourceManager.GetString("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the data which is stored within this class
        /// </summary>
        /// <param name="data">Struct which holds the data to return</param>
        public void GetData(ref DataChannelBase data)
        {
            // An invalid position leaves data untouched.
            switch (_pos)
            {
                case ControlPosition.FrontLeft:
                    data.frontLeft = UpdateData();
                    break;
                case ControlPosition.FrontRight:
                    data.frontRight = UpdateData();
                    break;
                case ControlPosition.RearLeft:
                    data.rearLeft = UpdateData();
                    break;
                case ControlPosition.RearRight:
                    data.rearRight = UpdateData();
                    break;
            }
        }

        /// <summary>
        /// This function is used to return all data from all four time delay 
        /// controls at once. It adds the value on the existing data, it doesn't
        /// touch the position which we don't want.
        /// </summary>
        /// <param name="data">The data</param>
        public void GetData(ref int data)
        {
            // Bits are only ever set here, so the caller must clear data before collecting. In
            // Phase mode each position contributes its own bit (0x1, 0x2, 0x4 or 0x8), so four
            // controls together build one mask.
            data |= UpdateData();
        }

        /// <summary>
        /// Set the data stored within this class from the outside
        /// </summary>
        /// <param name="data">Struct which holds the data to store</param>
        public void SetData(DataChannelBase data)
        {
            int value = 0;

            switch (_pos)
            { 
                case ControlPosition.FrontLeft:
                    value = data.frontLeft;
                    break;
                case ControlPosition.FrontRight:
                    value = data.frontRight;
                    break;
                case ControlPosition.RearLeft:
                    value = data.rearLeft;
                    break;
                case ControlPosition.RearRight:
                    value = data.rearRight;
                    break;
            }

            if (_DisplayMode == DisplayMode.Delay)
            {
                // Undo the plus-one offset that UpdateData adds. Example: a stored 241 becomes
                // 240, and 240 * 0.020833334 rounds to 5.00 ms.
                if (value > 0)
                    value--;

                _boxValue = (float)Math.Round((value * 0.020833334f), 2);
            }

            if (_DisplayMode == DisplayMode.Level)
            {
                // A stored 0 would mean +12 dB, above the 6 dB limit, so it is read as 24, which
                // is 0 dB. Example: a stored 36 gives (24 - 36) / 2 = -6 dB.
                if (value == 0)
                    value = 24;

                _boxValue = (float)(24 - value) / 2;
            }

            // The scroll bar is moved with its ValueChanged handling suppressed, and then the
            // boxes are refreshed directly. SendData is never reached, so loading values does not
            // report them back to the dialog. The refresh also snaps _boxValue to the scroll bar
            // step.
            UpdateScrollbarManually();
            ScrollBarValueChanged();
        }

        /// <summary>
        /// Sets the data for this control from outside
        /// </summary>
        /// <param name="data"></param>
        public void SetData(int data)
        {
            int dataThisPos = 0;

            // Only Phase mode reads this form, and the other modes ignore the call.
            if (_DisplayMode == DisplayMode.Phase)
            {
                switch (_pos)
                {
                    case ControlPosition.FrontLeft:
                        dataThisPos = data & 0x1;
                        break;
                    case ControlPosition.FrontRight:
                        dataThisPos = data & 0x2;
                        break;
                    case ControlPosition.RearLeft:
                        dataThisPos = data & 0x4;
                        break;
                    case ControlPosition.RearRight:
                        dataThisPos = data & 0x8;
                        break;
                }

                // Any set bit for this position means 180°.
                if (dataThisPos == 0)
                {
                    _boxValue = 0;
                }
                else
                {
                    _boxValue = 180;
                }

                UpdateScrollbarManually();
                ScrollBarValueChanged();
            }
        }

        #endregion
        #region Private Helper Functions
        /// <summary>
        /// Move to the next area
        /// </summary>
        /// <param name="dir">The direction which we want to go</param>
        private void Move2NextArea(Direction dir)
        {
            // This control drops its highlight before the dialog activates the next area.
            Deactivate();

            if (_OnMove2NextArea != null)
                _OnMove2NextArea(dir, 0, this._pos);
        }

        /// <summary>
        /// Calculates the delay when distance or time has changed and are
        /// entered in the correct boxes.
        /// </summary>
        private bool CalculateDelay(MasterValue validControl)
        {
            bool hasError = false;
            try
            {
                // If distance centimeters has changed calculate distance inches and time
                if (validControl == MasterValue.Distance)
                {
                    double cmVal = 0;
                    // An empty box counts as 0 in all three delay units.
                    if (txtCM.Text == "")
                        cmVal = 0;
                    else
                        cmVal = Convert.ToDouble(txtCM.Text);

                    // 500 cm is about 14.58 ms, which is within the 15 ms time limit.
                    if (cmVal < 0 || cmVal > 500)
                    {
                        hasError = true;
                        throw new FormatException(Resources.ResourceManager.GetString("InvalidDistance"));
                    }
                    double inchVal = cmVal / 2.54;
                    txtINCH.Text = inchVal.ToString("000.0");
                    // 34.3 cm per ms is the speed of sound in air. Example: 171.5 cm gives 67.5
                    // inch and 5.00 ms.
                    float timeVal = (float)(cmVal / 34.3);
                    txtMS.Text = timeVal.ToString("00.00");
                    _boxValue = timeVal;
                }

                // If distance inches has changed calculate distance centimeters and time
                if (validControl == MasterValue.DistanceInch)
                {
                    double inchVal = 0;
                    if (txtINCH.Text == "")
                        inchVal = 0;
                    else
                        inchVal = Convert.ToDouble(txtINCH.Text);

                    // 196.85 inch is 500 cm, the same limit as the cm box.
                    if (inchVal < 0 || inchVal > 196.85)
                    {
                        hasError = true;
                        throw new FormatException(Resources.ResourceManager.GetString("InvalidDistance"));
                    }

                    double cmVal = inchVal * 2.54;
                    txtCM.Text = cmVal.ToString("000.0");

                    float timeVal = (float)(cmVal / 34.3);
                    txtMS.Text = timeVal.ToString("00.00");
                    _boxValue = timeVal;
                }

                // Time has changed, calculate distance centimeters and distance inches
                if (validControl == MasterValue.Time)
                {
                    double timeVal = 0;
                    if (txtMS.Text == "")
                        timeVal = 0;
                    else
                        timeVal = Convert.ToDouble(txtMS.Text);

                    // The 15 ms limit matches the Delay scroll range of 750 steps of 0.02 ms.
                    if (timeVal < 0 || timeVal > 15)
                    {
                        hasError = true;
                        throw new FormatException(Resources.ResourceManager.GetString("InvalidDelay"));
                    }
                    double cmVal = timeVal * 34.3;
                    double inchVal = cmVal / 2.54;
                    txtCM.Text = cmVal.ToString("000.0");
                    txtINCH.Text = inchVal.ToString("000.0");
                    _boxValue = (float)timeVal;
                }

                // Gain has changed - just check
                if (validControl == MasterValue.Undefined)
                {
                    // This branch has no empty-text case. An empty gain box raises a
                    // FormatException without hasError set, so it is reported as an unknown error.
                    double gainVal = Convert.ToDouble(txtMS.Text);
                    if (gainVal < -115.5 || gainVal > 6)
                    {
                        hasError = true;
                        throw new FormatException(Resources.ResourceManager.GetString("InvalidGainLevel"));
                    }
                    _boxValue = (float)gainVal;
                }
            }
            catch (FormatException ex)
            {
                if (hasError)
                {
                    MessageBox.Show(ex.Message, Resources.ResourceManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    hasError = true;
                    Program.Log.Fatal("Unknown error occured!");
                    Program.Log.Fatal(ex.ToString());
                    MessageBox.Show(Resources.ResourceManager.GetString("UnknownError"), Resources.ResourceManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (OverflowException ex)
            {
                hasError = true;
                Program.Log.Fatal("Unknown error occured!");
                Program.Log.Fatal(ex.ToString());
                MessageBox.Show(Resources.ResourceManager.GetString("UnknownError"), Resources.ResourceManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Only return true if there was no error
            if (!hasError)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns true if the controls of this class have the focus
        /// </summary>
        /// <returns></returns>
        private bool HaveFocus()
        {
            if ((_haveFocus & (int)ControlFocus.CM) == (int)ControlFocus.CM ||
                (_haveFocus & (int)ControlFocus.SCROLL) == (int)ControlFocus.SCROLL ||
                (_haveFocus & (int)ControlFocus.INCH) == (int)ControlFocus.INCH ||
                (_haveFocus & (int)ControlFocus.MS) == (int)ControlFocus.MS)
                return true;
            
            return false;
        }

        /// <summary>
        /// This function is called from within the Leave event of the custom controls
        /// </summary>
        /// <param name="ctrl">The control which we like to remove the focus state from</param>
        private void LostFocusCustom(ControlFocus ctrl)
        {
            _haveFocus &= (int)~ctrl;
        }

        /// <summary>
        /// This function is called from within the Enter event of the custom controls
        /// </summary>
        /// <param name="ctrl">The control which we like to add to the focus state</param>
        private void GotFocusCustom(ControlFocus ctrl)
        {
            // _haveFocus holds one bit per inner control, and the button stays highlighted while
            // any bit is set.
            _haveFocus |= (int)ctrl;
        }

        /// <summary>
        /// Checks if the color of this control must be changed
        /// </summary>
        private void CheckColor()
        {
            if (HaveFocus())
            {
                btn1.BackColor = GlobalUserControl.GetBackgroundColor();
            }
            else
            {
                btn1.BackColor = this._oldColor;
            }
        }

        /// <summary>
        /// This functin is called when the value of the scrollbarhas changed
        /// </summary>
        private void ScrollBarValueChanged()
        {
            int newValue = vScrollBar1.Value;
            switch (_DisplayMode)
            {
                case DisplayMode.Delay:
                    // The scroll bar value grows downward, so the delay is measured back from
                    // _MaxValue. Example: value 500 gives (750 - 500) * 0.02 = 5.00 ms. Value 750
                    // gives 0 ms and value 0 gives 15 ms, the same upper limit CalculateDelay
                    // enforces.
                    newValue = _MaxValue - newValue;
                    _boxValue = (float)(newValue * 0.02);
                    txtMS.Text = (_boxValue).ToString("0.00");
                    txtINCH.Text = (_boxValue / 2.54).ToString("0.00");
                    // This rewrites the cm and inch boxes from the ms text and replaces the inch
                    // text set just above. Example: 5.00 ms gives 171.5 cm and 067.5 inch.
                    CalculateDelay(MasterValue.Time);
                    break;
                case DisplayMode.Level:
                    // Scroll value v maps to (12 - v) * 0.5 dB, because _MaxValue 255 minus 243
                    // leaves 12. Example: 0 gives 6.0 dB, 12 gives 0.0 dB and 243 gives -115.5 dB.
                    // The scroll value is therefore the stored level minus 12.
                    newValue = _MaxValue - newValue - 243;
                    _boxValue = (float)(newValue * 0.5);
                    txtMS.Text = _boxValue.ToString("0.0");
                    break;
                case DisplayMode.Phase:
                    newValue = 1 - newValue;
                    _boxValue = newValue * 180;
                    txtMS.Text = _boxValue.ToString();
                    break;
            }
        }

        /// <summary>
        /// Calculates the value for the channel
        /// </summary>
        private int UpdateData()
        {
            // UpdateData returns 0 while the constructor runs, and GetData would store that 0 as
            // it is.
            if (_initializing)
                return 0;

            Program.Log.DebugFormat("Time delay or level has changed. New value is {0}", _boxValue.ToString());

            int newValue = 0;
            if (_DisplayMode == DisplayMode.Delay)
            {
                // The stored delay is the number of 0.020833334 ms steps plus one, so 0 ms is
                // stored as 1. Example: 5.00 ms / 0.020833334 = 240, stored as 241. SetData
                // subtracts the one again and reads a stored 0 the same as 1.
                newValue = (int)Math.Round(_boxValue / 0.020833334f);
                newValue ++;
            }

            if (_DisplayMode == DisplayMode.Level)
            {
                // The stored level is 24 minus twice the dB value, rounded. Example: 6 dB gives
                // 12, 0 dB gives 24, and -115.5 dB gives 255, which is _MaxValue in Level mode.
                newValue = (int)Math.Round(-((_boxValue * 2) - 24));
            }

            if (_DisplayMode == DisplayMode.Phase)
            {
                // Phase data is a bit mask with one bit per position, set for 180° and left clear
                // for 0°.
                switch (_pos)
                {
                    case ControlPosition.FrontLeft:
                        newValue |= _boxValue == 0 ? 0 : 0x1;
                        break;
                    case ControlPosition.FrontRight:
                        newValue |= _boxValue == 0 ? 0 : 0x2;
                        break;
                    case ControlPosition.RearLeft:
                        newValue |= _boxValue == 0 ? 0 : 0x4;
                        break;
                    case ControlPosition.RearRight:
                        newValue |= _boxValue == 0 ? 0 : 0x8;
                        break;
                }
            }
                
            return newValue;
        }

        /// <summary>
        /// Send the data to the outside
        /// </summary>
        private void SendData(int newValue)
        {
            if (_initializing)
                return;

            if (_OnValueChanged != null)
                _OnValueChanged(newValue, _pos);
        }

        /// <summary>
        /// Updates the scroll bar with the correct values
        /// </summary>
        private void UpdateScrollbarManually()
        {
            int newValue = 0;
            // This makes vScrollBar1_ValueChanged skip one event, so a move made in code neither
            // rewrites the boxes nor sends data. The flag is cleared again at the end in case the
            // value did not change and no event fired.
            _manualScollbarChange = true;

            try
            {
                if (_DisplayMode == DisplayMode.Delay)
                {
                    // Example: 5.00 ms gives 250 steps, so the scroll value becomes 500. A value
                    // outside the scroll range throws ArgumentOutOfRangeException, which is logged
                    // and leaves the scroll bar where it was.
                    newValue = (int)Math.Round((_boxValue / 0.02));
                    vScrollBar1.Value = _MaxValue - newValue;
                }
                
                if (_DisplayMode == DisplayMode.Level)
                {
                    // Fractions are truncated, not rounded. Example: -6 dB gives (6 + 6) * 2 = 24.
                    newValue = (int)((6 - _boxValue) * 2);
                    vScrollBar1.Value = newValue;
                }

                if (_DisplayMode == DisplayMode.Phase)
                {
                    // 0° gives value 1 and 180° gives value 0.
                    newValue = (int)(_boxValue / 180);
                    vScrollBar1.Value = _MaxValue - newValue;
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                Program.Log.FatalFormat("Failed to update the scroll bar manually with the folling parameters: pos={0}, display mode={1}, _boxValue={2}", _pos.ToString(), _DisplayMode.ToString(), _boxValue.ToString());
            }

            _manualScollbarChange = false;
        }

        /// <summary>
        /// Closes the user control by sending a delegate (this will also close the dialog)
        /// </summary>
        private void CloseTheUserControl()
        {
            if (_OnCloseDialog != null)
                _OnCloseDialog(); 
        }

        /// <summary>
        /// Either distance or time has changed and it call calls the OnChanged event
        /// </summary>
        /// <param name="mVal"></param>
        private void DataHasChanged(MasterValue mVal)
        {
            bool valid = false;
            if (_DisplayMode == DisplayMode.Delay)
            {
                // CalculateDelay returns true on success.
                // Invalid input leaves _boxValue and the scroll bar unchanged and sends nothing.
                valid = CalculateDelay(mVal);
            }
            else
            {
                // In Level mode only the gain text is range-checked, whichever box triggered the
                // call.
                valid = CalculateDelay(MasterValue.Undefined);
            }

            if (valid)
            {
                // The scroll bar follows the typed value without firing its own update, and the
                // value is then sent once.
                UpdateScrollbarManually();
                SendData(UpdateData());
            }
        }

        /// <summary>
        /// Gets the channel number depending on the position
        /// </summary>
        /// <returns>The channel number (1, 2, 3, 4)</returns>
        private int GetChannelNumber()
        {
            // The channel stays 0 for an invalid position, and that 0 then appears in the limit
            // message.
            int channel = 0;
            switch (_pos)
            {
                case ControlPosition.FrontLeft:
                    channel = 1;
                    break;
                case ControlPosition.FrontRight:
                    channel = 2;
                    break;
                case ControlPosition.RearLeft:
                    channel = 3;
                    break;
                case ControlPosition.RearRight:
                    channel = 4;
                    break;
            }

            return channel;
        }
        #endregion
        #region Event Handler
        private void vScrollBar1_ValueChanged(object sender, System.EventArgs e)
        {
            // UpdateScrollbarManually sets this flag. The handler skips exactly one event and
            // resets it.
            if (_manualScollbarChange)
            {
                _manualScollbarChange = false;
                return;
            }

            ScrollBarValueChanged();
            SendData(this.UpdateData());
        }

        private void txtMS_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ('\r' == e.KeyChar)
            {
                DataHasChanged(MasterValue.Time);
            }
        }

        private void txtCM_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ('\r' == e.KeyChar)
            {
                DataHasChanged(MasterValue.Distance);
            }
        }

        private void txtMS_Enter(object sender, System.EventArgs e)
        {
            GotFocusCustom(ControlFocus.MS);
            CheckColor();
        }

        private void txtCM_Enter(object sender, System.EventArgs e)
        {
            GotFocusCustom(ControlFocus.CM);
            CheckColor();
        }

        private void vScrollBar1_Enter(object sender, System.EventArgs e)
        {
            GotFocusCustom(ControlFocus.SCROLL);
            CheckColor();
            // The panel around the scroll bar is highlighted only while the scroll bar has focus.
            this.panel1.BackColor = GlobalUserControl.GetBackgroundColor();
        }

        private void txtMS_Leave(object sender, System.EventArgs e)
        {
            LostFocusCustom(ControlFocus.MS);
            CheckColor();
            // Leaving the box commits the typed value, the same as pressing Enter.
            DataHasChanged(MasterValue.Time);
        }

        private void txtCM_Leave(object sender, System.EventArgs e)
        {
            LostFocusCustom(ControlFocus.CM);
            CheckColor();
            DataHasChanged(MasterValue.Distance);
        }

        private void vScrollBar1_Leave(object sender, System.EventArgs e)
        {
            LostFocusCustom(ControlFocus.SCROLL);
            CheckColor();
            this.panel1.BackColor = _oldColor;
        }

        private void txtINCH_Leave(object sender, EventArgs e)
        {
            LostFocusCustom(ControlFocus.INCH);
            CheckColor();
            DataHasChanged(MasterValue.DistanceInch);
        }

        private void txtINCH_Enter(object sender, EventArgs e)
        {
            GotFocusCustom(ControlFocus.INCH);
            CheckColor();
        }

        private void txtINCH_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ('\r' == e.KeyChar)
            {
                DataHasChanged(MasterValue.DistanceInch);
            }
        }
        #endregion

        #region Invisible Code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer Code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDelayTime = new System.Windows.Forms.Label();
            this.lblDelayDistance = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.vScrollBar1 = new Braletra.Core.CustomControls.CustomVScrollBar();
            this.lblINCH = new System.Windows.Forms.Label();
            this.txtINCH = new Braletra.Core.CustomControls.CustomFloatTextBox();
            this.btn1 = new Braletra.Core.CustomControls.CustomButton();
            this.txtMS = new Braletra.Core.CustomControls.CustomFloatTextBox();
            this.txtCM = new Braletra.Core.CustomControls.CustomFloatTextBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDelayTime
            // 
            this.lblDelayTime.AutoSize = true;
            this.lblDelayTime.Location = new System.Drawing.Point(44, 57);
            this.lblDelayTime.Name = "lblDelayTime";
            this.lblDelayTime.Size = new System.Drawing.Size(20, 13);
            this.lblDelayTime.TabIndex = 3;
            this.lblDelayTime.Text = "ms";
            this.lblDelayTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDelayDistance
            // 
            this.lblDelayDistance.AutoSize = true;
            this.lblDelayDistance.Location = new System.Drawing.Point(44, 83);
            this.lblDelayDistance.Name = "lblDelayDistance";
            this.lblDelayDistance.Size = new System.Drawing.Size(21, 13);
            this.lblDelayDistance.TabIndex = 4;
            this.lblDelayDistance.Text = "cm";
            this.lblDelayDistance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.vScrollBar1);
            this.panel1.Location = new System.Drawing.Point(76, 50);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(21, 48);
            this.panel1.TabIndex = 6;
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Location = new System.Drawing.Point(1, 1);
            this.vScrollBar1.Maximum = 309;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(19, 46);
            this.vScrollBar1.TabIndex = 1;
            this.vScrollBar1.TabStop = true;
            this.vScrollBar1.Value = 300;
            this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
            this.vScrollBar1.Leave += new System.EventHandler(this.vScrollBar1_Leave);
            this.vScrollBar1.Enter += new System.EventHandler(this.vScrollBar1_Enter);
            // 
            // lblINCH
            // 
            this.lblINCH.AutoSize = true;
            this.lblINCH.Location = new System.Drawing.Point(44, 83);
            this.lblINCH.Name = "lblINCH";
            this.lblINCH.Size = new System.Drawing.Size(27, 13);
            this.lblINCH.TabIndex = 8;
            this.lblINCH.Text = "inch";
            this.lblINCH.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtINCH
            // 
            this.txtINCH.Location = new System.Drawing.Point(0, 76);
            this.txtINCH.Name = "txtINCH";
            this.txtINCH.Size = new System.Drawing.Size(44, 20);
            this.txtINCH.TabIndex = 7;
            this.txtINCH.TabStop = false;
            this.txtINCH.Text = "0";
            this.txtINCH.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtINCH.Leave += new System.EventHandler(this.txtINCH_Leave);
            this.txtINCH.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtINCH_KeyPress);
            this.txtINCH.Enter += new System.EventHandler(this.txtINCH_Enter);
            // 
            // btn1
            // 
            this.btn1.Enabled = false;
            this.btn1.Location = new System.Drawing.Point(0, 0);
            this.btn1.Name = "btn1";
            this.btn1.Size = new System.Drawing.Size(97, 44);
            this.btn1.TabIndex = 5;
            this.btn1.Text = "Front left\r\n(Channel 1)";
            this.btn1.UseVisualStyleBackColor = true;
            // 
            // txtMS
            // 
            this.txtMS.Location = new System.Drawing.Point(0, 50);
            this.txtMS.Name = "txtMS";
            this.txtMS.Size = new System.Drawing.Size(44, 20);
            this.txtMS.TabIndex = 2;
            this.txtMS.TabStop = false;
            this.txtMS.Text = "0";
            this.txtMS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtMS.Leave += new System.EventHandler(this.txtMS_Leave);
            this.txtMS.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMS_KeyPress);
            this.txtMS.Enter += new System.EventHandler(this.txtMS_Enter);
            // 
            // txtCM
            // 
            this.txtCM.Location = new System.Drawing.Point(0, 76);
            this.txtCM.Name = "txtCM";
            this.txtCM.Size = new System.Drawing.Size(44, 20);
            this.txtCM.TabIndex = 0;
            this.txtCM.TabStop = false;
            this.txtCM.Text = "0";
            this.txtCM.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCM.Leave += new System.EventHandler(this.txtCM_Leave);
            this.txtCM.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCM_KeyPress);
            this.txtCM.Enter += new System.EventHandler(this.txtCM_Enter);
            // 
            // SingleTimeDelay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btn1);
            this.Controls.Add(this.lblDelayDistance);
            this.Controls.Add(this.lblDelayTime);
            this.Controls.Add(this.txtMS);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.txtCM);
            this.Controls.Add(this.txtINCH);
            this.Controls.Add(this.lblINCH);
            this.Name = "SingleTimeDelay";
            this.Size = new System.Drawing.Size(99, 102);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion
    }
}

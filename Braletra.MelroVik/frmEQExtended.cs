/*
 * Shows and edits one EQ frame in detail: a left and a right gain slider, a ControlAll stepper
 * that moves both sliders at once, and Q and FC text boxes that each have their own stepper. The
 * owner creates the form, registers its callback with SetDataChangedDelegate, picks the frame with
 * SetIndex and loads values with SetInitialData. Slider changes, Return in a text box, leaving a
 * text box, the Q and FC steppers and Reset all end in DataHasChanged, which validates Q and FC
 * and reports channel records back through that callback. Requests from the child controls to move
 * focus go through HandleMove2NextControlEvent, keyed by the ControlPosition each control gets in
 * CtorHelper.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Braletra.Core.CustomControls;
using Braletra.Core.DataStructs.Base;
using Braletra.Core.UserControls.Base;
using Braletra.MelroVik.UserControls;

namespace Braletra.MelroVik
{
    /// <summary>
    /// Form showing detail info for selected frame in EQ Form
    /// </summary>
    public partial class frmEQExtended : Form
    {
        #region Members

        /// <summary>
        /// Frame number handed back with every callback and used by Reset to look up the default
        /// FC.
        /// </summary>
        private int _index;
        /// <summary>
        /// While true, DataHasChanged returns at once, so change notifications raised while
        /// SetInitialData pushes values into the controls are not reported to the owner.
        /// </summary>
        private bool _initializing;
        /// <summary>
        /// Set only by the bool constructor; it decides where Forward goes from the left slider and
        /// which table Reset takes its default FC from.
        /// </summary>
        private bool _LimitEQBand;
        /// <summary>
        /// Owner callback; while it is null, DataHasChanged drops every change.
        /// </summary>
        private frmEQ.OnEQChangedByExtention _dataChanged;

        #endregion

        #region Construction

        /// <summary>
        /// Constructor used for regular Single Framed EQ control
        /// </summary>
        public frmEQExtended()
        {
            // Leaves _LimitEQBand false, so all three gain controls stay visible.
            CtorHelper();
        }

        /// <summary>
        /// Constructor used for Limited Single Framed EQ control (according to Bass and Middle Bass)
        /// </summary>
        /// <param name="limitEQBands"></param>
        public frmEQExtended(bool limitEQBands)
        {
            _LimitEQBand = limitEQBands;
            // Must run before the layout changes below, because InitializeComponent inside it
            // creates the controls they move.
            CtorHelper();
            if (limitEQBands)
            {
                controlAllGainLevel.Visible = false;
                eqGainRight.Visible = false;
                lblLeftCh.Visible = false;

                const int limitedWidth = 165;
                // With the designer width of 245 the difference is 80, so every control to the
                // right of the group box moves 80 pixels left and the form narrows by the same
                // amount.
                int diff = groupBoxGainSettings.Width - limitedWidth;
                groupBoxGainSettings.Width = limitedWidth;

                // lblRightCh stays visible and shifts with the rest; lblLeftCh is the label hidden
                // above.
                lblRightCh.Left -= diff;
                lblQ.Left -= diff;
                lblFC.Left -= diff;
                txtQ.Left -= diff;
                txtFC.Left -= diff;
                lblHz.Left -= diff;
                controlFC.Left -= diff;
                controllQ.Left -= diff;
                btnBack.Left -= diff;
                btnReset.Left -= diff;
                Width -= diff;
            }
        }

        #endregion

        #region Private/Public Methods

        /// <summary>
        /// Registered key handler - applies the entered values
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="keyData"></param>
        public void OnProcessKeys(Object sender, Keys keyData)
        {
            // Called only for the keys registered in CtorHelper, which is just Return, so keyData
            // is not checked; Return in either text box validates and applies the pair.
            DataHasChanged(ControlPosition.Apply, _index);
        }

        /// <summary>
        /// Handles the MoveToNextControl Event
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="currentIndex"></param>
        /// <param name="currentPosition"></param>
        public void HandleMove2NextControlEvent(Direction dir, uint currentIndex,
                                                ControlPosition currentPosition)
        {
            // Forward order is left slider, ControlAll, right slider, Q box, FC box, Reset button;
            // the Q and FC cases here are the positions given to the steppers controllQ and
            // controlFC, not to the text boxes.
            switch (dir)
            {
                case Direction.Invalid:

                    // Focus that no key moved here only reactivates a gain slider. Any other position is ignored.
                    if (currentPosition == ControlPosition.ControlLeft)
                        eqGainLeft.Activate();
                    if (currentPosition == ControlPosition.ControlRight)
                        eqGainRight.Activate();
                    break;
                case Direction.Forward:

                    switch (currentPosition)
                    {
                        // Sliders and ControlAll are moved to with Activate, while text boxes and
                        // buttons take plain Focus.
                        case ControlPosition.ControlLeft:
                            // In limited mode the ControlAll and right sliders are hidden, so Forward
                            // skips straight to the Q box.
                            if (_LimitEQBand)
                            {
                                txtQ.Focus();
                                break;
                            }
                            controlAllGainLevel.Activate();
                            break;
                        case ControlPosition.ControlAll:
                            eqGainRight.Activate();
                            break;
                        case ControlPosition.ControlRight:
                            txtQ.Focus();
                            break;
                        case ControlPosition.ControlQ:
                            txtFC.Focus();
                            break;
                        case ControlPosition.ControlFC:
                            btnReset.Focus();
                            break;
                        default:
                            break;
                    }
                    break;
                // Left from the Q or FC stepper goes back to its own text box.
                case Direction.Backward:

                    switch (currentPosition)
                    {
                        // Backward from the left slider leaves the gain area and lands on the Back
                        // button.
                        case ControlPosition.ControlLeft:
                            btnBack.Focus();
                            break;
                        case ControlPosition.ControlAll:
                            eqGainLeft.Activate();
                            break;
                        case ControlPosition.ControlRight:
                            controlAllGainLevel.Activate();
                            break;
                        case ControlPosition.ControlQ:
                            txtQ.Focus();
                            break;
                        case ControlPosition.ControlFC:
                            txtFC.Focus();
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Notifies a data change in a certain area
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="index"></param>
        public void DataHasChanged(ControlPosition pos, int index)
        {
            // Both guards return before anything is read, so no validation message is shown during
            // loading or before a callback is set.
            if(_initializing || _dataChanged == null)
                return;

            DataSingleEQ data = new DataSingleEQ();
            // A single slider change is sent alone with its own position and that slider's data; Q
            // and FC are neither read nor validated on this path.
            if (pos == ControlPosition.ControlLeft || pos == ControlPosition.ControlRight)
            {
                if (pos == ControlPosition.ControlLeft)
                    eqGainLeft.GetData(ref data);
                if (pos == ControlPosition.ControlRight)
                    eqGainRight.GetData(ref data);

                _dataChanged(pos, _index, data);
                return;
            }

            // All other positions (None, Apply, ControlAll, ControlQ, ControlFC) take the full
            // path: both channels are read, Q and FC validated, and the result sent as three
            // callbacks.
            DataSingleEQ data2 = new DataSingleEQ();
            eqGainLeft.GetData(ref data);
            eqGainRight.GetData(ref data2);
            
            double q = 0;
            int fc = 0;

            // Q is checked before FC, so when both are bad only the Q message appears and focus
            // goes to the Q box; nothing is sent to the owner in either failure case.
            if (!ValidateQ(ref q))
            {
                MessageBox.Show(Properties.Resources.ResourceManager.GetString("InvalidQ"),
                                Properties.Resources.ResourceManager.GetString("Error"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);

                txtQ.Focus();
                return;
            }
            if (!ValidateFC(ref fc))
            {
                MessageBox.Show(Properties.Resources.ResourceManager.GetString("InvalidFrequence"),
                                Properties.Resources.ResourceManager.GetString("Error"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);

                txtFC.Focus();
                return;
            }

            // Both channels get the same Q and FC; for example "1.500" and "1000" in the boxes
            // give dQ 1.5 and iFrequence 1000 in each record, with each slider's own gain kept.
            data.dQ = q;
            data2.dQ = q;

            data.iFrequence = fc;
            data2.iFrequence = fc;

            // Keeps the sliders' own FC in step with the value just accepted.
            eqGainLeft.SetFC(fc);
            eqGainRight.SetFC(fc);

            // Callback order is left, then right, then Apply carrying the right channel's record.
            _dataChanged(ControlPosition.ControlLeft, _index, data);
            _dataChanged(ControlPosition.ControlRight, _index, data2);
            _dataChanged(ControlPosition.Apply, _index, data2);
        }

        /// <summary>
        /// Registers Delegate
        /// </summary>
        /// <param name="dele"></param>
        public void SetDataChangedDelegate(frmEQ.OnEQChangedByExtention dele)
        {
            // Replaces any earlier callback; passing null turns reporting off.
            _dataChanged = dele;
        }

        /// <summary>
        /// Sets index
        /// </summary>
        /// <param name="index"></param>
        public void SetIndex(int index)
        {
            _index = index;
        }

        /// <summary>
        /// Sets intial dat to the usercontrols within this Dialog Form
        /// </summary>
        /// <param name="leftChannel"></param>
        /// <param name="rightChannel"></param>
        public void SetInitialData(DataSingleEQ leftChannel, DataSingleEQ rightChannel)
        {
            // leftChannel is dereferenced below and must not be null; a null rightChannel leaves
            // the right slider as it was.
            _initializing = true;
            eqGainLeft.SetData(leftChannel);
            if(rightChannel != null)
                eqGainRight.SetData(rightChannel);

            txtQ.Text = leftChannel.dQ.ToString("0.000");
            txtFC.Text = leftChannel.iFrequence.ToString();

            _initializing = false;
        }

        #endregion

        #region Eventhandlers

        /// <summary>
        /// Closes the dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBack_Click(object sender, EventArgs e)
        {
            // Esc reaches this handler too, since the designer makes btnBack the form's
            // CancelButton.
            Close();
        }

        #endregion

        #region Misc. Methods

        /// <summary>
        /// Helper for Constructor definitions
        /// </summary>
        private void CtorHelper()
        {
            // InitializeComponent has to come first, as every call below uses controls it creates.
            InitializeComponent();
            // Replaces the designer's placeholder texts with resource strings.
            SetLocalizedText();
            // The ControlAll stepper changes no value of its own; each step is passed to both
            // sliders.
            controlAllGainLevel.RegisterChangeValue(RequestValueChange4Both);
            // Each control reports this position back to DataHasChanged and
            // HandleMove2NextControlEvent, which is how those shared handlers know where the event
            // came from.
            eqGainRight.SetControlPosition(ControlPosition.ControlRight);
            eqGainLeft.SetControlPosition(ControlPosition.ControlLeft);
            controlAllGainLevel.SetControlPosition(ControlPosition.ControlAll);
            controllQ.SetControlPosition(ControlPosition.ControlQ);
            controlFC.SetControlPosition(ControlPosition.ControlFC);
            // Only the sliders call DataHasChanged directly; the Q and FC steppers reach it
            // through ValueChanged4Q and ValueChanged4FC.
            eqGainRight.SetValueChangedDelegator(DataHasChanged);
            eqGainLeft.SetValueChangedDelegator(DataHasChanged);
            eqGainLeft.SetDirectionDelegate(HandleMove2NextControlEvent);
            eqGainRight.SetDirectionDelegate(HandleMove2NextControlEvent);
            controlAllGainLevel.SetDirectionDelegate(HandleMove2NextControlEvent);
            controlAllGainLevel.SetNextAreaDelegate(HandleMove2NextControlEvent);
            controllQ.SetDirectionDelegate(HandleMove2NextControlEvent);
            controllQ.SetNextAreaDelegate(HandleMove2NextControlEvent);
            controlFC.SetDirectionDelegate(HandleMove2NextControlEvent);
            controlFC.SetNextAreaDelegate(HandleMove2NextControlEvent);
            // Return is the only key that makes the text boxes apply their values.
            Keys[] keys = new[]
                          {
                              Keys.Return,
                          };
            txtQ.RegisterKeys(OnProcessKeys, keys);
            txtFC.RegisterKeys(OnProcessKeys, keys);
            eqGainLeft.SetBorderColor(Color.DarkGray);
            eqGainRight.SetBorderColor(Color.DarkGray);
            controlAllGainLevel.SetBorderColor(Color.DarkGray);
            controllQ.RegisterChangeValue(ValueChanged4Q);
            controlFC.RegisterChangeValue(ValueChanged4FC);

        }

        /// <summary>
        /// Validates entered Q Input
        /// </summary>
        /// <param name="q"></param>
        /// <returns></returns>
        private bool ValidateQ(ref double q)
        {
            bool result = false;

            try
            {
                // Any parse failure, such as empty or non-numeric text, lands in the catch, so the
                // method returns false and leaves q unchanged.
                double q1 = Convert.ToDouble(txtQ.Text);

                // Range is inclusive: "0.25" and "40" pass, "0.2" and "40.1" fail.
                if (q1 <= 40.0 && q1 >= 0.25)
                {
                    result = true;
                    q = q1;
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Validates entered FC Input
        /// </summary>
        /// <param name="fc"></param>
        /// <returns></returns>
        private bool ValidateFC(ref int fc)
        {
            bool result = false;

            try
            {
                // Only whole numbers parse; "1000.5" or "abc" throw and give false.
                int fc1 = Convert.ToInt32(txtFC.Text);

                // Inclusive range 10 to 20000; q-style decimals are not allowed here.
                if (fc1 <= 20000 && fc1 >= 10)
                {
                    result = true;
                    fc = fc1;
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Request a change in value for both sides - need separate method
        /// so we don't change parameters in the inner class
        /// </summary>
        /// <param name="value"></param>
        private void RequestValueChange4Both(ValueSet value)
        {
            // Left is stepped before right, each by one step.
            eqGainLeft.ChangeValue(value);
            eqGainRight.ChangeValue(value);
        }

        /// <summary>
        /// Sets the Localized Text
        /// </summary>
        private void SetLocalizedText()
        {
            Text = Properties.Resources.ResourceManager.GetString("CaptionEQExtendedDialog");
            groupBoxGainSettings.Text = Properties.Resources.ResourceManager.GetString("GroupBoxGainlevel");
            lblQ.Text = Properties.Resources.ResourceManager.GetString("lblQ");
            lblFC.Text = Properties.Resources.ResourceManager.GetString("lblFC");
            lblHz.Text = Properties.Resources.ResourceManager.GetString("lblHz");
            lblLeftCh.Text = Properties.Resources.ResourceManager.GetString("lblLeftCh");
            lblRightCh.Text = Properties.Resources.ResourceManager.GetString("lblRightCh");
        }

        /// <summary>
        /// Eventhandler for controllQ
        /// </summary>
        /// <param name="value"></param>
        private void ValueChanged4Q(ValueSet value)
        {
            double q = 0;
            // If the box holds invalid text the stepper does nothing; the text must be fixed
            // first.
            if (!ValidateQ(ref q))
                return;

            if (value == ValueSet.Increase)
                q += 0.1;
            if (value == ValueSet.Decrease)
                q -= 0.1;
            // Rounded to the three decimals shown, so 0.350 down gives 0.250 and not a hair less.
            q = Math.Round(q, 3);

            // A step past either end is dropped without a message and the box keeps its old value,
            // e.g. 40.000 up gives 40.1 and is ignored.
            if (q >= 0.25 && q <= 40.0)
            {
                txtQ.Text = q.ToString("0.000");
                // ControlPosition.None takes the full path in DataHasChanged, so the new Q is
                // applied to both channels right away.
                DataHasChanged(ControlPosition.None, _index);
            }
        }

        /// <summary>
        /// Eventhandler for controlFC
        /// </summary>
        /// <param name="value"></param>
        private void ValueChanged4FC(ValueSet value)
        {
            int fc = 0;
            if (!ValidateFC(ref fc))
                return;

            // FC moves in steps of 10 Hz; from 20 down gives 10, which is accepted, while 15 down
            // gives 5 and 20000 up gives 20010, both dropped.
            if (value == ValueSet.Increase)
                fc += 10;
            if (value == ValueSet.Decrease)
                fc -= 10;

            if (fc >= 10 && fc <= 20000)
            {
                txtFC.Text = fc.ToString();
                DataHasChanged(ControlPosition.None, _index);
            }
        }

        /// <summary>
        /// Eventhandler for Q-textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtQ_Leave(object sender, EventArgs e)
        {
            // Leaving the box applies its value; a bad entry shows the error there and puts focus
            // back in the box.
            DataHasChanged(ControlPosition.Apply, _index);
        }

        /// <summary>
        /// Eventhandler for Fc-textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtFC_Leave(object sender, EventArgs e)
        {
            DataHasChanged(ControlPosition.Apply, _index);
        }
        
        /// <summary>
        /// Eventhandler for ResetButton
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReset_Click(object sender, EventArgs e)
        {
            string question = Properties.Resources.ResourceManager.GetString("ResetValues");
            string caption = Properties.Resources.ResourceManager.GetString("Question");

            if (MessageBox.Show(this, question, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                DialogResult.Yes)
            {
                // The left slider's record is the base for both channels, so any other field it
                // holds is copied to the right slider too.
                DataSingleEQ data = new DataSingleEQ();
                eqGainLeft.GetData(ref data);
                data.dQ = DataSingleEQ.GetDefaultQ();
                data.fGain = 0f;
                // In limited mode the default FC for this frame comes from InputAdjustion,
                // otherwise from frmEQ.
                if (_LimitEQBand)
                    data.iFrequence = InputAdjustion.GetDefaultFC(_index);
                else
                    data.iFrequence = frmEQ.GetDefaultFC(_index);
                // The boxes are filled before the Apply below because DataHasChanged reads Q and
                // FC from the text boxes, not from this record.
                txtFC.Text = data.iFrequence.ToString();
                txtQ.Text = data.dQ.ToString("0.000");

                eqGainLeft.SetData(data);
                eqGainRight.SetData(data);

                // Sends the reset values on through the full path: left, right, then Apply.
                DataHasChanged(ControlPosition.Apply, _index);
            }
        }
        #endregion
    }
}

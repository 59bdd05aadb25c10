/*
 * Shows one equalizer band as a vertical scroll bar, with the gain in whole dB above it and the
 * center frequency below it. Gain and scroll value are linked by value = _ZeroValue - gain*100, so
 * moving the slider up raises the gain. The ValueChanged handler keeps _gainLevel in step and
 * reports each change through OnEQChanged with the band's position and index. SetData sets
 * _initializing so that loading data is not reported. Arrow keys and Tab/Shift+Tab are passed to
 * the owner's delegates to move between bands or areas, and _focusChangedByUs links the KeyDown
 * and Leave handlers.
 */
using System;
using System.Windows.Forms;
using Braletra.Core.CustomControls;
using Braletra.Core.DataStructs.Base;

namespace Braletra.Core.UserControls.Base
{
    public partial class SingleEQ : CustomBaseControl
    {
        #region Private Variables

        /// <summary>
        /// Gain in whole dB, always rounded from the scroll value.
        /// </summary>
        private int _gainLevel;
        private int _fc;
        /// <summary>
        /// Q is only stored and returned; no control shows it.
        /// </summary>
        private double _qFactor = DataSingleEQ.GetDefaultQ();
        private uint _index;
        private System.Drawing.Color _oldColor;
        private bool _focusChangedByUs;
        /// <summary>
        /// True only inside SetData, so the ValueChanged raised by LoadDataToControls does not call
        /// OnEQChanged.
        /// </summary>
        private bool _initializing;
        /// <summary>
        /// Scroll value that means 0 dB. With 1200, scroll value 0 gives +12 dB.
        /// </summary>
        private int _ZeroValue = 1200;
        private ControlPosition _pos = ControlPosition.None;

        //Delegages
        private OnMove2NextControl _OnMove2NextControl;
        private OnMove2NextArea _OnMove2NextArea;
        private OnEQChanged _OnDataChanged;

        #endregion // Private Variables
        
        #region Constructors

        /// <summary>
        /// Constructor with index
        /// </summary>
        /// <param name="index"></param>
        public SingleEQ(uint index, OnMove2NextControl dirDelegate, OnMove2NextArea areaDelegate, ControlPosition pos, OnEQChanged onDataChanged)
        {
            _index = index;
            _OnMove2NextControl = dirDelegate;
            _OnMove2NextArea = areaDelegate;
            _pos = pos;
            _OnDataChanged = onDataChanged;
            
            // Must run before RegisterKeys and before panel1 is read, because those controls are
            // created here.
            InitializeComponent();

            Keys[] exceptionKeys = 
            { 
                Keys.Tab, Keys.Tab | Keys.Shift
            };

            // HandleKeysFromControls is the method that turns the two registered keys into area
            // moves.
            scrollBar.RegisterKeys(HandleKeysFromControls, exceptionKeys);

            // The color that Deactivate and scrollBar_Leave restore.
            _oldColor = panel1.BackColor;
        }

        /// <summary>
        /// Default constructor use defaults
        /// to display data.
        /// </summary>
        public SingleEQ()
        {
            // No delegates are set here, so key navigation and change reports stay off until the
            // Set...Delegate methods are called.
            _index = 0;
            InitializeComponent();
            _oldColor = this.BackColor;
        }
        #endregion // Constructors

        #region Public Methods

        public void SetDirectionDelegate(OnMove2NextControl myDelegate)
        {
            _OnMove2NextControl = myDelegate;
        }

        public void SetNextAreaDelegate(OnMove2NextArea myDelegate)
        {
            _OnMove2NextArea = myDelegate;
        }

        public void SetValueChangedDelegator(OnEQChanged onDataChanged)
        {
            _OnDataChanged = onDataChanged;
        }

        /// <summary>
        /// Handles the keys from all controls within this control
        /// and acts apropriately
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="keyData"></param>
        public void HandleKeysFromControls(object sender, Keys keyData)
        {
            // Handle only if the correct delegate for next area was provided
            if (_OnMove2NextArea != null)
            {
                // Tab moves forward and Shift+Tab moves backward, each passing this band's index
                // and position. Other keys are ignored.
                switch (keyData)
                {
                    case Keys.Tab:
                        _OnMove2NextArea(Direction.Forward, _index, _pos);
                        break;
                    case Keys.Tab | Keys.Shift:
                        _OnMove2NextArea(Direction.Backward, _index, _pos);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Changes the value of the current controls
        /// </summary>
        /// <param name="vSet">Value set to change</param>
        public void ChangeValue(ValueSet vSet)
        {
            // Setting scrollBar.Value below raises ValueChanged, which updates _gainLevel and
            // reports the change.
            int step = scrollBar.SmallChange;
            int curValue = scrollBar.Value;
            // The upper bound is the highest value the slider can be dragged to, 2421: -12 dB with
            // the default zero, -24 dB with the zero at 0. A step that would cross a bound is
            // refused, not clamped: Decrease from 2350 stays at 2350.
            int maximum = scrollBar.Maximum - scrollBar.LargeChange + 1;
            int minimum = scrollBar.Minimum;

            // Decrease raises the scroll value, which lowers the gain by one dB per SmallChange of
            // 100.
            if ((vSet == ValueSet.Decrease) && ((curValue + step) <= maximum))
            {
                curValue += step;
                scrollBar.Value = curValue;
            }

            // Increase lowers the scroll value. For example, 1200 becomes 1100, which is +1 dB.
            // From 50 the step is refused.
            if ((vSet == ValueSet.Increase) && ((curValue - step) >= minimum))
            {
                curValue -= step;
                scrollBar.Value = curValue;
            }
        }

        public void Activate()
        {
            this.scrollBar.Focus();
            // The highlight uses the shared color from GlobalUserControl, read each time the band
            // is activated.
            this.panel1.BackColor = GlobalUserControl.GetBackgroundColor();
        }

        public void Deactivate()
        {
            this.panel1.BackColor = _oldColor;
        }

        public void SetFC(int fc)
        {
            _fc = fc;
            // Unlike SetData, this does not set _initializing, so a scroll value change made while
            // reloading is reported through OnEQChanged.
            LoadDataToControls();
        }

        public void SetQ(double q)
        {
            // No redraw and no change report.
            _qFactor = q;
        }

        public void GetData(ref DataSingleEQ data)
        {
            data.fGain = _gainLevel;
            data.iFrequence = _fc;
            data.dQ = _qFactor;
        }

        public void SetData(DataSingleEQ data)
        {
            _initializing = true;
            // The cast truncates a fractional gain, so 3.7 becomes 3.
            _gainLevel = (int)data.fGain;
            _fc = data.iFrequence;
            _qFactor = data.dQ;
            LoadDataToControls();
            _initializing = false;
        }

        public void SetControlPosition(ControlPosition pos)
        {
            _pos = pos;
        }

        /// <summary>
        /// Used to hide the FC frequence that
        /// is displayed for the control
        /// </summary>
        public void HideFrequence()
        {
            lblFC.Visible = false;
        }

        /// <summary>
        /// Enables negative values only
        /// </summary>
        public void EnableNegativeOnly()
        {
            // Moves the 0 dB point to the top of the scroll range, so every lower position reads
            // as negative. Setting Value to 0 shows a gain of 0.
            _ZeroValue = 0;
            scrollBar.Value = 0;
        }

        #endregion // Public Methods

        #region Private Methods

        private void LoadDataToControls()
        {
            // With the default zero, a gain of 5 gives a scroll value of 1200 - 500 = 700.
            int sbValue = _gainLevel * 100;

            scrollBar.Value = _ZeroValue - sbValue;

            // From 10000 Hz up the label shows kHz, with one decimal only when the value is not
            // whole: 12000 gives "12k", 12500 gives "12.5k", 12345 gives "12.3k". Below that it
            // shows plain Hz, so 500 gives "500".
            if (this._fc >= 10000)
            {
                // show only one point if possible
                Single v = _fc / 1000.0F;
                string s = "";
                if (((int)v) == v)
                {
                    s = "0";
                }
                else
                {
                    s = "0.0";
                }
                lblFC.Text = v.ToString(s) + "k\nHz";
            }
            else
            {
                lblFC.Text = _fc.ToString() + "\nHz";
            }
        }

        /// <summary>
        /// Calls the OnEQChanged delegate if it exists.
        /// </summary>
        public void OnDataHasChanged()
        {
            if ((!_initializing) && (_OnDataChanged != null))
            {
                _OnDataChanged.Invoke(_pos, (int)_index);
            }
        }

        // Event Handling
        private void scrollBar_KeyDown(object sender, KeyEventArgs e)
        {
            Direction dir = Direction.Invalid;

            // Left and Right are marked handled even when no delegate is set, so the scroll bar
            // never acts on them. The direction then stays Invalid and no move is reported.
            if ((e.KeyCode == Keys.Left) || (e.KeyCode == Keys.Right))
            {
                e.Handled = true;

                if (_OnMove2NextControl != null)
                {
                    if (e.KeyCode == Keys.Left)
                    {
                        dir = Direction.Backward;
                    }
                    else
                    {
                        dir = Direction.Forward;
                    }
                }
            }

            
            // The highlight is removed and the flag set before the delegate moves focus, so the
            // Leave that follows knows the color has already been restored.
            if (e.Handled)
            {
                Deactivate();
                _focusChangedByUs = true;

                // Inform Next
                if (_OnMove2NextControl != null)
                {
                    _OnMove2NextControl(dir, _index, _pos);
                }
            }
        }

        private void scrollBar_ValueChanged(object sender, EventArgs e)
        {
            // Math.Round rounds halves to even. A value of 750 gives (1200 - 750) / 100 = 4.5,
            // which becomes 4.
            double tmp = (_ZeroValue - scrollBar.Value) / 100.0F;
            int curValue = (int)Math.Round(tmp, 0);
            _gainLevel = curValue;
            lblValue.Text = curValue.ToString();
            OnDataHasChanged();
        }

        private void scrollBar_Leave(object sender, EventArgs e)
        {
            // The flag is used up by one Leave; any later Leave restores the color itself.
            if (_focusChangedByUs)
            {
                _focusChangedByUs = false;
                return;
            }
            
            this.panel1.BackColor = _oldColor;
        }

        private void scrollBar_Enter(object sender, EventArgs e)
        {
            if (_OnMove2NextControl != null)
            {
                // Direction.Invalid tells the owner that this band received focus without a key
                // move.
                _OnMove2NextControl(Direction.Invalid, _index, _pos);
            }
        }
        #endregion // Private Methods
    }
}

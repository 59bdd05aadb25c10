/*
 * Edits one setting for four channels (front left, front right, rear left and rear right) in one
 * of three modes: time delay, gain level or phase. Four SingleTimeDelay editors and five
 * CombinedChange buttons are built in code into a 3x3 table. Each combined button forwards changes
 * to the ChangeValue methods of the editors registered with it: the front pair, the rear pair, the
 * left pair, the right pair, or all four. Editors report edits through OnDataHasChanged, which
 * writes into the Program._dataSettingsOverview entry picked by the preset and sends the change
 * through DataExchanger. DePopulateData loads that entry into the editors, PopulateData writes the
 * editors back, and OnMove2NextArea moves focus around the grid in a fixed ring.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Braletra.Core.DataStructs.Base;
using Braletra.Core.CustomControls;
using Braletra.MelroVik.DataStructs;
using Braletra.MelroVik.Helper;

namespace Braletra.MelroVik.UserControls
{
    public class TimeDelay : CustomUserControl
    {
        // internal variables ==================================================
        private SingleTimeDelay[] _delays = new SingleTimeDelay[4];
        /// <summary>
        /// Indexed by CombinedDelay, while _delays is indexed by Delay; CreateChildControls fills
        /// both arrays, and every other method indexes into them assuming they are filled.
        /// </summary>
        private CombinedChange[] _combinedChanges = new CombinedChange[5];

        /// <summary>
        /// Fixed in the constructor; it decides which slot all reads and writes use (timeDelay,
        /// gainLevel or the phaseShift mask), as well as the captions and the text of the
        /// all-channels button.
        /// </summary>
        private SingleTimeDelay.DisplayMode _DisplayMode;
        /// <summary>
        /// True until the constructor ends, so OnDataHasChanged ignores any callback raised while
        /// the child controls are being built.
        /// </summary>
        private bool _inititializing = true;

        // designer generated controls
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblTimeDelay;
        private System.Windows.Forms.Label lblPresent;
        private System.Windows.Forms.Label lblOSCaption;
        private System.Windows.Forms.Button btnBack;
        /// <summary>
        /// A 3x3 grid whose middle row is auto-sized while the outer two rows split the remaining
        /// height 50/50.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tPanel;
        private System.Windows.Forms.Label lblAdditionalDescription;

        // indices of the combined change controls
        private enum CombinedDelay
        {
            /// <summary>
            /// These values are array indices only; the cell each button occupies is set separately
            /// in CreateChildControls.
            /// </summary>
            Front = 0,
            All = 1,
            Rear = 2,
            Left = 3,
            Right = 4
        }

        // indices of the single delay controls
        private enum Delay
        {
            /// <summary>
            /// These are array indices into _delays, not ControlPosition values; the editors carry
            /// their ControlPosition separately.
            /// </summary>
            FrontLeft = 0,
            FrontRight = 1,
            RearLeft = 2,
            RearRight = 3
        }

        // parameterized C'tor for this object.
        public TimeDelay(CallChildWindowDelegate myChildWndDelegate, CustomUserControls callerDialog,
            SingleTimeDelay.DisplayMode ourMode)
        {
            // Mode and delegates are stored before the child controls are built, because
            // CreateChildControls passes _DisplayMode to every editor and picks the all-channels
            // button text from it.
            _childWndDelegate = myChildWndDelegate;
            _callerDialog = callerDialog;
            _DisplayMode = ourMode;
            InitializeComponent();
            // create our controls programmatically because winforms does not support changing the design view
            CreateChildControls();
            // Tab indices can only be assigned once CreateChildControls has filled both arrays.
            DefineTabStopOrder();

            // From here on, editor value changes are logged, stored and sent.
            _inititializing = false;
        }

        // interface function to public..
        public override void Activate()
        {
            // Focus starts on the front-left editor, which is tab stop 0.
            _delays[(int)Delay.FrontLeft].Activate();
        }

        // base gets called first..
        public override void SetPreset(PresetDefinition preset)
        {
            // The base call comes first because SetCaptionText reads _presetDefinition.
            base.SetPreset(preset);
            SetCaptionText();
        }

        // what happens when we should move to a new control
        public void OnMove2NextArea(Direction dir, uint currentIndex, ControlPosition currentPosition)
        {
            // A fixed ring matching DefineTabStopOrder: FrontLeft, FrontAll, FrontRight, LeftAll,
            // All, RightAll, RearLeft, RearAll, RearRight, then the Back button. Backward walks
            // the same ring in reverse, and the Back button sits at both ends.
            switch (currentPosition)
            {
                case ControlPosition.FrontLeft:
                    {
                        // Going backward from the first editor lands on the Back button.
                        if (dir == Direction.Forward)
                            _combinedChanges[(int)CombinedDelay.Front].Activate();
                        else
                            btnBack.Focus();
                        break;
                    }
                case ControlPosition.btnFrontAll:
                    {
                        if (dir == Direction.Forward)
                            _delays[(int)Delay.FrontRight].Activate();
                        else
                            _delays[(int)Delay.FrontLeft].Activate();
                        break;
                    }
                case ControlPosition.FrontRight:
                    {
                        if (dir == Direction.Forward)
                            _combinedChanges[(int)CombinedDelay.Left].Activate();
                        else
                            _combinedChanges[(int)CombinedDelay.Front].Activate();
                        break;
                    }
                // The centre button sits between LeftAll and RightAll in the ring.
                case ControlPosition.btnAll:
                    {
                        if (dir == Direction.Forward)
                            _combinedChanges[(int)CombinedDelay.Right].Activate();
                        else
                            _combinedChanges[(int)CombinedDelay.Left].Activate();
                        break;
                    }
                case ControlPosition.RearLeft:
                    {
                        if (dir == Direction.Forward)
                            _combinedChanges[(int)CombinedDelay.Rear].Activate();
                        else
                            _combinedChanges[(int)CombinedDelay.Right].Activate();
                        break;
                    }
                case ControlPosition.btnRearAll:
                    {
                        if (dir == Direction.Forward)
                            _delays[(int)Delay.RearRight].Activate();
                        else
                            _delays[(int)Delay.RearLeft].Activate();
                        break;
                    }
                case ControlPosition.RearRight:
                    {
                        // Going forward from the last editor leaves the grid for the Back button.
                        if (dir == Direction.Forward)
                            btnBack.Focus();
                        else
                            _combinedChanges[(int)CombinedDelay.Rear].Activate();
                        break;
                    }
                case ControlPosition.btnLeftAll:
                    {
                        if (dir == Direction.Forward)
                            _combinedChanges[(int)CombinedDelay.All].Activate();
                        else
                            _delays[(int)Delay.FrontRight].Activate();
                        break;
                    }
                case ControlPosition.btnRightAll:
                    {
                        if (dir == Direction.Forward)
                            _delays[(int)Delay.RearLeft].Activate();
                        else
                            _combinedChanges[(int)CombinedDelay.All].Activate();
                        break;
                    }
                // Any other position leaves focus where it is.
                default:
                    return;
            }
        }


        // we get called when we should update our corr channels time delay value.
        public delegate void OnTimeDelayChanged(int newValue, Braletra.Core.CustomControls.ControlPosition pos);
        /// <summary>
        /// Bound to every editor through OnTimeDelayChanged; pos names the editor that changed, and
        /// newValue is that editor's new value.
        /// </summary>
        public void OnDataHasChanged(int newValue, ControlPosition pos)
        {
            // Skips callbacks during construction, so initial values are not logged, stored or
            // sent.
            if (_inititializing)
                return;

            // store our data -> should be sent immediatly then... 
            Program.Log.InfoFormat("Value of {0} has changed on control {1}. new value is {2}", 
                _DisplayMode == SingleTimeDelay.DisplayMode.Delay ? "time delay" : "gain level", pos.ToString(), newValue.ToString());
            // Delay and Level share the per-channel field path; Phase uses the bitmask path
            // further down.
            if (_DisplayMode == SingleTimeDelay.DisplayMode.Delay || _DisplayMode == SingleTimeDelay.DisplayMode.Level)
            {
                // Inside this branch the mode is Delay or Level, so the switch below always
                // replaces this new object with the stored entry.
                DataChannelBase myTimeDelay = new DataChannelBase();
                switch (_DisplayMode)
                {
                    case SingleTimeDelay.DisplayMode.Delay:
                        {
                            // Only the lowest bit of the preset value picks one of the two
                            // entries; e.g. a preset value of 3 selects entry 1, and 2 selects
                            // entry 0.
                            myTimeDelay = Program._dataSettingsOverview[(int)_presetDefinition
                              & 1].timeDelay;
                            break;
                        }
                    case SingleTimeDelay.DisplayMode.Level:
                        {
                            myTimeDelay = Program._dataSettingsOverview[(int)_presetDefinition
                              & 1].gainLevel;
                            break;
                        }
                }

                // now ok for current dsp ..
                // get overall index -> load the ui element data -> return. 
                switch (pos)
                {
                    // Only the four editor positions set a field; any other position changes none,
                    // but the send below still runs.
                    case ControlPosition.FrontLeft:
                        {
                            myTimeDelay.frontLeft = newValue;
                            break;
                        }
                    case ControlPosition.FrontRight:
                        {
                            myTimeDelay.frontRight = newValue;
                            break;
                        }
                    case ControlPosition.RearLeft:
                        {
                            myTimeDelay.rearLeft = newValue;
                            break;
                        }
                    case ControlPosition.RearRight:
                        {
                            myTimeDelay.rearRight = newValue;
                            break;
                        }
                }


                // send the changed channel to the device
                DataExchanger.SendChanges4DelayOrGain(_presetDefinition, pos, _DisplayMode);
            }
            // handle phase shift separately ... 
            if (_DisplayMode == SingleTimeDelay.DisplayMode.Phase)
            {
                // The phase setting is a four-bit mask with one bit per channel: bit 0 front left,
                // bit 1 front right, bit 2 rear left, bit 3 rear right, as the masks below show.
                DataPhaseShift myPhaseShift = Program._dataSettingsOverview[(int)_presetDefinition
                          & 1].phaseShift;

                switch (pos)
                {
                    case ControlPosition.FrontLeft:
                        {
                            // 14 is binary 1110, so only bit 0 is cleared and the other three
                            // channels keep their state; e.g. 1011 becomes 1010.
                            myPhaseShift.PhaseShift = myPhaseShift.PhaseShift & 14;
                            break;
                        }
                    case ControlPosition.FrontRight:
                        {
                            // 13 is binary 1101, so only bit 1 is cleared; likewise 11 (1011)
                            // clears bit 2 and 7 (0111) clears bit 3 below.
                            myPhaseShift.PhaseShift = myPhaseShift.PhaseShift & 13;
                            break;
                        }
                    case ControlPosition.RearLeft:
                        {
                            myPhaseShift.PhaseShift = myPhaseShift.PhaseShift & 11;
                            break;
                        }
                    case ControlPosition.RearRight:
                        {
                            myPhaseShift.PhaseShift = myPhaseShift.PhaseShift & 7;
                            break;
                        }
                }

                // newValue is ORed in unshifted, so the result is right only when it is 0 or the
                // changed channel's own bit; e.g. front right going from 0101 with value 2: 0101 &
                // 1101 = 0101, then | 0010 = 0111.
                myPhaseShift.PhaseShift |= newValue;
                // No position is passed here, unlike the delay and gain send; only the preset
                // selects what is sent.
                DataExchanger.SendPhaseShift(_presetDefinition);
            }
        }

        // what happens when we should close down this dialog
        public void CloseThisControl()
        {
            // Each editor and combined button also gets this method as its close callback, so any
            // of them can leave the view.
            if (_childWndDelegate != null)
                _childWndDelegate(this, _callerDialog);
        }


        // private methods =====================================================


        // we define the various control regions accordingly..
        private void DefineTabStopOrder()
        {
            // Indices run row by row through the 3x3 grid, left to right, matching the ring in
            // OnMove2NextArea.
            _delays[(int)Delay.FrontLeft].TabIndex = 0;
            _combinedChanges[(int)CombinedDelay.Front].TabIndex = 1;
            _delays[(int)Delay.FrontRight].TabIndex = 2;
            _combinedChanges[(int)CombinedDelay.Left].TabIndex = 3;
            _combinedChanges[(int)CombinedDelay.All].TabIndex = 4;
            _combinedChanges[(int)CombinedDelay.Right].TabIndex = 5;
            _delays[(int)Delay.RearLeft].TabIndex = 6;
            _combinedChanges[(int)CombinedDelay.Rear].TabIndex = 7;
            _delays[(int)Delay.RearRight].TabIndex = 8;
        }


        // create our childs manually - we don't want to relay on programming designer..
        private void CreateChildControls()
        {
            // Each editor gets the navigation, value-change and close callbacks plus its fixed
            // ControlPosition, the key that OnMove2NextArea and OnDataHasChanged switch on.
            this._delays[(int)Delay.FrontLeft] = new SingleTimeDelay(new Braletra.Core.CustomControls.OnMove2NextArea(OnMove2NextArea),
                ControlPosition.FrontLeft, new OnTimeDelayChanged(OnDataHasChanged), new CloseDialogMessage(CloseThisControl),
                _DisplayMode);
            this._delays[(int)Delay.FrontLeft].SetButtonText("FrontLeft");
            // assign them to the panel -> and align them - don't forget to adjust anchor moud 
            this.tPanel.Controls.Add(this._delays[(int)Delay.FrontLeft], 0, 0);
            // With no anchor, a TableLayoutPanel centres the control in its cell instead of
            // stretching it.
            this._delays[(int)Delay.FrontLeft].Anchor = AnchorStyles.None;

            this._delays[(int)Delay.FrontRight] = new SingleTimeDelay(new Braletra.Core.CustomControls.OnMove2NextArea(OnMove2NextArea),
                ControlPosition.FrontRight, new OnTimeDelayChanged(OnDataHasChanged), new CloseDialogMessage(CloseThisControl),
                _DisplayMode);
            this._delays[(int)Delay.FrontRight].SetButtonText("FrontRight");
            // Cells are given as (column, row), so this places the editor at the top right.
            this.tPanel.Controls.Add(this._delays[(int)Delay.FrontRight], 2, 0);
            this._delays[(int)Delay.FrontRight].Anchor = AnchorStyles.None;

            // Combined buttons get no value-change callback of their own; they reach the data only
            // through the editors' ChangeValue methods registered after them.
            this._combinedChanges[(int)CombinedDelay.Front] = new CombinedChange(new Braletra.Core.CustomControls.OnMove2NextArea(OnMove2NextArea),
                new CloseDialogMessage(CloseThisControl), ControlPosition.btnFrontAll);
            this._combinedChanges[(int)CombinedDelay.Front].SetButtonText("FrontAll");
            this.tPanel.Controls.Add(this._combinedChanges[(int)CombinedDelay.Front], 1, 0);
            this._combinedChanges[(int)CombinedDelay.Front].Anchor = AnchorStyles.None;
            // these control have to connect to their child delegates and redirect calls to the subcontrols..
            this._combinedChanges[(int)CombinedDelay.Front].RegisterDelegates(
                new ChangeValue(this._delays[(int)Delay.FrontLeft].ChangeValue));
            // The front button's second target; together with the line above, it drives both front
            // editors.
            this._combinedChanges[(int)CombinedDelay.Front].RegisterDelegates(
                new ChangeValue(this._delays[(int)Delay.FrontRight].ChangeValue));


            this._delays[(int)Delay.RearLeft] = new SingleTimeDelay(new Braletra.Core.CustomControls.OnMove2NextArea(OnMove2NextArea),
                ControlPosition.RearLeft, new OnTimeDelayChanged(OnDataHasChanged), new CloseDialogMessage(CloseThisControl),
                _DisplayMode);
            this._delays[(int)Delay.RearLeft].SetButtonText("RearLeft");
            // Row 2 is the bottom row, so the rear editors sit below the front ones, with the
            // combined buttons between them.
            this.tPanel.Controls.Add(this._delays[(int)Delay.RearLeft], 0, 2);
            this._delays[(int)Delay.RearLeft].Anchor = AnchorStyles.None;

            this._delays[(int)Delay.RearRight] = new SingleTimeDelay(new Braletra.Core.CustomControls.OnMove2NextArea(OnMove2NextArea),
                ControlPosition.RearRight, new OnTimeDelayChanged(OnDataHasChanged), new CloseDialogMessage(CloseThisControl),
                _DisplayMode);
            this._delays[(int)Delay.RearRight].SetButtonText("RearRight");
            this.tPanel.Controls.Add(this._delays[(int)Delay.RearRight], 2, 2);
            this._delays[(int)Delay.RearRight].Anchor = AnchorStyles.None;

            // Placed in the bottom middle cell; it drives the rear-left and rear-right editors
            // registered below.
            this._combinedChanges[(int)CombinedDelay.Rear] = new CombinedChange(new Braletra.Core.CustomControls.OnMove2NextArea(OnMove2NextArea),
                new CloseDialogMessage(CloseThisControl), ControlPosition.btnRearAll);
            this._combinedChanges[(int)CombinedDelay.Rear].SetButtonText("RearAll");
            this.tPanel.Controls.Add(this._combinedChanges[(int)CombinedDelay.Rear], 1, 2);
            this._combinedChanges[(int)CombinedDelay.Rear].Anchor = AnchorStyles.None;
            // these control have to connect to their child delegates and redirect calls to the subcontrols..
            this._combinedChanges[(int)CombinedDelay.Rear].RegisterDelegates(
                new ChangeValue(this._delays[(int)Delay.RearLeft].ChangeValue));
            this._combinedChanges[(int)CombinedDelay.Rear].RegisterDelegates(
                new ChangeValue(this._delays[(int)Delay.RearRight].ChangeValue));

            // NEW -> all delay modes may be changed .. but naming convention is different ...
            this._combinedChanges[(int)CombinedDelay.All] = new CombinedChange(new Braletra.Core.CustomControls.OnMove2NextArea(OnMove2NextArea),
                new CloseDialogMessage(CloseThisControl), ControlPosition.btnAll);

            // Stays as set here if _DisplayMode matches none of the three modes.
            string btnAllName = "";
            switch (_DisplayMode)
            {
                case SingleTimeDelay.DisplayMode.Delay:
                    {
                        btnAllName = "DelayAll";
                        break;
                    }
                case SingleTimeDelay.DisplayMode.Level:
                    {
                        btnAllName = "LevelAll";
                        break;
                    }
                case SingleTimeDelay.DisplayMode.Phase:
                    {
                        btnAllName = "PhaseAll";
                        break;
                    }             
            }
            // Sits in the centre cell (1,1) and drives all four editors; its text differs by mode,
            // e.g. DelayAll in Delay mode.
            this._combinedChanges[(int)CombinedDelay.All].SetButtonText(btnAllName);
            this.tPanel.Controls.Add(this._combinedChanges[(int)CombinedDelay.All], 1, 1);
            this._combinedChanges[(int)CombinedDelay.All].Anchor = AnchorStyles.None;
            // these control have to connect to their child delegates and redirect calls to the subcontrols..
            this._combinedChanges[(int)CombinedDelay.All].RegisterDelegates(
                new ChangeValue(this._delays[(int)Delay.FrontLeft].ChangeValue));
            this._combinedChanges[(int)CombinedDelay.All].RegisterDelegates(
                new ChangeValue(this._delays[(int)Delay.FrontRight].ChangeValue));
            this._combinedChanges[(int)CombinedDelay.All].RegisterDelegates(
                new ChangeValue(this._delays[(int)Delay.RearLeft].ChangeValue));
            this._combinedChanges[(int)CombinedDelay.All].RegisterDelegates(
                new ChangeValue(this._delays[(int)Delay.RearRight].ChangeValue));

            // NEw - the all buttons are referenced in the same way ... 
            this._combinedChanges[(int)CombinedDelay.Left] = new CombinedChange(new Braletra.Core.CustomControls.OnMove2NextArea(OnMove2NextArea),
                new CloseDialogMessage(CloseThisControl), ControlPosition.btnLeftAll);
            // Middle row, left column; it drives the front-left and rear-left editors.
            this._combinedChanges[(int)CombinedDelay.Left].SetButtonText("LeftAll");
            this.tPanel.Controls.Add(this._combinedChanges[(int)CombinedDelay.Left], 0, 1);
            this._combinedChanges[(int)CombinedDelay.Left].Anchor = AnchorStyles.None;
            // these control have to connect to their child delegates and redirect calls to the subcontrols..
            this._combinedChanges[(int)CombinedDelay.Left].RegisterDelegates(
                new ChangeValue(this._delays[(int)Delay.FrontLeft].ChangeValue));
            this._combinedChanges[(int)CombinedDelay.Left].RegisterDelegates(
                new ChangeValue(this._delays[(int)Delay.RearLeft].ChangeValue));

            // NEw - the all buttons are referenced in the same way ... 
            this._combinedChanges[(int)CombinedDelay.Right] = new CombinedChange(new Braletra.Core.CustomControls.OnMove2NextArea(OnMove2NextArea),
                new CloseDialogMessage(CloseThisControl), ControlPosition.btnRightAll);
            // Middle row, right column; it drives the front-right and rear-right editors.
            this._combinedChanges[(int)CombinedDelay.Right].SetButtonText("RightAll");
            this.tPanel.Controls.Add(this._combinedChanges[(int)CombinedDelay.Right], 2, 1);
            this._combinedChanges[(int)CombinedDelay.Right].Anchor = AnchorStyles.None;
            // these control have to connect to their child delegates and redirect calls to the subcontrols..
            this._combinedChanges[(int)CombinedDelay.Right].RegisterDelegates(
                new ChangeValue(this._delays[(int)Delay.FrontRight].ChangeValue));
            this._combinedChanges[(int)CombinedDelay.Right].RegisterDelegates(
                new ChangeValue(this._delays[(int)Delay.RearRight].ChangeValue));
        }


        // set caption texts according to preset and display mode
        private void SetCaptionText()
        {
            // Looks the labels up by their designer Names; both texts follow the current preset
            // through HeaderLoader.
            Control lblCaption = this.Controls["lblOSCaption"];
            Control lblPresent = this.Controls["lblPresent"];

            // and now use our helper to return localized information = in this occurence simple text
            lblCaption.Text = HeaderLoader.GetCaptionText(_presetDefinition);
            lblPresent.Text = HeaderLoader.GetPresentText(_presetDefinition);

            // and now for settings specific stuff .. 
            if (_DisplayMode == SingleTimeDelay.DisplayMode.Level)
                this.lblTimeDelay.Text = MelroVik.Properties.Resources.ResourceManager.GetString("GainLevelCaption");
            if (_DisplayMode == SingleTimeDelay.DisplayMode.Phase)
                this.lblTimeDelay.Text = MelroVik.Properties.Resources.ResourceManager.GetString("PhaseShiftCaption");
            // In Delay mode, lblTimeDelay keeps its designer text and only the extra description
            // is filled in; Level and Phase replace the title and do not touch the description.
            if (_DisplayMode == SingleTimeDelay.DisplayMode.Delay)
                lblAdditionalDescription.Text = MelroVik.Properties.Resources.ResourceManager.GetString("AdditionalTimeDelayDescription");
        }


        // update our display with static values ..
        public override void PopulateData()
        {
            // Replaced by the stored entry in Delay and Level mode; in Phase mode this object goes
            // unused and the mask is handled instead.
            DataChannelBase fillInMeThere = new DataChannelBase();
            switch (_DisplayMode)
            {
                case SingleTimeDelay.DisplayMode.Delay:
                    {
                        fillInMeThere = Program._dataSettingsOverview[(int)_presetDefinition
                          & 1].timeDelay;
                        break;
                    }
                case SingleTimeDelay.DisplayMode.Level:
                    {
                        fillInMeThere = Program._dataSettingsOverview[(int)_presetDefinition
                          & 1].gainLevel;
                        break;
                    }
                case SingleTimeDelay.DisplayMode.Phase:
                    {
                        // The mask is zeroed before the loop, so afterwards it holds only what the
                        // editors write into it.
                        Program._dataSettingsOverview[(int)_presetDefinition
                          & 1].phaseShift.PhaseShift = 0;
                        break;
                    }           
            }
            // The same target is handed to each of the four editors in turn.
            for (byte i = 0; i < _delays.Length; ++i)
            {
                if (_DisplayMode == SingleTimeDelay.DisplayMode.Phase)
                {
                    // The stored field itself is passed by ref, so each editor writes straight
                    // into the shared entry instead of a copy.
                    _delays[i].GetData(ref Program._dataSettingsOverview[(int)_presetDefinition
                                                                       & 1].phaseShift.PhaseShift);
                }
                else
                    _delays[i].GetData(ref fillInMeThere);
            }
                
        }

        // if we should pop up - this is called once we want to display the data..
        public override void DePopulateData()
        {
            // Each editor receives the whole entry or the whole phase mask, not just its own
            // channel's value.
            for (byte i = 0; i < _delays.Length; ++i)
            {
                // we just do this on enter -> a lot of overhead is introduced otherwise.. 
                switch (_DisplayMode)
                {
                    case SingleTimeDelay.DisplayMode.Phase:
                        {
                            _delays[i].SetData(Program._dataSettingsOverview[(int)_presetDefinition
                              & 1].phaseShift.PhaseShift);
                            break;
                        }
                    case SingleTimeDelay.DisplayMode.Delay:
                        {
                            DataChannelBase myTimeDelay = Program._dataSettingsOverview[(int)_presetDefinition
                               & 1].timeDelay;
                            // Delay and Level differ only in which stored entry is handed over.
                            _delays[i].SetData(myTimeDelay);
                            break;
                        }
                    case SingleTimeDelay.DisplayMode.Level:
                        {
                            DataChannelBase myGainLevel = Program._dataSettingsOverview[(int)_presetDefinition
                                & 1].gainLevel;
                            _delays[i].SetData(myGainLevel);
                            break;
                        }
                }
            }
        }

        // return to caller if clicked..
        private void btnBack_Click(object sender, EventArgs e)
        {
            // store our data before closing ..
            PopulateData();
            // Runs after PopulateData, so the editors' values are already in the shared entry when
            // the caller takes over.
            CloseThisControl();
        }

        // clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The editors and combined buttons live in tPanel's control collection, so the base
            // call disposes them along with the rest of the control tree.
            base.Dispose(disposing);
        }

        // designer layout
        private void InitializeComponent()
        {
            this.lblTimeDelay = new System.Windows.Forms.Label();
            this.lblPresent = new System.Windows.Forms.Label();
            this.lblOSCaption = new System.Windows.Forms.Label();
            this.btnBack = new System.Windows.Forms.Button();
            this.tPanel = new System.Windows.Forms.TableLayoutPanel();
            this.lblAdditionalDescription = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblTimeDelay
            // 
            this.lblTimeDelay.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTimeDelay.Location = new System.Drawing.Point(1, 38);
            this.lblTimeDelay.Name = "lblTimeDelay";
            this.lblTimeDelay.Size = new System.Drawing.Size(740, 33);
            this.lblTimeDelay.TabIndex = 0;
            this.lblTimeDelay.Text = "Time Delay";
            this.lblTimeDelay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblPresent
            // 
            this.lblPresent.Location = new System.Drawing.Point(0, 25);
            this.lblPresent.Name = "lblPresent";
            this.lblPresent.Size = new System.Drawing.Size(740, 13);
            this.lblPresent.TabIndex = 13;
            this.lblPresent.Text = "(Present 1)";
            this.lblPresent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblOSCaption
            // 
            this.lblOSCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOSCaption.Location = new System.Drawing.Point(0, 0);
            this.lblOSCaption.Name = "lblOSCaption";
            this.lblOSCaption.Size = new System.Drawing.Size(740, 25);
            this.lblOSCaption.TabIndex = 12;
            this.lblOSCaption.Text = "Application with normal input";
            this.lblOSCaption.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnBack
            // 
            this.btnBack.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnBack.Location = new System.Drawing.Point(673, 511);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(67, 29);
            this.btnBack.TabIndex = 14;
            this.btnBack.Text = "Back/ESC";
            this.btnBack.UseMnemonic = false;
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // tPanel
            // 
            this.tPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.tPanel.ColumnCount = 3;
            this.tPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33332F));
            this.tPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tPanel.Location = new System.Drawing.Point(2, 89);
            this.tPanel.Name = "tPanel";
            this.tPanel.RowCount = 3;
            this.tPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tPanel.Size = new System.Drawing.Size(738, 416);
            this.tPanel.TabIndex = 15;
            // 
            // lblAdditionalDescription
            // 
            this.lblAdditionalDescription.Location = new System.Drawing.Point(3, 71);
            this.lblAdditionalDescription.Name = "lblAdditionalDescription";
            this.lblAdditionalDescription.Size = new System.Drawing.Size(737, 17);
            this.lblAdditionalDescription.TabIndex = 16;
            this.lblAdditionalDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblAdditionalDescription.UseMnemonic = false;
            // 
            // TimeDelay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblAdditionalDescription);
            this.Controls.Add(this.tPanel);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.lblPresent);
            this.Controls.Add(this.lblOSCaption);
            this.Controls.Add(this.lblTimeDelay);
            this.Name = "TimeDelay";
            this.Size = new System.Drawing.Size(741, 540);
            this.ResumeLayout(false);
        }
    }
}

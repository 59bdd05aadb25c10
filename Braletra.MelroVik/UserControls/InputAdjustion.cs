using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Braletra.Core.CustomControls;
using Braletra.Core.DataStructs.Base;
using Braletra.MelroVik.Helper;
using Braletra.MelroVik.Properties;
using Braletra.Core.UserControls.Base;

namespace Braletra.MelroVik.UserControls
{
    public partial class InputAdjustion :
        CustomUserControl
    {
        /// <summary>
        /// Starts true so DataHasChanged ignores callbacks while child controls are built. It is
        /// cleared at the end of the constructor and set again while Load creates the level
        /// controls.
        /// </summary>
        private bool _inititializing = true;

        private enum TablePosition
        {
            EQ      = 0,
            Q       = 1,
            ParaEQ  = 2
        }

        /// <summary>
        /// Index i links band, Q label and parametric button. Navigation wraps over 0..9, so all
        /// three arrays must keep 10 entries.
        /// </summary>
        private SingleEQ[] _EQ             = new SingleEQ[10]; // 10 different Bands
        private Label[]    _QLabel         = new Label[10]; // 10 corespondig labels
        private Button[]   _ParaEQButtons   = new Button[10];// 10 parametrical EQ buttons

        /// <summary>
        /// Filled only in InputAdjustion_Load when _showLevel is true, and Activate reads _Level[0]
        /// in that case, so Load must run before Activate.
        /// </summary>
        private SingleEQ[]      _Level      = new SingleEQ[2];  // 2 Eqs for Level adjusting

        private frmEQExtended  _eqExtention = new frmEQExtended(true);

        /// <summary>
        /// Default centre frequency in Hz per band index 0..9, e.g. GetDefaultFC(3) returns 125.
        /// </summary>
        static int[] fcList = {63,80,100,125,160,200,250,315,400,500 };

        private bool _extentionDialogIsActive = false;

        private bool _showLevel = true;

        /// <summary>
        /// Get Default FC of given index
        /// </summary>
        /// <param name="index">index from 0 to 9</param>
        /// <returns>Default FC in Hz covert to int</returns>
        public static int GetDefaultFC(int index)
        {
            // An index outside 0..9 throws IndexOutOfRangeException.
            return fcList[index];
        }


        public InputAdjustion(CallChildWindowDelegate  myChildWndDelegate,
                              CustomUserControls       callerDialog)
        {
            _childWndDelegate   = myChildWndDelegate;
            _callerDialog       = callerDialog;

            InitializeComponent();

            SetCaptionText();

            CreateChildControls();

            DefineTabStopOrder();

            // From here on, DataHasChanged stores edits and sends them to the device.
            _inititializing = false;

            DePopulateData();
        }

        public override void Activate()
        {
            if (_showLevel)
            {
                _Level[0].Activate();
            }
            else
            {
                _EQ[0].Activate();
            }
        }

        /// <summary>
        /// Captions depend on the preset, so they are refreshed after the base call stores it.
        /// </summary>
        public override void SetPreset(PresetDefinition preset)
        {
            base.SetPreset(preset);

            SetCaptionText();
        }

        /// <summary>
        /// Forward goes from a band (UpperLeft) to its parametric button and from a button
        /// (LowerRight) to Back. Backward goes from a band to Back and from a button to its band.
        /// Other positions do nothing.
        /// </summary>
        public void OnMove2NextArea(Direction dir, uint currentIndex, ControlPosition currentPosition)
        {
            if (dir == Direction.Forward)
            {
                if (currentPosition == ControlPosition.UpperLeft)
                {
                    _ParaEQButtons[currentIndex].Focus();
                }
                
                if (currentPosition == ControlPosition.LowerRight)
                {
                    btnBack.Focus();
                }
            }
            else
            {
                if (currentPosition == ControlPosition.UpperLeft)
                {
                    btnBack.Focus();
                }
                
                if (currentPosition == ControlPosition.LowerRight)
                {
                    _EQ[currentIndex].Activate();
                }
            }
        }

        /// <summary>
        /// Go back to parent
        /// </summary>
        public void CloseThisControl()
        {
            if (_childWndDelegate != null)
            {
                _childWndDelegate(this, _callerDialog);
            }
        }

        /// <summary>
        /// Handle all command keys issued from child controls
        /// Sender is the child control, KeyData holds the code 
        /// of the pressend key
        /// </summary>
        /// <param name="sender">SenderObject</param>
        /// <param name="keyData">KeyDdataObject</param>
        public void HandleKeysFromControls(object sender, Keys keyData)
        {
            // Here we handle all keys, pressed in child controls
            // Mainly we handle Tab and shift+Tab in this function
            if (sender is CustomIndexedButton)
            {
                CustomIndexedButton  button = (CustomIndexedButton)sender;

                int         index   = button.GetIndex();

                // Tab from an indexed button moves down to Back. Shift+Tab moves up to the band
                // with the same index.
                switch (keyData)
                {
                    case Keys.Tab:
                        OnMove2NextArea(Direction.Forward, (uint)index, ControlPosition.LowerRight);
                        break;

                    case Keys.Shift | Keys.Tab:
                        OnMove2NextArea(Direction.Backward, (uint)index, ControlPosition.LowerRight);
                        break;

                    default:
                        break;
                }
            }
        }

        public bool ModalDlgShown()
        {
            return _extentionDialogIsActive;
        }

        public void CloseModalDlg()
        {
            _eqExtention.Close();
        }

        /// <summary>
        /// Builds the ten bands, their Q labels and their parametric buttons in tPanel, one column
        /// per band index.
        /// </summary>
        private void CreateChildControls()
        {
            Keys[] keys = new Keys[] { Keys.Tab, Keys.Shift | Keys.Tab };

            for (uint i = 0; i < 10; i++)
            {
                SingleEQ eq = new SingleEQ(
                    i,
                    new OnMove2NextControl(this.OnMoveNext),
                    new OnMove2NextArea(this.OnMove2NextArea),
                    ControlPosition.UpperLeft,
                    new OnEQChanged(this.DataHasChanged));
                eq.SetFC(GetDefaultFC((int)i));
                tPanel.Controls.Add(eq, (int)i, (int)TablePosition.EQ);
                _EQ[i] = eq;

                Label label = new Label();
                label.Width = 27;
                label.Height = 24;
                label.Font = new System.Drawing.Font(label.Font.FontFamily, 6);
                label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                tPanel.Controls.Add(label, (int)i, (int)TablePosition.Q);
                _QLabel[i] = label;
                // The band starts with the default Q, the same Q a new DataSingleEQ holds.
                SetQLabelText((int)i, DataSingleEQ.GetDefaultQ());

                CustomIndexedButton button = new CustomIndexedButton((int)i, new ButtonClicked(this.ParaEQButton_Clicked));
                button.Height = 27;
                button.Width = 27;
                button.AutoSize = false;
                button.Text = "Par\nEQ";
                button.Font = new System.Drawing.Font(button.Font.FontFamily, 6.75f);
                tPanel.Controls.Add(button, (int)i, (int)TablePosition.ParaEQ);
                // Not to the right: the last column takes the panel's spare width.
                button.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Top;
                _ParaEQButtons[i] = button;
                button.RegisterKeys(new OnProcessKey(this.HandleKeysFromControls), keys);
            }
        }

        private void DefineTabStopOrder()
        {
        }

        private void SetQLabelText(int index, double q)
        {
            if (index <= _QLabel.Length)
            {
                _QLabel[index].Text = String.Format("Q\n{0}", q.ToString("0.000"));
            }
        }

        /// <summary>
        /// Forward wraps 9 to 0 and Backward wraps 0 to 9, e.g. Backward from 0 focuses index 9.
        /// pos then decides whether the band or its parametric button takes focus.
        /// </summary>
        public void OnMoveNext(Direction  dir, uint currentIndex, ControlPosition pos)
        {
            if (dir == Direction.Forward)
            {
                // Check range
                if (currentIndex == 9)
                {
                    currentIndex = 0;
                }
                else
                {
                    ++currentIndex;
                }
            }

            if (dir == Direction.Backward)
            {
                // Check range
                if (currentIndex == 0)
                {
                    currentIndex = 9;
                }
                else
                {
                    --currentIndex;
                }
            }

            switch (pos)
            {
                case ControlPosition.UpperLeft:
                    _EQ[currentIndex].Activate();
                    break;

                case ControlPosition.LowerRight:
                    _ParaEQButtons[currentIndex].Focus();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Data in structure have changed, handle this
        /// </summary>
        public void DataHasChanged(ControlPosition pos, int index)
        {
            if (_inititializing)
            {
                // Do not handle any events while initializing
                return;
            }

            SingleEQ eq = null;

            // Only band controls are handled. The level sliders have no place among the stored
            // bands, so they, like any other position, return without storing, logging or sending.
            switch (pos)
            {
                case ControlPosition.UpperLeft:
                    eq = _EQ[index];
                    break;
                case ControlPosition.EQUpperLeftLevel:
                    return;
                default:
                    return;
            }
            // The lowest bit of the preset value picks settings slot 0 or 1, e.g. a value of 3
            // gives slot 1.
            DataSingleEQ    data = Program._dataSettingsOverview[(int)_presetDefinition & 1].inputAdjusting._eqSettings[index];
            // Control values go into data before logging, so the log shows the new gain and Q.
            eq.GetData(ref data);
            
            Program.Log.InfoFormat("Value of Input EQ at frequence {0}Hz has changed. new gain is {1} dB, Q factor is {2}",
                                          data.iFrequence.ToString(), data.fGain.ToString("0.0"), data.dQ.ToString("0.000"));
            DataExchanger.SendInputAdjustion(_presetDefinition, index);
        }

        private void SetCaptionText()
        {
            // Looked up by name, so renaming either label in the designer makes this null and the
            // Text assignment throws.
            Control   lblCaption = this.Controls["lblOSCaption"];
            Control   lblPresent = this.Controls["lblPresent"];

            lblCaption.Text = HeaderLoader.GetCaptionText(_presetDefinition);
            lblPresent.Text = HeaderLoader.GetPresentText(_presetDefinition);
            this.lblSetting.Text = Resources.ResourceManager.GetString("InputAdjustionCaption");
        }

        /// <summary>
        /// One editor instance serves every band, so the callback, data and index are set anew
        /// before each show.
        /// </summary>
        public void ParaEQButton_Clicked(int index)
        {
            _eqExtention.SetDataChangedDelegate(DataHasChangedByExtentionDialog);
            DataSingleEQ eq = Program._dataSettingsOverview[(int)_presetDefinition & 1].inputAdjusting._eqSettings[index];
            _eqExtention.SetInitialData(eq, null);
            _eqExtention.SetIndex(index);

            _extentionDialogIsActive = true;
            // ShowDialog blocks until the editor closes, so the flag is true exactly while it is
            // open.
            _eqExtention.ShowDialog(this);
            _extentionDialogIsActive = false;
        }

        public void DataHasChangedByExtentionDialog(ControlPosition pos, int index, DataSingleEQ data)
        {
            // ControlLeft pushes data into the band and calls its OnDataHasChanged. Apply only
            // refreshes the Q label. Other positions are ignored.
            switch (pos)
            {
                case ControlPosition.ControlLeft:
                    _EQ[index].SetData(data);
                    _EQ[index].OnDataHasChanged();
                    break;

                case ControlPosition.Apply:
                    SetQLabelText(index, data.dQ);
                    break;
            }
        }
    
        /// <summary>
        /// Save all data in Table layout TPanel
        /// </summary>
        public override void PopulateData()
        {
            // GetData copies band control values into the stored settings. Undefined writes to
            // both slots, and Normal presets change nothing.
            switch (_presetDefinition)
            {
                case PresetDefinition.Undefined:
                    for (int i = 0; i < 10; i++)
                    {
                        DataSingleEQ    data =
                            Program._dataSettingsOverview[0].inputAdjusting._eqSettings[i];
                        _EQ[i].GetData(ref data);

                        data =
                            Program._dataSettingsOverview[1].inputAdjusting._eqSettings[i];
                        _EQ[i].GetData(ref data);
                    }
                    break;
                case PresetDefinition.SummingPreset1:
                    for (int i = 0; i < 10; i++)
                    {
                        DataSingleEQ    data =
                            Program._dataSettingsOverview[0].inputAdjusting._eqSettings[i];
                        _EQ[i].GetData(ref data);
                    }
                    break;

                case PresetDefinition.SummingPreset2:
                    for (int i = 0; i < 10; i++)
                    {
                        DataSingleEQ    data =
                            Program._dataSettingsOverview[1].inputAdjusting._eqSettings[i];
                        _EQ[i].GetData(ref data);
                    }
                    break;

                case PresetDefinition.NormalPreset1:
                case PresetDefinition.NormalPreset2:
                    break;
            }
        }

        /// <summary>
        /// Load data from structures and overwrite all controls
        /// </summary>
        public override void DePopulateData()
        {
            // Stored settings overwrite band controls for the summing presets only. Other presets
            // leave the controls as they are.
            switch (_presetDefinition)
            {
                case PresetDefinition.SummingPreset1:
                    for (int i = 0; i < 10; i++)
                    {
                        DataSingleEQ    data =
                            Program._dataSettingsOverview[0].inputAdjusting._eqSettings[i];
                        _EQ[i].SetData(data);
                    }
                    break;

                case PresetDefinition.SummingPreset2:
                    for (int i = 0; i < 10; i++)
                    {
                        DataSingleEQ    data =
                            Program._dataSettingsOverview[1].inputAdjusting._eqSettings[i];
                        _EQ[i].SetData(data);
                    }
                    break;
            }
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // Control values are stored before returning to the caller.
            PopulateData();
            CloseThisControl();
        }

        private void InputAdjustion_Load(object sender, EventArgs e)
        {
            // The designer leaves the level group hidden, so it appears only when _showLevel is
            // true.
            if (_showLevel)
            {
                _inititializing = true;
                groupBoxLevelAdj.Visible = true;
                groupBoxLevelAdj.Text = Resources.ResourceManager.GetString("LevelAdjustion");

                // Index 0 or 1 comes back to DataHasChanged with EQUpperLeftLevel, which stores and
                // sends nothing.
                var channelOneEq = new SingleEQ(0, OnMoveNext, OnMove2NextArea, ControlPosition.EQUpperLeftLevel, DataHasChanged);
                channelOneEq.HideFrequence();
                channelOneEq.EnableNegativeOnly();
                channelOneEq.Top = 50;
                channelOneEq.Left = 25;
                channelOneEq.Parent = groupBoxLevelAdj;

                var channelTwoEq = new SingleEQ(1, OnMoveNext, OnMove2NextArea, ControlPosition.EQUpperLeftLevel, DataHasChanged);
                channelTwoEq.HideFrequence();
                channelTwoEq.EnableNegativeOnly();
                channelTwoEq.Top = channelOneEq.Top;
                // The second channel sits 15 px right of the first, e.g. with a width of 30, Left
                // = 25 + 30 + 15 = 70.
                channelTwoEq.Left = channelOneEq.Left + channelTwoEq.Width + 15;
                channelTwoEq.Parent = groupBoxLevelAdj;

                _Level[0] = channelOneEq;
                _Level[1] = channelTwoEq;

                _inititializing = false;
            }
        }
    }
}

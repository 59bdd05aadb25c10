/*
 * Lets the user pick one of the settings pages for a single preset, and save or load that preset's
 * settings as an XML file. SetPreset runs first: it stores the preset, fills in the preset and
 * load/save texts, and calls AdjustControls to lay out the buttons. Most page buttons prepare the
 * target control (SetPreset, then DePopulateData) and then switch to it through the child-window
 * delegate. Expert Filters instead opens a reused modal form and sets _ModalDlgShown while it is
 * open. Load and save read or write one slot of Program._dataSettingsOverview, chosen by the
 * lowest bit of the preset value.
 */
using System;
using System.Windows.Forms;
using Braletra.Core.CustomControls;
using Braletra.Core.Helper;
using Braletra.Core.Helper.Delegates;
using Braletra.MelroVik.DataStructs;
using Braletra.MelroVik.Properties;
using System.IO;
using System.Xml.Serialization;

namespace Braletra.MelroVik.UserControls
{
    public partial class SettingsOverviewControl : CustomUserControl
    {
        #region Private Data

        GetSpecificUserControl  _getSpecificUCtrl;
        /// <summary>
        /// Created once in the constructor and reused on every opening, so btnParamEQ_Click pushes
        /// in the current preset and data before each ShowDialog.
        /// </summary>
        private frmParaEQ _frmExtendedParaFilters;
		/// <summary>
		/// indicate, that a modal dialog is currently shown in context with this control
		/// and the remote control should be forwarded
		/// </summary>
		private bool			_ModalDlgShown;     
        #endregion

        #region Public Methods

        /// <summary>
        /// Only stores the callbacks and creates the filter form, so the control has no preset
        /// until SetPreset is called.
        /// </summary>
        public SettingsOverviewControl(CallChildWindowDelegate myChildWndDelegate, 
                                       GetSpecificUserControl specificUCtrl,
                                       CustomUserControls callerDialog) 
        {
            InitializeComponent();

            // Used by every page button and by Back; the Crossover, Graphic EQ and page handlers
            // skip navigation when it is null, but btnBack_Click does not.
            _childWndDelegate = myChildWndDelegate;
            _getSpecificUCtrl = specificUCtrl;
            _callerDialog = callerDialog;
            _frmExtendedParaFilters = new frmParaEQ();
        }

		/// <summary>
		/// Called by mainsite while initializing all controls for input and output presets
		/// </summary>
        public override void SetPreset(PresetDefinition preset)
        {
            // Keep this first: everything below reads _presetDefinition, not the parameter.
            base.SetPreset(preset);
            
            // Only NormalPreset1 and SummingPreset1 get the Preset1 text; every other value,
            // including unknown ones, gets Preset2.
            string presetInfoText = (_presetDefinition == PresetDefinition.NormalPreset1 || 
				                     _presetDefinition == PresetDefinition.SummingPreset1 ) ?  
						            Resources.Preset1 : 
						            Resources.Preset2;

            // Looked up by the designer Name "lblPresent", so renaming that control in the
            // designer makes this lookup return null.
            this.Controls["lblPresent"].Text = presetInfoText;

            string loadText = Resources.LoadSettings;
            string saveText = Resources.SaveSettings;
            // Fills the "xx" placeholder in the resource texts with the preset number; for a
            // preset outside the four cases the placeholder stays as it is.
            switch (_presetDefinition)
            {
                case PresetDefinition.NormalPreset1:
                case PresetDefinition.SummingPreset1:
                    {
                        loadText = loadText.Replace("xx", "1");
                        saveText = saveText.Replace("xx", "1");
                        break;
                    }
                case PresetDefinition.NormalPreset2:
                case PresetDefinition.SummingPreset2:
                    {
                        loadText = loadText.Replace("xx", "2");
                        saveText = saveText.Replace("xx", "2");
                        break;
                    }
                default:
            		break;
            }
            btnLoad.Text = loadText;
            btnSave.Text = saveText;

            // Must come after base.SetPreset, because the layout depends on whether the preset is
            // Normal or Summing.
            AdjustControls();
        }

		/// <summary>
		/// this method is called by layout manager when this control is shown to user
		/// </summary>
        public override void Activate()
        {
            // Focuses the first visible page button: Input Adjusting is hidden for normal presets,
            // so Crossover gets focus there. Any other preset value leaves focus unchanged.
            switch (_presetDefinition)
            {
                case PresetDefinition.NormalPreset1:
                case PresetDefinition.NormalPreset2:
                    {
                        btnCrossover.Focus();
                        break;
                    }
                case PresetDefinition.SummingPreset1:
                case PresetDefinition.SummingPreset2:
                    {
                        btnInputAdjusting.Focus();
                        break;
                    }
            }
        }

		/// <summary>
		/// used to indicate, that a modal dialog is currently shown in context with this control
		/// and the remote control should be forwarded
		/// </summary>
		public bool ModalDlgShown()		{return _ModalDlgShown;}

        /// <summary>
        /// The form is created in the constructor, so it is not null here after normal
        /// construction.
        /// </summary>
        public void CloseModalDlg()
        {
            if (_frmExtendedParaFilters != null)
            {
                _frmExtendedParaFilters.Close();
            }
        }

        /// <summary>
        /// Hands a remote-control event to the open filter form; callers are expected to check
        /// ModalDlgShown first.
        /// </summary>
        public void ForwardCtrlD2ModalDlg()
        {
            if (_frmExtendedParaFilters != null)
            {
                _frmExtendedParaFilters.GetDataAndSend();
            }
        }

        #endregion

        #region Private Methods

        private enum FileDlgType 
		{
			Open,
			Save
		};

        /// <summary>
        /// Sets fileName only when the user confirms with OK; on cancel it returns false and leaves
        /// fileName as it was. FilterIndex is 1-based, so 1 picks the first filter in the resource
        /// string.
        /// </summary>
        private bool OpenFileDialog(FileDlgType type, ref string fileName)
        {
            FileDialog dlgFile = (type == FileDlgType.Save) ? 
                                 (FileDialog)new SaveFileDialog() : (FileDialog)new OpenFileDialog();

            dlgFile.Filter = Braletra.MelroVik.Properties.Resources.FileExtensionFilter;  
            dlgFile.FilterIndex = 1;

            if (dlgFile.ShowDialog() == DialogResult.OK)
            {
                fileName = dlgFile.FileName;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Every control lookup here uses the designer Name values, so those names must stay in
        /// step with the Name strings set in InitializeComponent.
        /// </summary>
        private void AdjustControls()
        {
            Control  lblCaption  = this.Controls["lblOSetCaption"];
            Control  lblPresent  = this.Controls["lblPresent"];

            if (_presetDefinition == PresetDefinition.NormalPreset1 ||
                _presetDefinition == PresetDefinition.NormalPreset2)
            {
                Control  btnInAdj    = this.Controls["btnInputAdjusting"];
                Control  btnXOver    = this.Controls["btnCrossover"];
                Control  btnGraphEQ  = this.Controls["btnGraphicEQ"];
                Control  btnParamEQ  = this.Controls["btnParamEQ"];
                Control  btnTimDelay = this.Controls["btnTimeDelay"];
                Control  btnPhShift  = this.Controls["btnPhaseShift"];
                Control  btnLevel    = this.Controls["btnLevel"];
                Control  lblAlter    = this.Controls["lblAlternatively"];

                // Six buttons are spread evenly between the top of the hidden Input Adjusting
                // button and the bottom of Level. Each step uses the Input Adjusting height, so
                // the taller Graphic EQ button (52) eats 6 px of the gap below it.
                int  LeftEdgeTop     = btnInAdj.Top;
                int  iNextPos        = LeftEdgeTop;

                // Read before btnLevel.Top is moved below. With the designer values: bottom 463,
                // top 63, height 46.
                int  iBottom         = btnLevel.Bottom;
                int  iBtnHeight      = btnInAdj.Height;
                
                // Example with designer values: 463 - 63 - 6*46 = 124, so the spacing is 124/5 =
                // 24. Integer division drops 4 px, so Level ends at 459 instead of 463.
                int  iAvailSpace     = iBottom - LeftEdgeTop - 6 * iBtnHeight;
                int  iVert_Space     = iAvailSpace / 5;

                btnInAdj.Visible     = false;

                // Example: the tops come out as 63, 133, 203, 273, 343 and 413. A second call
                // gives the same positions, because the bottom then becomes 459 and 120/5 is still
                // 24.
                btnXOver.Top         = iNextPos;        iNextPos += iVert_Space + iBtnHeight;
                btnGraphEQ.Top       = iNextPos;        iNextPos += iVert_Space + iBtnHeight;
                btnParamEQ.Top       = iNextPos;        iNextPos += iVert_Space + iBtnHeight;
                btnTimDelay.Top      = iNextPos;        iNextPos += iVert_Space + iBtnHeight;
                btnPhShift.Top       = iNextPos;        iNextPos += iVert_Space + iBtnHeight;
                btnLevel.Top		 = iNextPos;        

                btnXOver.Visible     = true;
                btnGraphEQ.Visible   = true;
                btnParamEQ.Visible   = true;
                btnTimDelay.Visible  = true;
                btnPhShift.Visible   = true;
                btnLevel.Visible     = true;

                lblCaption.Text      = Resources.lblSettingsOverviewCaptionN;
            }
            else
            {
                // Summing presets show input adjusting again, with the designer layout.
                btnInputAdjusting.Visible = true;

                // Puts the buttons back at the designer positions, in case an earlier
                // normal-preset call moved them.
                btnCrossover.Top     = 115;
                btnGraphicEQ.Top     = 167;
                btnParamEQ.Top       = 250;
                btnTimeDelay.Top     = 302;
                btnPhaseShift.Top    = 354;
                btnLevel.Top         = 417;

                lblCaption.Text      = Resources.lblSettingsOverviewCaptionS;
            }

            // Center some stuff
            lblCaption.Left      = (this.Width - lblCaption.Width) / 2;
            // With the designer width of 519 for the control and both labels, both Left values
            // come out as 0.
            lblPresent.Left      = (this.Width - lblPresent.Width) / 2;
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // Returns to the control that opened this one, as passed to the constructor.
            _childWndDelegate(this, _callerDialog);
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
			string fileName = "";
			// Nothing happens if the user cancels the dialog.
			if (OpenFileDialog(FileDlgType.Open, ref fileName))
			{
				try 
				{
					Program.Log.DebugFormat("Trying to load data from file {0}",fileName );
					XmlSerializer reader = new XmlSerializer(typeof(DataSettingsOverview));
					
					// FileMode.Open throws if the file does not exist; that exception goes to the
					// catch below and shows FileReadFailed.
					using (FileStream file = new FileStream(fileName, FileMode.Open))
					{
						  // The lowest bit of the preset value picks slot 0 or 1. The slot is only
						  // replaced if Deserialize succeeds; a malformed file leaves the old data
						  // in place.
						  Program._dataSettingsOverview[((int) _presetDefinition) & 0x1] = (DataSettingsOverview) reader.Deserialize(file);
					}
                    Program.Log.InfoFormat("Sucuessfully load data from file {0}", fileName); 
                    // With a connection, the loaded data is sent to the amp straight away; without
                    // one, the data is only kept in memory.
                    if (DataExchanger.IsInitialized())
                    {
						MessageBox.Show(Resources.FileReadOKAndSend, Resources.Information, 
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // Disabled so the user cannot change settings while the asynchronous send
                        // is running. It is turned back on after the status form returns.
                        Program._mainForm.Enabled   = false;
                        Program.Log.Info("Sending all data to the connected amp...");
                        frmStatus statusFrm         = new frmStatus(Program._mainForm, Resources.Done);
                        InitialDataExchange ide     = new InitialDataExchange();
                        // The status form's methods are passed as callbacks, so the send reports
                        // its progress, maximum value, messages and end through that form.
                        ide.SendDataAsynchron(new SendStatusMessage(statusFrm.SetMessageText),
                                              new SendProgress(statusFrm.SetProgress),
                                              new SendMaxProgressValue(statusFrm.SetMaxProgressLevel),
                                              new SignalEnd(statusFrm.HandleEndSignal));

                        // ShowIt blocks until the send signals its end; a result of No means the
                        // send did not complete.
                        if (statusFrm.ShowIt() ==  DialogResult.No)
                        {
                            MessageBox.Show(Resources.FailedSendingAllData, Resources.Error, 
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                        Program._mainForm.Enabled   = true;                               
                    }
                    else
                    {
                        MessageBox.Show(Resources.FileReadOK, Resources.Information, 
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
				}
				catch (Exception ex)
                {
                    Program.Log.Error("Failed to read xml file!");
                    Program.Log.Error(ex);
					MessageBox.Show(Resources.FileReadFailed, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
			// Like load, the slot is chosen with the low-bit index, so Preset1 and Preset2
			// variants save different data.
			string fileName = "";
			if (OpenFileDialog(FileDlgType.Save, ref fileName))
			{
				try 
				{
					XmlSerializer writer     = new XmlSerializer(typeof(DataSettingsOverview));
					// StreamWriter creates the file or overwrites an existing one without asking.
					using (TextWriter wtr = new StreamWriter(fileName))
                    {
                        writer.Serialize(wtr, Program._dataSettingsOverview[((int) _presetDefinition) & 0x1]);
                    }
					MessageBox.Show(Resources.FileSaveOK, Resources.Information, 
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				catch (Exception ex)
                {
                    Program.Log.Error("Failed to write xml file!");
                    Program.Log.Error(ex);
					MessageBox.Show(Resources.FileWriteFailed, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
        }

        private void btnCrossover_Click(object sender, EventArgs e)
        {
            if (_childWndDelegate != null)
            {
                // Unlike the page handlers below, this switch does not call SetPreset or
                // DePopulateData on the target control first.
                _childWndDelegate(this,  CustomUserControls.CrossoverControl);
            }
        }

        private void btnGraphicEQ_Click(object sender, EventArgs e)
        {
            if (_childWndDelegate != null)
            {
                _childWndDelegate(this, CustomUserControls.GraphicalEQControl);                
            }
        }

        private void btnParamEQ_Click(object sender, EventArgs e)
        {
            // DePopulateData fills the form from the current data before it opens, and
            // PopulateData reads the edits back after ShowDialog returns.
            _frmExtendedParaFilters.SetPreset(_presetDefinition);
            _frmExtendedParaFilters.DePopulateData();
			// True only while ShowDialog blocks, so ModalDlgShown reports the form as open exactly
			// during that window.
			_ModalDlgShown      = true;
            _frmExtendedParaFilters.ShowDialog(this);
			_ModalDlgShown      = false;
            _frmExtendedParaFilters.PopulateData();
        }

        private void btnInputAdjusting_Click(object sender, EventArgs e)
        {
            if (_childWndDelegate != null)
            {                                                              
                // The cast requires the main form to be a frmMain. The target control gets the
                // preset and its data before the switch, so it opens showing the matching preset.
                CustomUserControl  userControl = ((frmMain) Program._mainForm).GetSpecificUserControl(CustomUserControls.InputAdjustment);
                userControl.SetPreset(_presetDefinition);
                userControl.DePopulateData();
                _childWndDelegate(this, CustomUserControls.InputAdjustment);
            }
        }
        
        private void btnTimeDelay_Click(object sender, EventArgs e)
        {
			if (_childWndDelegate != null)
			{                                                              
				// Same sequence as Input Adjusting: set the preset, load the data, then switch.
				CustomUserControl  userControl = ((frmMain) Program._mainForm).GetSpecificUserControl(CustomUserControls.TimeDelayControl);
				userControl.SetPreset(_presetDefinition);
				userControl.DePopulateData();
				_childWndDelegate(this, CustomUserControls.TimeDelayControl);
			}
        }

        private void btnLevel_Click(object sender, EventArgs e)
        {
            if (_childWndDelegate != null)
            {                                                              
                // Same sequence: preset first, because DePopulateData presumably shows the data
                // for the preset that was set.
                CustomUserControl  userControl = ((frmMain) Program._mainForm).GetSpecificUserControl(CustomUserControls.LevelControl);
                userControl.SetPreset(_presetDefinition);
                userControl.DePopulateData();
                _childWndDelegate(this, CustomUserControls.LevelControl);
            }
        }

        private void btnPhaseShift_Click(object sender, EventArgs e)
        {
            if (_childWndDelegate != null)
            {
                // Same preparation as the other page buttons before handing the target control to
                // the child-window delegate.
                CustomUserControl userControl = ((frmMain)Program._mainForm).GetSpecificUserControl(CustomUserControls.PhaseShiftControl);
                userControl.SetPreset(_presetDefinition);
                userControl.DePopulateData();
                _childWndDelegate(this, CustomUserControls.PhaseShiftControl);
            }
        }
        #endregion
    }
}

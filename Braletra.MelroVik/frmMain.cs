/*
 * Main window that shows one of eight settings screens at a time in the right panel of a split
 * container, with preset buttons on the left. ShowControl swaps screens and tracks the current and
 * previous ones. CallChildWindowDelegate, HandleGoBackEvent and RestoreLastWindows move between
 * screens through ShowControl. The preset buttons send a change to the device when the serial link
 * is up, then apply the preset to every screen. The constructor must fill the screen array before
 * showing the first screen, and it registers status and preset callbacks with SerialCom that
 * FormClosing removes again. Once Load has registered the form as an application message filter,
 * message 0x8000 starts a full data sync and Escape acts as "go back".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Braletra.MelroVik.UserControls;
using Braletra.Core.CustomControls;
using System.Text;
using Braletra.Core.Helper.Delegates;
using System.IO;
using Braletra.MelroVik.Properties;
using Microsoft.Win32;
using Braletra.MelroVik.Communication;
using Braletra.MelroVik.DataStructs;
using Braletra.Core.Helper;

namespace Braletra.MelroVik
{
  public partial class frmMain : Form, IMessageFilter {

  #region private data members

    /// <summary>
    /// Indexed by casting a CustomUserControls value to int. LoadCustomControls fills all eight
    /// slots, and SetPresetDefinition4AllControls loops over every slot, so each slot must hold a
    /// control before that loop runs.
    /// </summary>
    private CustomUserControl[] _usercontrols = new CustomUserControl[8]; // the userControls which allow the up/down streaming to the DSP
    /// <summary>
    /// Invalid means nothing is in the panel yet, so the first ShowControl call has nothing to
    /// remove.
    /// </summary>
    private CustomUserControls _currentControl = CustomUserControls.Invalid; // the id of the currently used userControl
    /// <summary>
    /// Read by RestoreLastWindows. ShowControl sets it to StartControl on its first call, so it is
    /// no longer Invalid after the constructor finishes.
    /// </summary>
    private CustomUserControls _lastControl = CustomUserControls.Invalid; // the id of the last used userControl
    /// <summary>
    /// Holds the default button color used for every preset button that is not highlighted. The
    /// constructor takes it from btnNIPresent1.
    /// </summary>
    private Color _oldColor = new Color();

    /// <summary>
    /// Win32 message ids. Only WM_KEYDOWN is checked in PreFilterMessage.
    /// </summary>
    private const int WM_KEYDOWN = 0x0100;
    private const int WM_KEYUP = 0x101;

  #endregion

  #region public methods and members

    /// <summary>
    /// closeSplash may be null. When it is set, it is called once the window has been fully built.
    /// </summary>
    public frmMain(SignalEnd closeSplash) {
      //
      // Das Formular wird von einem Designer unterstützt.
      //
      InitializeComponent();

      // Lets frmMain_KeyDown see keys before the focused child control does, so the Alt shortcuts
      // work on every screen.
      KeyPreview = true;

      // Must come after InitializeComponent, which creates the button.
      _oldColor = btnNIPresent1.BackColor;
      _CloseSplashscreen = closeSplash;

      // Layout stays suspended while labels are localized and the first screen is added. It is
      // resumed below.
      SuspendLayout();

      // Replaces label texts that have a resource entry matching the control name. Labels without
      // an entry keep their designer text.
      LocalizeControls(this.Controls);

      InitializeStatusBar();
      // Must run before ShowControl, which indexes into _usercontrols and would get null
      // otherwise.
      LoadCustomControls();
      ShowControl(CustomUserControls.StartControl);//standardmäßig immer die erste Seite aufrufen


      //call backs for connection state and preset changes
      SerialCom.SetStatusAndPresetChangeHandler(new SetConnectionState(UpdateStatusBar), new ChangePreset(ChangePreset));

      ResumeLayout(false);
      PerformLayout();



      // Called with 0 after the first screen is in place and layout has resumed.
      if (_CloseSplashscreen != null) {
        _CloseSplashscreen(0);
      }
    }

    /// <summary>
    /// Swaps the screen in Panel2: it removes the current control, records it as the last one,
    /// centers and adds the new control, then calls DePopulateData and Activate on it.
    /// </summary>
    public void ShowControl(CustomUserControls controlType) {
      // Asking for the screen already shown does nothing. DePopulateData and Activate are not
      // called again in that case.
      if (controlType == _currentControl) {
        return;//avoid presenting the same window twice in a row
      }      

      Program.Log.DebugFormat("ShowControl, controlType={0}", controlType.ToString());

      CustomUserControl control = _usercontrols[(int)controlType];
      splitContainer1.Panel2.SuspendLayout();
      // On the first call nothing is in the panel, so the previous screen is recorded as
      // StartControl.
      if (_currentControl != CustomUserControls.Invalid) {
        splitContainer1.Panel2.Controls.Remove(_usercontrols[(int)_currentControl]);
        _lastControl = _currentControl;
      }
      else {
        _lastControl = CustomUserControls.StartControl;
      }
      _currentControl = controlType;

      int newControlTop = 0;
      int newControlLeft = 0;
      int panelHeight = 0;
      int panelWidth = 0;
      int controlHeight = 0;
      int controlWidth = 0;

      panelHeight = splitContainer1.Panel2.ClientRectangle.Height;
      panelWidth = splitContainer1.Panel2.ClientRectangle.Width;
      controlHeight = control.Height;
      controlWidth = control.Width;
      // Integer centering. For example, a panel 801 wide with a control 600 wide gives (801-600)/2
      // = 100. A control larger than the panel gets a negative offset and is clipped on both
      // sides.
      newControlLeft = (panelWidth - controlWidth) / 2;//center
      newControlTop = (panelHeight - controlHeight) / 2;//center

      

      control.Left = newControlLeft;
      control.Top = newControlTop;

      // Added only after Left and Top are set, so the control appears in its final position.
      splitContainer1.Panel2.Controls.Add(control);

      splitContainer1.Panel2.Refresh();

      // Displaying the newly selected screen
      control.DePopulateData();
      // DePopulateData runs before Activate each time a screen is shown.
      control.Activate();
    }



    /// <summary>
    /// Passed to SettingsOverviewControl as a delegate so that screen can reach the others. Invalid
    /// has no slot and is rejected with an exception.
    /// </summary>
    public CustomUserControl GetSpecificUserControl(CustomUserControls controlType) {
      if (controlType == CustomUserControls.Invalid) {
        throw new NotSupportedException();
      }
      return _usercontrols[(int)controlType];
    }

    /// <summary>
    /// Highlights the button for one of the four known presets with the shared background color and
    /// restores the other three to _oldColor. Any other value leaves the button colors as they are.
    /// In every case the preset is then set on all eight screens and each one runs DePopulateData.
    /// </summary>
    public void SetPresetDefinition4AllControls(PresetDefinition preset) {
      switch (preset) {
        case PresetDefinition.NormalPreset1:
          {
            btnNIPresent1.BackColor = Braletra.Core.UserControls.Base.GlobalUserControl.GetBackgroundColor();
            btnNIPresent2.BackColor = _oldColor;
            btnSIPresent1.BackColor = _oldColor;
            btnSIPresent2.BackColor = _oldColor;
            break;
          }
        case PresetDefinition.NormalPreset2:
          {
            btnNIPresent1.BackColor = _oldColor;
            btnNIPresent2.BackColor = Braletra.Core.UserControls.Base.GlobalUserControl.GetBackgroundColor();
            btnSIPresent1.BackColor = _oldColor;
            btnSIPresent2.BackColor = _oldColor;
            break;
          }
        case PresetDefinition.SummingPreset1:
          {
            btnNIPresent1.BackColor = _oldColor;
            btnNIPresent2.BackColor = _oldColor;
            btnSIPresent1.BackColor = Braletra.Core.UserControls.Base.GlobalUserControl.GetBackgroundColor();
            btnSIPresent2.BackColor = _oldColor;
            break;
          }
        case PresetDefinition.SummingPreset2:
          {
            btnNIPresent1.BackColor = _oldColor;
            btnNIPresent2.BackColor = _oldColor;
            btnSIPresent1.BackColor = _oldColor;
            btnSIPresent2.BackColor = Braletra.Core.UserControls.Base.GlobalUserControl.GetBackgroundColor();
            break;
          }
      }
      for (int i = 0; i < _usercontrols.Length; i++) {
        _usercontrols[i].SetPreset(preset);
        _usercontrols[i].DePopulateData();
      }
    }
    /// <summary>
    /// Registered with SerialCom as the preset-change callback but empty, so preset changes
    /// reported through that path change nothing here.
    /// </summary>
    public void ChangePreset(PresetDefinition preset) { }

    /// <summary>
    /// The enum value is used directly as the position of the item in the status strip.
    /// </summary>
    public void UpdateStatusBar(string message, statusBarIndex index) {
      if(status1.Items.Count >= (int)index) {
        status1.Items[(int)index].Text = message;
      }
    }

    /// <summary>
    /// Runs for every message of the application thread once frmMain_Load has added the filter.
    /// Returning true consumes the message, so Escape never reaches the focused control.
    /// </summary>
    public bool PreFilterMessage(ref System.Windows.Forms.Message m) {
      //see http://msdn.microsoft.com/en-us/library/ms644958(VS.85).aspx for flags
      //see http://msdn.microsoft.com/en-us/library/dd375731(VS.85).aspx for the virtual key codes

      Keys keyCode = (Keys)((long)m.WParam & 0xffff);

      // Message number 0x8000 starts the full sync dialog.
      if (m.Msg == 0x8000) {
        StartDataSync();
        return true;
      }
      else if (m.Msg == WM_KEYDOWN && keyCode == Keys.Escape) {
        // Escape behaves the same as Alt+B.
        HandleGoBackEvent();
        return true;
      }
      return false;
    }

  #endregion

  #region private methods

        /// <summary>
        /// Recursive: it descends into every control that has children, then sets the Text of
        /// Labels only, looked up by control name.
        /// </summary>
        private void LocalizeControls(Control.ControlCollection controls) {
          string s = null;
          foreach (Control c in controls) {
            if (c.HasChildren) {
              LocalizeControls(c.Controls);
            }
            if (c is Label) {
              s = Resources.ResourceManager.GetString(c.Name);
              if (s != null) {
                c.Text = s;
              }
            }
          }
    }
    

    /// <summary>
    /// Asks the user for a sync direction. Yes receives all data from the device, No sends all data
    /// to it, and Cancel switches to offline mode. For any result other than Cancel, the user is
    /// then asked to pick a preset and the device preset is applied to all screens.
    /// </summary>
    private void StartDataSync() {
      string sError = "";
      string sCaption = "";
      frmStatus statWnd = null;

      InitialDataExchange communication = new InitialDataExchange();
      frmSyncDirectionQuestion frm = new frmSyncDirectionQuestion();
      DialogResult res = frm.ShowDialog(this);
      // Only the result is needed, so the question dialog is disposed right away.
      frm.Dispose();
      string message;

      switch (res) {
        case DialogResult.Yes:
            // start get all data from device
            this.Enabled = false;
            Program.Log.Info("Requesting all data of the connected amp...");            
            statWnd = new frmStatus(this, Resources.ResourceManager.GetString("Done"));
            // The status window's methods are passed as progress, text, maximum and end callbacks.
            // ShowIt returning No is treated as a failed transfer.
            communication.GetDataAsynchron(new SendStatusMessage(statWnd.SetMessageText), new SendProgress(statWnd.SetProgress), new SendMaxProgressValue(statWnd.SetMaxProgressLevel), new SignalEnd(statWnd.HandleEndSignal));

            if (statWnd.ShowIt() == DialogResult.No) {
              sError = Resources.ResourceManager.GetString("FailedReceivingAllData");
              sCaption = Resources.ResourceManager.GetString("Error");
              MessageBox.Show(sError, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            statWnd.Dispose();
            this.Enabled = true;

          break;
        case DialogResult.No:
            // start send all data to device
            this.Enabled = false;
            Program.Log.Info("Sending all data to the connected amp...");
            statWnd = new frmStatus(this, Resources.ResourceManager.GetString("Done"));
            communication.SendDataAsynchron(new SendStatusMessage(statWnd.SetMessageText), new SendProgress(statWnd.SetProgress), new SendMaxProgressValue(statWnd.SetMaxProgressLevel), new SignalEnd(statWnd.HandleEndSignal));
            if (statWnd.ShowIt() == DialogResult.No) {
              sError = Resources.ResourceManager.GetString("FailedSendingAllData");
              sCaption = Resources.ResourceManager.GetString("Error");
              MessageBox.Show(sError, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            statWnd.Dispose();
            this.Enabled = true;
          break;
        case DialogResult.Cancel:
            // Offline: the port search stops, the first status item shows the offline text and the
            // third is cleared.
            SerialCom.RequestDisableComPortSearch();
            message = Resources.ResourceManager.GetString("OfflineMode");
            UpdateStatusBar(message, statusBarIndex.StatusBar1);
            UpdateStatusBar("", statusBarIndex.StatusBar3);
          break;
      }

      // This branch also runs after a failed transfer and for any dialog result other than Cancel.
      if (res != DialogResult.Cancel) {
        //now that DSP is in normal mode, user has to select a preset
        //Format the messagebox
        sError = Resources.ResourceManager.GetString("InformationPresetSelection");
        sCaption = Resources.ResourceManager.GetString("Information");
        //User will be informed about option
        MessageBox.Show(this, sError, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        // Applies whatever preset DataExchanger reports, which updates the button highlight and
        // all screens.
        SetPresetDefinition4AllControls(DataExchanger.GetPreset());
      }
      else {
        sError = Resources.ResourceManager.GetString("WorkingOffline");
        sCaption = Resources.ResourceManager.GetString("Warning");
        MessageBox.Show(this, sError, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      this.Focus();
    }

#region CreateCustomControls
    /// <summary>
    /// Creates each of the eight screens once. The overview gets StartControl as its trailing
    /// CustomUserControls argument, and the other six get SettingsOverviewControl. The three
    /// TimeDelay instances differ only in DisplayMode.
    /// </summary>
    private void LoadCustomControls() {
      _usercontrols[(int)CustomUserControls.StartControl] = new StartControl();
      _usercontrols[(int)CustomUserControls.SettingsOverviewControl] = new SettingsOverviewControl(new CallChildWindowDelegate(CallChildWindowDelegate), new GetSpecificUserControl(GetSpecificUserControl), CustomUserControls.StartControl);
      _usercontrols[(int)CustomUserControls.FrontRearSelectionGraphicEQ] = new FrontRearSelection(new CallChildWindowDelegate(CallChildWindowDelegate), FrontRearSelection.DialogTypeFrontRearSelection.GraphicEQ, CustomUserControls.SettingsOverviewControl);
      _usercontrols[(int)CustomUserControls.CrossoverSettings] = new CrossoverSettings(new CallChildWindowDelegate(CallChildWindowDelegate), CustomUserControls.SettingsOverviewControl);
      _usercontrols[(int)CustomUserControls.DisplayDelay] = new TimeDelay(new CallChildWindowDelegate(CallChildWindowDelegate), CustomUserControls.SettingsOverviewControl, SingleTimeDelay.DisplayMode.Delay);
      _usercontrols[(int)CustomUserControls.DisplayLevel] = new TimeDelay(new CallChildWindowDelegate(CallChildWindowDelegate), CustomUserControls.SettingsOverviewControl, SingleTimeDelay.DisplayMode.Level);
      _usercontrols[(int)CustomUserControls.DisplayPhase] = new TimeDelay(new CallChildWindowDelegate(CallChildWindowDelegate), CustomUserControls.SettingsOverviewControl, SingleTimeDelay.DisplayMode.Phase);
      _usercontrols[(int)CustomUserControls.InputAdjustion] = new InputAdjustion(new CallChildWindowDelegate(CallChildWindowDelegate), CustomUserControls.SettingsOverviewControl);
    }
#endregion

#region Statusbar
    private void InitializeStatusBar() {
      status1.Items[(int)statusBarIndex.Copyright].Text = Resources.ResourceManager.GetString("lblCopyright");
      status1.Items[(int)statusBarIndex.Status].Text = Resources.ResourceManager.GetString("statusAmpDisconnected");
      status1.Items[(int)statusBarIndex.Preset].Text = "";
      status1.Items[(int)statusBarIndex.Status].ToolTipText = Resources.ResourceManager.GetString("ToolTip_ConnectionStatus");
      status1.Items[(int)statusBarIndex.Copyright].ToolTipText = Resources.ResourceManager.GetString("ToolTip_Copyright");
      status1.Items[(int)statusBarIndex.Preset].ToolTipText = Resources.ResourceManager.GetString("ToolTip_CurrentPreset");
    }
#endregion

    /// <summary>
    /// On the start screen it offers to close the app. Answering No ends the method, because the
    /// second check excludes StartControl. On other screens, FrontRearSelection,
    /// SettingsOverviewControl and InputAdjustion first close an open modal dialog if there is one.
    /// Otherwise the code goes to the screen returned by GetCallerDialog.
    /// </summary>
    private void HandleGoBackEvent() {
      if (_currentControl == CustomUserControls.StartControl) {
        //on this place only the close of the frmMain can be done
        string message = Resources.ResourceManager.GetString("CloseApp");
        string caption = Resources.ResourceManager.GetString("Question");
        if (MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes) {
          this.Close();
          // Stops here so no navigation runs after Close.
          return;
        }
      }


      if (_currentControl != CustomUserControls.Invalid && _currentControl != CustomUserControls.StartControl) {
        CustomUserControl control = _usercontrols[(int)_currentControl];
        if (control is FrontRearSelection) {
          FrontRearSelection frontRear = (FrontRearSelection)control;
          if (frontRear.ModalDlgShown()) {
            frontRear.CloseModalDlg();//close the dialog, which updates the preset first
          }
          else {
            this.CallChildWindowDelegate(control, control.GetCallerDialog());
          }
        }
        else if (control is SettingsOverviewControl) {
          SettingsOverviewControl overviewWnd = (SettingsOverviewControl)control;
          if (overviewWnd.ModalDlgShown()) {
            overviewWnd.CloseModalDlg();//close the dialog, which updates the preset first
          }
          else {
            this.CallChildWindowDelegate(control, control.GetCallerDialog());
          }
        }
        else if (control is InputAdjustion) {
          InputAdjustion inputAdjustion = (InputAdjustion)control;
          if (inputAdjustion.ModalDlgShown()) {
            inputAdjustion.CloseModalDlg();//close the dialog, which updates the preset first
          }
          else {
            this.CallChildWindowDelegate(control, control.GetCallerDialog());
          }
        }
        else {
          // The remaining screens run PopulateData before navigating away, which the three
          // dialog-hosting screens above do not.
          control.PopulateData();
          this.CallChildWindowDelegate(control, control.GetCallerDialog());
        }
      }
    }






    
  #endregion

  #region CustomUserControlCallBacks
    public void RestoreLastWindows(CustomUserControl sender) {
      // Falls back to StartControl if no previous screen is recorded.
      this.ShowControl(_lastControl == CustomUserControls.Invalid ? CustomUserControls.StartControl : _lastControl);
    }



    /// <summary>
    /// Moves to the screen given by control. When that screen is the start screen, the two
    /// normal-preset buttons get their default color and are enabled again. The summing buttons are
    /// not touched.
    /// </summary>
    public void CallChildWindowDelegate(CustomUserControl sender, CustomUserControls control) {

      //if main window has to be shown buttons on it should be presented in the standard form
      if (control == CustomUserControls.StartControl) {
        btnNIPresent1.BackColor = _oldColor;
        btnNIPresent2.BackColor = _oldColor;
        btnNIPresent1.Enabled = true;
        btnNIPresent2.Enabled = true;
      }


      // sender may be null. A preset other than Undefined is copied to the target screen before it
      // is shown.
      if (sender != null) {
        PresetDefinition preset = sender.GetPreset();
        if (preset != PresetDefinition.Undefined) {
          //child window takes over the preset of the window where it is called from
          _usercontrols[(int)control].SetPreset(preset);
        }
      }
      ShowControl(control);
    }
  #endregion

#region EventHandler
    //this can handle all clicks on buttons which should open the settings overview window.
    private void btnNIPresent1_Click(System.Object sender, System.EventArgs e) {
      // Choosing a normal preset disables the summing group.
      grpBoxSumInput.Enabled = false;
      // The change is sent only when the serial link is initialized and the device preset differs.
      // The preset is applied locally in every case, so this also works offline.
      if (SerialCom.IsInitialized() && !DataExchanger.IsPresetTheSame(PresetDefinition.NormalPreset1)) {
        //Send change to device
        DataExchanger.SendPresetChange(PresetDefinition.NormalPreset1, this);
      }
      SetPresetDefinition4AllControls(PresetDefinition.NormalPreset1);
      // Only the start screen moves on to the overview. On any other screen the preset changes in
      // place.
      if (_currentControl == CustomUserControls.StartControl) {
        ShowControl(CustomUserControls.SettingsOverviewControl);
      }

    }

    private void btnNIPresent2_Click(System.Object sender, System.EventArgs e) {
      // Same flow as btnNIPresent1_Click, for the second normal preset.
      grpBoxSumInput.Enabled = false;
      if (SerialCom.IsInitialized() && !DataExchanger.IsPresetTheSame(PresetDefinition.NormalPreset2)) {
        //Send change to device
        DataExchanger.SendPresetChange(PresetDefinition.NormalPreset2, this);
      }
      SetPresetDefinition4AllControls(PresetDefinition.NormalPreset2);
      if (_currentControl == CustomUserControls.StartControl) {
        ShowControl(CustomUserControls.SettingsOverviewControl);
      }
    }

    private void btnSIPresent1_Click(System.Object sender, System.EventArgs e) {
      // Asks only while the normal group is still enabled, with No as the default button.
      // Answering Yes disables that group. Either answer still applies the summing preset below.
      if (grpBoxNormalInput.Enabled &&
           MessageBox.Show(this, Resources.ResourceManager.GetString("QuestionSummingSelection"),
           Resources.ResourceManager.GetString("Question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
           == DialogResult.Yes) {
        grpBoxNormalInput.Enabled = false;
      }
      if (SerialCom.IsInitialized() && !DataExchanger.IsPresetTheSame(PresetDefinition.SummingPreset1)) {
        //Send change to device
        DataExchanger.SendPresetChange(PresetDefinition.SummingPreset1, this);
      }
      SetPresetDefinition4AllControls(PresetDefinition.SummingPreset1);
      if (_currentControl == CustomUserControls.StartControl) {
        ShowControl(CustomUserControls.SettingsOverviewControl);
      }
    }

    private void btnSIPresent2_Click(System.Object sender, System.EventArgs e) {
      // Same flow as btnSIPresent1_Click, for the second summing preset.
      if (grpBoxNormalInput.Enabled &&
           MessageBox.Show(this, Resources.ResourceManager.GetString("QuestionSummingSelection"),
           Resources.ResourceManager.GetString("Question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
           == DialogResult.Yes) {
        grpBoxNormalInput.Enabled = false;
      }
      if (SerialCom.IsInitialized() && !DataExchanger.IsPresetTheSame(PresetDefinition.SummingPreset2)) {
        //Send change to device
        DataExchanger.SendPresetChange(PresetDefinition.SummingPreset2, this);
      }
      SetPresetDefinition4AllControls(PresetDefinition.SummingPreset2);
      if (_currentControl == CustomUserControls.StartControl) {
        ShowControl(CustomUserControls.SettingsOverviewControl);
      }
    }


  #region handle closing and keyboard events
    private void frmMain_FormClosing(object sender, FormClosingEventArgs e) {
      // New delegate instances are used here. C# delegates compare equal when target and method
      // match, so these remove the handlers registered in the constructor.
      SerialCom.RemoveStatusAndPresetChangeHandler(new SetConnectionState(UpdateStatusBar), new ChangePreset(this.ChangePreset));
    }


    /// <summary>
    /// Alt shortcuts: C does nothing. D sends crossover data, or forwards to an open overview
    /// dialog. L offers to open the log folder, V shows the version, and B goes back.
    /// </summary>
    private void frmMain_KeyDown(object sender, KeyEventArgs e) {
      if (e.Alt) {
        switch (e.KeyCode) {
          case Keys.C://ALT+C
            break;
          case Keys.D://ALT+D
            // On any other screen Alt+D has no effect.
            if (_currentControl == CustomUserControls.CrossoverSettings) {//crossover control
              CrossoverSettings control = (CrossoverSettings)_usercontrols[(int)_currentControl];
              control.GetDataAndSend();
            }
            else if (_currentControl == CustomUserControls.SettingsOverviewControl) {//overview control
              SettingsOverviewControl control = (SettingsOverviewControl)_usercontrols[(int)_currentControl];
              if (control.ModalDlgShown()) {
                control.ForwardCtrlD2ModalDlg();
              }
            }
            break;
          case Keys.L://ALT+L
            HandleShowLogfileFolder();
            break;
          case Keys.V://ALT+V
            MessageBox.Show(Program._mainForm, Resources.ResourceManager.GetString("CurrentVersion") + Application.ProductVersion.ToString(),
              Resources.ResourceManager.GetString("Information"), MessageBoxButtons.OK);
            break;
          case Keys.B://ALT+B
            HandleGoBackEvent();
            break;
        }
      }
    }
  #endregion


    #region frmMain_Load
    private void frmMain_Load(object sender, EventArgs e) {
      // Registering on Load, not in the constructor, means PreFilterMessage only sees messages
      // once the form is loading.
      Application.AddMessageFilter(this);
    }
  #endregion

    /// <summary>
    /// Wired to both btnCopyto1 and btnCopyto1S. After confirmation it copies settings slot 1 into
    /// slot 0 and, only if the copy succeeded, sends all data to the device.
    /// </summary>
    private void btnCopyto1_Click(object sender, EventArgs e) {
      string sCopyto1 = Resources.ResourceManager.GetString("QuestionCopyto2");
      string sQuestion = Resources.ResourceManager.GetString("Question");
      if (MessageBox.Show(this, sCopyto1, sQuestion, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
        if (CopyData(1, 0)) {
          SendData2DSP();
        }
      }
    }

    /// <summary>
    /// Wired to both btnCopyto2 and btnCopyto2S. It copies slot 0 into slot 1, then sends.
    /// </summary>
    private void btnCopyto2_Click(object sender, EventArgs e) {
      string sCopyto2 = Resources.ResourceManager.GetString("QuestionCopyto1");
      string sQuestion = Resources.ResourceManager.GetString("Question");
      if (MessageBox.Show(this, sCopyto2, sQuestion, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
        if (CopyData(0, 1)) {
          SendData2DSP();
        }
      }
    }

    private void HandleShowLogfileFolder() {
      string sQuestion = Resources.ResourceManager.GetString("Question");
      string sCaption = Resources.ResourceManager.GetString("ShowLogFileFolder");

      if (MessageBox.Show(this, sCaption, sQuestion, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
        // Registry.GetValue returns the "c:\" default when the key exists but has no LogFilePath
        // value.
        String sLogPath = (String)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\BraletraAudio\\BraletraOne", "LogFilePath", "c:\\");

        System.Diagnostics.Process.Start("explorer.exe", sLogPath);
      }
    }


    /// <summary>
    /// Deep-copies one settings slot into another by round-tripping it through XmlSerializer. The
    /// target becomes a separate object that holds only what XML serialization carries. On any
    /// exception the error is logged and shown, the target slot is left unchanged, and false is
    /// returned.
    /// </summary>
    private bool CopyData(int source, int target) {
      bool success = false;
      string sError = "";
      try {
        System.Xml.Serialization.XmlSerializer mySerializer1 = new System.Xml.Serialization.XmlSerializer(typeof(DataSettingsOverview));
        //To write to a memory stream, create a MemoryStream object.
        System.IO.MemoryStream myWriter1 = new System.IO.MemoryStream();
        mySerializer1.Serialize(myWriter1, Program._dataSettingsOverview[source]);
        // A new stream over the written bytes starts at position 0, so Deserialize reads from the
        // beginning.
        System.IO.MemoryStream myReader1 = new System.IO.MemoryStream(myWriter1.ToArray());
        myWriter1.Close();
        System.Xml.Serialization.XmlSerializer mySerializer2 = new System.Xml.Serialization.XmlSerializer(typeof(DataSettingsOverview));
        // The target slot is replaced only after deserialization has succeeded.
        Program._dataSettingsOverview[target]=(DataSettingsOverview)mySerializer2.Deserialize(myReader1);
        myReader1.Close();
        success = true;
      }
      catch (Exception e) {
        Program.Log.Error("Failed to copy the data structs from one to the other preset!");
        Program.Log.Error(e);
        sError = Resources.ResourceManager.GetString("FailedToCopy");
        string sCaption = Resources.ResourceManager.GetString("Error");
        MessageBox.Show(this, sError, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      return success;
    }

    /// <summary>
    /// Sends all data to the device with a status window, like the No branch of StartDataSync, but
    /// without disabling the form.
    /// </summary>
    private void SendData2DSP() {
      // start send all data to device
      Program.Log.Info("Sending all data to the connected amp...");
      frmStatus statWnd = new frmStatus(this, Resources.ResourceManager.GetString("Done"));
      InitialDataExchange communication = new InitialDataExchange();
      communication.SendDataAsynchron(new SendStatusMessage(statWnd.SetMessageText), new SendProgress(statWnd.SetProgress), new SendMaxProgressValue(statWnd.SetMaxProgressLevel), new SignalEnd(statWnd.HandleEndSignal));
      if (statWnd.ShowIt() == DialogResult.No) {
        string sError = Resources.ResourceManager.GetString("FailedSendingAllData");
        string sCaption = Resources.ResourceManager.GetString("Error");
        MessageBox.Show(sError, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

  #endregion
  }
}

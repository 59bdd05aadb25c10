using System;
using System.IO;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using Braletra.Core.Helper;
using Braletra.Core.Helper.Delegates;
using Braletra.Core.Win32APIWrapper;
using Braletra.MelroVik.Communication;
using Braletra.MelroVik.DataStructs;
using Braletra.MelroVik.Properties;
using Lannotor.Core;
using Microsoft.Win32;

namespace Braletra.MelroVik
{
    static class Program
    {
        private const string RegistryKey = "HKEY_LOCAL_MACHINE\\Software\\BraletraAudio\\BraletraOne";

        /// <summary>
        /// The folder of the log files: the LogFilePath of the program's registry key, else the
        /// program's own folder.
        /// </summary>
        private static readonly string LogFolder = (string)Registry.GetValue(RegistryKey, "LogFilePath", null) ?? Application.StartupPath;

        public static Logger Log = new Logger("General", Path.Combine(LogFolder, "General.log"));
        public static Logger LogComm = new Logger("Communication", Path.Combine(LogFolder, "Communication.log"));
        public static Logger LogBiQ = new Logger("BiQuad", Path.Combine(LogFolder, "BiQuad.log"));

        public static frmMain _mainForm;

        /// <summary>
        /// The settings of the two presets; every caller indexes it with preset &amp; 1.
        /// </summary>
        public static DataSettingsOverview[] _dataSettingsOverview = new DataSettingsOverview[] { new DataSettingsOverview(), new DataSettingsOverview() };

        /// <summary>
        /// Set when the main window has closed; the port search thread ends then.
        /// </summary>
        public static volatile bool _stopThread;

        [STAThread]
        static void Main(string[] args)
        {
            if (Array.IndexOf(args, "/DISABLEDSPSEARCH") >= 0)
                SerialCom.RequestDisableComPortSearch();

            // The registry key is the installer's; a first start without one records the log folder
            // there, so that Alt+L finds it. A user who may not write the key starts without it.
            try
            {
                if (Registry.GetValue(RegistryKey, "LogFilePath", null) == null)
                    Registry.SetValue(RegistryKey, "LogFilePath", LogFolder);
            }
            catch (Exception ex) when (ex is SecurityException || ex is UnauthorizedAccessException)
            {
                Log.Info("The log folder could not be recorded in the registry.");
            }

            Log.Info("Starting the application...");
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Form splashForm = new Form();
            splashForm.FormBorderStyle = FormBorderStyle.None;
            splashForm.StartPosition = FormStartPosition.CenterScreen;
            splashForm.ShowInTaskbar = false;
            splashForm.BackgroundImage = Resources.StartPicture;
            splashForm.ClientSize = Resources.StartPicture.Size;
            SplashScreen splash = new SplashScreen(splashForm);
            splash.Show();

            _mainForm = new frmMain(new SignalEnd(splash.Close));

            Thread searchThread = new Thread(DataExchanger.GetComConfig);
            searchThread.IsBackground = true;
            searchThread.Start();

            Application.Run(_mainForm);
            _stopThread = true;
            Log.Info("Application closed.");
        }

        /// <summary>
        /// Called on the port search thread once the amplifier has answered: the main window runs
        /// its data sync on its own thread, through the message that its filter waits for.
        /// </summary>
        public static void RequestDataExchange()
        {
            _mainForm.BeginInvoke(new MethodInvoker(delegate
            {
                Message message = Message.Create(_mainForm.Handle, Win32APICalls.WM_USER + 1, IntPtr.Zero, IntPtr.Zero);
                _mainForm.PreFilterMessage(ref message);
            }));
        }

        /// <summary>
        /// Selects a preset as the main window's preset buttons do: the change goes to a connected
        /// amplifier that runs another preset, then every page shows the preset.
        /// </summary>
        public static void SetPreset4AllControls(PresetDefinition preset, Form sender)
        {
            if (SerialCom.IsInitialized() && !DataExchanger.IsPresetTheSame(preset))
                DataExchanger.SendPresetChange(preset, sender);
            _mainForm.SetPresetDefinition4AllControls(preset);
        }
    }
}

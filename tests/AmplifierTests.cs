using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using Braletra.Core.CustomControls;
using Braletra.Core.DataStructs.Base;
using Braletra.Core.Helper;
using Braletra.Core.Helper.Delegates;
using Braletra.Core.UserControls.Base;
using Braletra.MelroVik;
using Braletra.MelroVik.Communication;
using Braletra.MelroVik.DataStructs;
using Braletra.MelroVik.Properties;
using Braletra.MelroVik.UserControls;
using Softics.Core;
using Softics.Core.Encoding;
using Xunit;

namespace Braletra.Tests
{
    /// <summary>
    /// The program as Program.Main joins it, against the amplifier stand-in (stubs/start-amp.sh) on
    /// a /dev/ttyUSB device of this process, starting on preset 2: the main window runs on a UI
    /// thread of its own and the port search on another. The program's dialogs are answered as a
    /// user would: the sync question by clicking the button named next in Answers, or Offline when
    /// none is queued (the first connect's answer is Offline, which also ends the search, unless a
    /// subclass names another), every message box with Yes/OK. Seen keeps what was shown, in order.
    /// </summary>
    public class AmplifierFixture : IDisposable
    {
        public static readonly string Device = "/dev/ttyUSB" + (100 + Process.GetCurrentProcess().Id % 900);
        public readonly string StateFile = Path.Combine(Path.GetTempPath(), "amp-test-state-" + Process.GetCurrentProcess().Id);
        public readonly Queue<string> Answers = new Queue<string>();
        public readonly List<string> Seen = new List<string>();
        public readonly Process StandIn;
        public readonly Thread Search = new Thread(DataExchanger.GetComConfig) { IsBackground = true };
        private readonly Thread _ui;
        private readonly Thread _answerer;
        private volatile bool _closing;
        private bool _answering;

        public AmplifierFixture() : this("btnOffline")
        {
        }

        protected AmplifierFixture(string firstAnswer)
        {
            // The program's state as a new process has it: no callbacks of other tests' windows,
            // no stop request, no Offline choice, no amplifier yet.
            foreach (string field in new[] { "_OnStatusChanged", "_OnPresetChanged", "disableDSPsearch", "_isInitialized" })
                typeof(SerialCom).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, field.StartsWith("_On") ? null : (object)false);
            Program._stopThread = false;
            File.WriteAllText(StateFile, "preset 1\n");
            // One test run at a time has an amplifier: the lock is held until the stand-in ends.
            StandIn = Start("sh", string.Format("-c \"exec 9>/tmp/amp-tests.lock; flock 9; exec '{0}/stubs/start-amp.sh' {1} {2} 2>{2}.log\"", Root(), Device, StateFile), Device);
            ManualResetEvent shown = new ManualResetEvent(false);
            _ui = new Thread(() =>
            {
                Program._mainForm = new frmMain(null);
                Program._mainForm.Shown += (s, e) => shown.Set();
                Application.Run(Program._mainForm);
            });
            _ui.Start();
            shown.WaitOne(30000);
            _answerer = new Thread(() =>
            {
                while (!_closing)
                {
                    Thread.Sleep(100);
                    Program._mainForm.BeginInvoke(new MethodInvoker(AnswerDialogs));
                }
            }) { IsBackground = true };
            _answerer.Start();
            Answers.Enqueue(firstAnswer);
            Search.Start();
            WaitFor(() => Seen.Count >= 2, 30000);
        }

        public void Dispose()
        {
            try
            {
                _closing = true;
                _answerer.Join();
                Program._stopThread = true;
                // The program's dialogs are answered until none is open, and then the window closes.
                WaitFor(() =>
                {
                    if (!Program._mainForm.IsDisposed)
                        Ui(CloseWhenNoDialog);
                    return Program._mainForm.IsDisposed;
                }, 60000);
            }
            finally
            {
                // Also when the window never came up or a wait threw: the stand-in holds the test lock.
                bool ended = _ui.Join(10000);
                Search.Join(10000);
                Stop(StandIn);
                typeof(SerialCom).GetField("_isInitialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
                File.Delete(StateFile);
                File.Delete(StateFile + ".log");
                // A second UI thread on the display could hang the next fixture's: the run ends here.
                if (!ended)
                {
                    string message = "AmplifierFixture: the program window's UI thread still runs after Dispose.";
                    Console.Error.WriteLine(message);
                    Environment.FailFast(message);
                }
            }
        }

        /// <summary>
        /// A dialog is open while its ShowDialog runs, shown or hidden: a Close from inside its message
        /// loop would leave the UI thread's own loop running.
        /// </summary>
        private void CloseWhenNoDialog()
        {
            AnswerDialogs();
            if (Application.OpenForms.Cast<Form>().All(form => form == Program._mainForm || !form.Visible)
                && !new StackTrace().GetFrames().Any(frame => frame.GetMethod().Name == "ShowDialog"))
                Program._mainForm.Close();
        }

        private void AnswerDialogs()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (form.GetType().Name == "MessageBoxForm" && form.Visible && form.DialogResult == DialogResult.None)
                {
                    lock (Seen)
                        Seen.Add(form.Text);
                    form.DialogResult = DialogResult.Yes;
                }
                else if (form is frmSyncDirectionQuestion && form.Visible && !_answering)
                {
                    string button;
                    lock (Seen)
                    {
                        Seen.Add("? " + Status(0) + " | " + Status(2));
                        button = Answers.Count > 0 ? Answers.Dequeue() : "btnOffline";
                    }
                    _answering = true;
                    ((Button)form.Controls.Find(button, true)[0]).PerformClick();
                    _answering = false;
                }
            }
        }

        /// <summary>
        /// Runs the program's data sync as SerialCom requests it once connected, answers its
        /// question with the given button and returns the captions of the boxes shown after it.
        /// </summary>
        public List<string> Sync(string button)
        {
            int seen;
            lock (Seen)
            {
                seen = Seen.Count;
                Answers.Enqueue(button);
            }
            Program.RequestDataExchange();
            string information = Resources.ResourceManager.GetString("Information");
            WaitFor(() => Seen.Skip(seen).Contains(information), 300000);
            Thread.Sleep(500);
            Ui(() => { });
            lock (Seen)
                return Seen.Skip(seen + 1).ToList();
        }

        public void Ui(MethodInvoker action)
        {
            Program._mainForm.Invoke(action);
        }

        /// <summary>
        /// The text of the main window's status bar item.
        /// </summary>
        public string Status(int item)
        {
            string text = null;
            Ui(() => text = ((StatusStrip)Program._mainForm.Controls.Find("status1", true)[0]).Items[item].Text);
            return text;
        }

        /// <summary>
        /// The stand-in's state file: "preset" and one entry per value held ("P0 delay 001", by
        /// settings set, preset &amp; 1).
        /// </summary>
        public Dictionary<string, string> State()
        {
            return File.ReadAllLines(StateFile).Select(line => line.Split(' ')).ToDictionary(f => string.Join(" ", f, 0, f.Length - 1), f => f[f.Length - 1]);
        }

        public static Process Start(string file, string arguments, string link)
        {
            Process process = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false });
            WaitFor(() => File.Exists(link), 600000); // the first start builds the stand-in
            return process;
        }

        public static void Stop(Process process)
        {
            Process.Start("kill", process.Id.ToString()).WaitForExit();
            process.WaitForExit(5000);
        }

        public static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            for (DateTime end = DateTime.Now.AddMilliseconds(milliseconds); !condition() && DateTime.Now < end; )
                Thread.Sleep(100);
            return condition();
        }

        public static string Root()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Braletra.slnx")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }
    }

    /// <summary>
    /// The program against the amplifier stand-in: connect, offline, both syncs, preset change and
    /// the changes of the graphic EQ, delay, level and phase pages.
    /// </summary>
    public class AmplifierTests : IClassFixture<AmplifierFixture>
    {
        private readonly AmplifierFixture _amp;

        public AmplifierTests(AmplifierFixture amp)
        {
            _amp = amp;
        }

        [Fact]
        public void SearchFindsTheAmplifierAndShowsItsPreset()
        {
            string connected = string.Format(Resources.ResourceManager.GetString("statusAmpConnected"), AmplifierFixture.Device);
            string preset = string.Format(Resources.ResourceManager.GetString("statusAmpPresetSelection"), "2");
            Assert.Equal("? " + connected + " | " + preset, _amp.Seen.FirstOrDefault());
        }

        [Fact]
        public void OfflineEndsThePortSearch()
        {
            // The first connect's sync question was answered Offline.
            Assert.Equal(Resources.ResourceManager.GetString("Warning"), _amp.Seen[1]);
            Assert.Equal(Resources.ResourceManager.GetString("OfflineMode"), _amp.Status(0));
            Assert.True(_amp.Search.Join(10000));
            Assert.Single(File.ReadAllLines(_amp.StateFile + ".log"), line => line.Contains("<- 80 "));
        }

        [Fact]
        public void SettingsSentToTheAmplifierComeBackTheSame()
        {
            for (int p = 0; p < 2; p++)
            {
                DataSettingsOverview settings = Program._dataSettingsOverview[p] = new DataSettingsOverview();
                settings.timeDelay.frontLeft = 100 + p;
                settings.timeDelay.rearRight = 400 + p;
                settings.gainLevel.rearLeft = 30 + p;
                settings.phaseShift.PhaseShift = 5 + 5 * p;
                settings.GraphicEQs.FrontRearSelection[1].LeftRightChannels[1].EQList[7].fGain = -4 - p;
                settings.inputAdjusting._eqSettings[2].fGain = 3 + p;
            }
            string[] sent = Program._dataSettingsOverview.Select(Xml).ToArray();

            Assert.Equal(new[] { Resources.ResourceManager.GetString("Question"), Resources.ResourceManager.GetString("Information") }, _amp.Sync("btn2Amp"));
            Assert.Equal("0191", _amp.State()["P1 delay 004"]);
            Assert.Equal("1E", _amp.State()["P0 level 007"]);

            Program._dataSettingsOverview[0] = new DataSettingsOverview();
            Program._dataSettingsOverview[1] = new DataSettingsOverview();
            Assert.Equal(new[] { Resources.ResourceManager.GetString("Information") }, _amp.Sync("btn2App"));
            Assert.Equal(sent, Program._dataSettingsOverview.Select(Xml).ToArray());
        }

        [Fact]
        public void PresetButtonSwitchesTheAmplifier()
        {
            PresetDefinition target = DataExchanger.GetPreset() == PresetDefinition.NormalPreset1 ? PresetDefinition.NormalPreset2 : PresetDefinition.NormalPreset1;
            string button = target == PresetDefinition.NormalPreset1 ? "btnNIPresent1" : "btnNIPresent2";
            _amp.Ui(() => ((Button)Program._mainForm.Controls.Find(button, true)[0]).PerformClick());

            Assert.Equal(target, DataExchanger.GetPreset());
            Assert.Equal(((int)target).ToString(), _amp.State()["preset"]);
        }

        /// <summary>
        /// Runs test with a SerialCom on one end of a serial line of this test and the amplifier's
        /// end of it opened.
        /// </summary>
        private static void OnTestLine(Action<SerialCom, SerialPortEx> test)
        {
            string ampEnd = Path.Combine(Path.GetTempPath(), "amp-test-end");
            Process pair = AmplifierFixture.Start("socat", "pty,raw,echo=0,link=/dev/ttyUSB8 pty,raw,echo=0,link=" + ampEnd, ampEnd);
            SerialPortEx amp = new SerialPortEx { PortName = ampEnd, ReadTimeout = 3000 };
            SerialCom com = new SerialCom();
            try
            {
                Assert.True((bool)typeof(SerialCom).GetMethod("InitializePort", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(com, new object[] { "/dev/ttyUSB8" }));
                amp.Open();
                test(com, amp);
            }
            finally
            {
                amp.Close();
                ((SerialPortEx)typeof(SerialCom).GetField("_comPort", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(com)).Close();
                AmplifierFixture.Stop(pair);
            }
        }

        [Fact]
        public void ReplyWithAWrongCheckByteIsNotTaken()
        {
            OnTestLine((com, amp) =>
            {
                byte[] reply = { 0x81, 0x6D, 0x6F, 0x73, 0x63, 0x6F, 0x6E, 0x69, 1, 20, 0, 0x0D, 0 };
                byte check = ByteEncoder.SimpleCheck(reply, 12);

                reply[12] = (byte)(check + 1);
                Assert.False(Identify(com, amp, reply));
                Assert.Equal(0, com.GetFirmwareVersion());

                reply[12] = check;
                Assert.True(Identify(com, amp, reply));
                Assert.Equal(1.02, com.GetFirmwareVersion(), 3);
            });
        }

        /// <summary>
        /// The sync of the sync question (AMP writes, APP reads) against an amplifier that answers
        /// as the stand-in does, but leaves the first frame with the given command unanswered: the
        /// sync ends as failed, and nothing after that frame is written or read but preset changes.
        /// </summary>
        [Theory]
        [InlineData(false, 0x67)] // the first level write
        [InlineData(true, 0x70)] // the first phase read
        public void UnansweredFrameEndsTheSyncAsFailed(bool read, int command)
        {
            Type standIn = Assembly.LoadFrom(Path.Combine(AmplifierFixture.Root(), "stubs/AmpStandIn/bin/Debug/AmpStandIn.exe")).GetType("AmpStandIn.Program");
            MethodInfo frameLength = standIn.GetMethod("FrameLength", BindingFlags.NonPublic | BindingFlags.Static);
            MethodInfo answer = standIn.GetMethod("Answer", BindingFlags.NonPublic | BindingFlags.Static);
            FieldInfo myCom = typeof(DataExchanger).GetField("_myCom", BindingFlags.NonPublic | BindingFlags.Static);
            object programCom = myCom.GetValue(null);
            List<byte> commands = new List<byte>();
            OnTestLine((com, amp) =>
            {
                int end = -1;
                ManualResetEvent ended = new ManualResetEvent(false);
                SignalEnd signalEnd = code => { end = code; ended.Set(); };
                myCom.SetValue(null, com);
                try
                {
                    if (read)
                        new InitialDataExchange().GetDataAsynchron(null, null, null, signalEnd);
                    else
                        new InitialDataExchange().SendDataAsynchron(null, null, null, signalEnd);
                    amp.ReadTimeout = 100;
                    List<byte> pending = new List<byte>();
                    byte[] buffer = new byte[64];
                    while (!ended.WaitOne(0))
                    {
                        try
                        {
                            pending.AddRange(buffer.Take(amp.Read(buffer, 0, buffer.Length)));
                        }
                        catch (TimeoutException)
                        {
                        }
                        int length;
                        while (pending.Count >= 3 && (length = (int)frameLength.Invoke(null, new object[] { pending })) <= pending.Count)
                        {
                            byte[] frame = pending.GetRange(0, length).ToArray();
                            pending.RemoveRange(0, length);
                            commands.Add(frame[0]);
                            if (frame[0] == command && commands.Count(c => c == command) == 1)
                                continue;
                            byte[] reply = (byte[])answer.Invoke(null, new object[] { frame });
                            amp.Write(reply, 0, reply.Length);
                        }
                    }
                }
                finally
                {
                    myCom.SetValue(null, programCom);
                }
                Assert.Equal(1, end);
            });
            Assert.Equal(new byte[] { (byte)command }, commands.Where(c => c != 0x50));
        }

        /// <summary>
        /// SerialCom sends its identification; the test, at the amplifier's end, answers with reply.
        /// </summary>
        private static bool Identify(SerialCom com, SerialPortEx amp, byte[] reply)
        {
            Task<bool> identified = Task.Run(() => com.SendIdentification());
            byte[] frame = new byte[10];
            for (int read = 0; read < frame.Length; )
                read += amp.Read(frame, read, frame.Length - read);
            amp.Write(reply, 0, reply.Length);
            return identified.Result;
        }

        [Fact]
        public void GraphicEQBandChangeReachesTheAmplifier()
        {
            int preset = 0;
            float before = 0;
            _amp.Ui(() =>
            {
                // As the Front button of the graphic EQ page opens its dialog.
                Program._mainForm.SetPresetDefinition4AllControls(DataExchanger.GetPreset());
                FrontRearSelection page = (FrontRearSelection)Program._mainForm.GetSpecificUserControl(CustomUserControls.FrontRearSelectionGraphicEQ);
                frmEQ front = (frmEQ)typeof(FrontRearSelection).GetField("_myDialogFront", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
                preset = (int)page.GetPreset();
                front.SetPreset(page.GetPreset());
                front.DePopulateData();
                before = Program._dataSettingsOverview[preset & 1].GraphicEQs.FrontRearSelection[0].LeftRightChannels[0].EQList[3].fGain;
                object bands = typeof(frmEQ).GetField("_EQ", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(front);
                ((SingleEQ[])bands.GetType().GetField("Left").GetValue(bands))[3].ChangeValue(ValueSet.Decrease);
            });

            DataSingleEQ band = Program._dataSettingsOverview[preset & 1].GraphicEQs.FrontRearSelection[0].LeftRightChannels[0].EQList[3];
            string raw = _amp.State()["P" + (preset & 1) + " filter 020"];
            DataSingleBiQuad held = new BiQuadCalculator(Program.LogBiQ).CalculateBiquadsFromRealValues(Enumerable.Range(0, 9).Select(i => Convert.ToByte(raw.Substring(2 * i, 2), 16)).ToArray());
            Assert.Equal(before - 1, band.fGain);
            Assert.Equal(band.fGain, held.fGain);
            Assert.Equal(band.iFrequence, held.iFrequence);
        }

        [Fact]
        public void DelayChangeReachesTheAmplifier()
        {
            int preset = ChangeFrontLeft(CustomUserControls.DisplayDelay, ValueSet.Increase);
            Assert.Equal(Program._dataSettingsOverview[preset & 1].timeDelay.frontLeft.ToString("X4"), _amp.State()["P" + (preset & 1) + " delay 001"]);
        }

        [Fact]
        public void LevelChangeReachesTheAmplifier()
        {
            int preset = ChangeFrontLeft(CustomUserControls.DisplayLevel, ValueSet.Decrease);
            Assert.Equal(Program._dataSettingsOverview[preset & 1].gainLevel.frontLeft.ToString("X2"), _amp.State()["P" + (preset & 1) + " level 005"]);
        }

        [Fact]
        public void PhaseChangeReachesTheAmplifier()
        {
            bool inverted = (Program._dataSettingsOverview[(int)DataExchanger.GetPreset() & 1].phaseShift.PhaseShift & 1) != 0;
            int preset = ChangeFrontLeft(CustomUserControls.DisplayPhase, inverted ? ValueSet.Decrease : ValueSet.Increase);
            int phase = Program._dataSettingsOverview[preset & 1].phaseShift.PhaseShift;
            Assert.Equal(inverted ? 0 : 1, phase & 1);
            Assert.Equal(phase.ToString("X2"), _amp.State()["P" + (preset & 1) + " phase 000"]);
        }

        /// <summary>
        /// Opens the page on the amplifier's preset as the overview does and moves its front left
        /// channel one step; returns the page's preset. The value held before must change.
        /// </summary>
        private int ChangeFrontLeft(CustomUserControls pageId, ValueSet step)
        {
            int preset = 0;
            Dictionary<string, string> before = _amp.State();
            _amp.Ui(() =>
            {
                Program._mainForm.SetPresetDefinition4AllControls(DataExchanger.GetPreset());
                Program._mainForm.ShowControl(pageId);
                TimeDelay page = (TimeDelay)Program._mainForm.GetSpecificUserControl(pageId);
                preset = (int)page.GetPreset();
                ((SingleTimeDelay[])typeof(TimeDelay).GetField("_delays", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page))[0].ChangeValue(step);
                Program._mainForm.ShowControl(CustomUserControls.StartControl);
            });
            Assert.NotEqual(before.OrderBy(e => e.Key), _amp.State().OrderBy(e => e.Key));
            return preset;
        }

        /// <summary>
        /// The settings as a file holds them, without the component numbers, which a read sets.
        /// </summary>
        private static string Xml(DataSettingsOverview settings)
        {
            StringWriter writer = new StringWriter();
            new XmlSerializer(typeof(DataSettingsOverview)).Serialize(writer, settings);
            return Regex.Replace(writer.ToString(), "<_componentIndex>.*</_componentIndex>", "");
        }
    }

    public sealed class SearchingAmplifierFixture : AmplifierFixture
    {
        /// <summary>
        /// The first connect's sync question is answered AMP, so the port search goes on.
        /// </summary>
        public SearchingAmplifierFixture() : base("btn2Amp")
        {
        }
    }

    /// <summary>
    /// Connection loss: the stand-in stops answering and answers again.
    /// </summary>
    public class ConnectionLossTests : IClassFixture<SearchingAmplifierFixture>
    {
        private readonly SearchingAmplifierFixture _amp;

        public ConnectionLossTests(SearchingAmplifierFixture amp)
        {
            _amp = amp;
        }

        [Fact]
        public void LostAmplifierIsReportedAndFoundAgain()
        {
            string connected = string.Format(Resources.ResourceManager.GetString("statusAmpConnected"), AmplifierFixture.Device);
            string disconnected = string.Format(Resources.ResourceManager.GetString("statusAmpDisconnected"), AmplifierFixture.Device);
            Assert.True(AmplifierFixture.WaitFor(() => _amp.Seen.Contains(Resources.ResourceManager.GetString("Information")), 300000));
            Assert.Equal(connected, _amp.Status(0));
            int seen;
            lock (_amp.Seen)
            {
                seen = _amp.Seen.Count;
                _amp.Answers.Enqueue("btnOffline");
            }

            // The stand-in's serial link stops: what the program sends waits unanswered.
            Process.Start("kill", "-STOP " + _amp.StandIn.Id).WaitForExit();
            try
            {
                Assert.True(AmplifierFixture.WaitFor(() => _amp.Status(0) == disconnected, 60000));
            }
            finally
            {
                Process.Start("kill", "-CONT " + _amp.StandIn.Id).WaitForExit();
            }
            Assert.True(AmplifierFixture.WaitFor(() => _amp.Seen.Skip(seen).Any(s => s.StartsWith("? " + connected + " | ")), 30000));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Braletra.Core.DataStructs.Base;
using Braletra.Core.Helper;
using Braletra.MelroVik;
using Braletra.MelroVik.Properties;
using Braletra.MelroVik.UserControls;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using Xunit;

namespace Braletra.Tests
{
    /// <summary>
    /// The crossover screen, CrossoverSettings with its four SingleCrossover, and the two
    /// stages that DataExchanger.SendCrossovers works out for each crossover. Without an amplifier
    /// the program logs each stage as it calculates it and each frame as it tries to send it.
    /// </summary>
    public class CrossoverTests
    {
        private static T Box<T>(SingleCrossover editor, string name) where T : Control
        {
            return (T)editor.Controls[name];
        }

        /// <summary>
        /// Runs send as the program does while it searches for the amplifier (a SerialCom with no
        /// port yet) and returns the log messages written meanwhile.
        /// </summary>
        private static List<string> Logged(Action send)
        {
            EQDetailTests.WhileSearching();
            Hierarchy logs = (Hierarchy)log4net.LogManager.GetRepository(typeof(Lannotor.Core.Logger).Assembly);
            MemoryAppender logged = new MemoryAppender();
            Assert.NotNull(Program.LogBiQ); // the program's loggers exist before the appender goes on
            foreach (Logger logger in logs.GetCurrentLoggers().Cast<Logger>())
                logger.AddAppender(logged);
            try
            {
                send();
            }
            finally
            {
                foreach (Logger logger in logs.GetCurrentLoggers().Cast<Logger>())
                    logger.RemoveAppender(logged);
            }
            return logged.GetEvents().Select(e => e.RenderedMessage).ToList();
        }

        /// <summary>
        /// While it is on Application.Idle, answers every message box shown with OK and keeps its
        /// caption in boxes.
        /// </summary>
        internal static EventHandler Answer(List<string> boxes)
        {
            return (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible && f.DialogResult == DialogResult.None).ToArray())
                {
                    boxes.Add(box.Text);
                    box.DialogResult = DialogResult.OK;
                }
            };
        }

        [Fact]
        public void NewScreenLeavesTheStoredCrossoversAsTheyAre()
        {
            // Before any preset is chosen the screen shows the Undefined preset's slot, 1.
            DataSingleBiQuad stored = Program._dataSettingsOverview[1].crossOvers.crossoverList[0];
            stored.enabled = true;
            stored.slewRate = DataSingleBiQuad.SlewRate.R_12dB;
            using (new CrossoverSettings(null, CustomUserControls.SettingsOverviewControl))
            {
                Assert.True(stored.enabled);
                Assert.Equal(DataSingleBiQuad.SlewRate.R_12dB, stored.slewRate);
            }
        }

        [Fact]
        public void CrossoverEnteredOnTheScreenIsStoredAndSentWithItsTwoStages()
        {
            List<string> boxes = new List<string>();
            // "send data" asks first (OK) and then reports the result (OK).
            EventHandler answer = Answer(boxes);

            List<string> logged;
            using (CrossoverSettings screen = new CrossoverSettings(null, CustomUserControls.SettingsOverviewControl))
            {
                screen.SetPreset(PresetDefinition.NormalPreset1);
                screen.DePopulateData();
                SingleCrossover third = (SingleCrossover)screen.Controls["singleCrossover3"];
                Box<CheckBox>(third, "chkEnable").Checked = true;
                Box<ComboBox>(third, "cmbType").SelectedIndex = 1; // Low Pass
                Box<TextBox>(third, "txtFC").Text = "120";
                Box<ComboBox>(third, "cmbSlewRate").SelectedIndex = 3; // 24 dB
                Box<ComboBox>(third, "cmbQ").SelectedIndex = 3; // Butterworth

                Application.Idle += answer;
                try
                {
                    logged = Logged(screen.GetDataAndSend);
                }
                finally
                {
                    Application.Idle -= answer;
                }
            }

            DataSingleBiQuad stored = Program._dataSettingsOverview[0].crossOvers.crossoverList[2];
            Assert.True(stored.enabled);
            Assert.Equal(DataSingleBiQuad.FilterType.LowPass, stored.filterType);
            Assert.Equal(120, stored.iFrequence);
            Assert.Equal(DataSingleBiQuad.SlewRate.R_24dB, stored.slewRate);
            Assert.Equal(DataSingleBiQuad.QSelection.Q_2_30, stored.qSelection);
            Assert.Equal(Math.Sqrt(0.5), stored.dQ);

            // Crossover 3 goes out as components 13 and 14: a fourth-order Butterworth low pass.
            List<string> stages = logged.Where(m => m.StartsWith("Calculating values for filter=")).ToList();
            Assert.Equal("Calculating values for filter=Lowpass, Gain=0, Frequence=120 and Q=1.3065", stages[4]);
            Assert.Equal("Calculating values for filter=Lowpass, Gain=0, Frequence=120 and Q=0.541", stages[5]);
            Assert.Contains(logged, m => m.Contains("Component Number: 13"));
            Assert.Equal(new[] { Resources.Question, Resources.Error }, boxes);

            // Coming back to the screen shows the crossover as entered.
            using (CrossoverSettings screen = new CrossoverSettings(null, CustomUserControls.SettingsOverviewControl))
            {
                screen.SetPreset(PresetDefinition.NormalPreset1);
                screen.DePopulateData();
                SingleCrossover third = (SingleCrossover)screen.Controls["singleCrossover3"];
                Assert.Equal(new object[] { true, 1, "120", 3, 3, "0.707" },
                             new object[] { Box<CheckBox>(third, "chkEnable").Checked, Box<ComboBox>(third, "cmbType").SelectedIndex, Box<TextBox>(third, "txtFC").Text,
                                            Box<ComboBox>(third, "cmbSlewRate").SelectedIndex, Box<ComboBox>(third, "cmbQ").SelectedIndex, Box<TextBox>(third, "txtQ").Text });
            }
        }

        [Theory]
        [InlineData(DataSingleBiQuad.FilterType.LowPass, DataSingleBiQuad.SlewRate.R_6dB, DataSingleBiQuad.QSelection.Manual, "Lowpass, Gain=0, Frequence=0 and Q=0", "Lowpass6DB, Gain=0, Frequence=1000 and Q=0.9")]
        [InlineData(DataSingleBiQuad.FilterType.HighPass, DataSingleBiQuad.SlewRate.R_12dB, DataSingleBiQuad.QSelection.Manual, "Highpass, Gain=0, Frequence=1000 and Q=0.9", "Highpass, Gain=0, Frequence=0 and Q=0")]
        [InlineData(DataSingleBiQuad.FilterType.HighPass, DataSingleBiQuad.SlewRate.R_18dB, DataSingleBiQuad.QSelection.Manual, "Highpass, Gain=0, Frequence=1000 and Q=0.9", "Highpass6DB, Gain=0, Frequence=1000 and Q=0.9")]
        [InlineData(DataSingleBiQuad.FilterType.HighPass, DataSingleBiQuad.SlewRate.R_24dB, DataSingleBiQuad.QSelection.Manual, "Highpass, Gain=0, Frequence=1000 and Q=0.9", "Highpass, Gain=0, Frequence=1000 and Q=0.9")]
        [InlineData(DataSingleBiQuad.FilterType.HighPass, DataSingleBiQuad.SlewRate.R_24dB, DataSingleBiQuad.QSelection.Q_2_30, "Highpass, Gain=0, Frequence=1000 and Q=1.3065", "Highpass, Gain=0, Frequence=1000 and Q=0.541")]
        public void EachSlopeGoesOutAsTwoStages(DataSingleBiQuad.FilterType type, DataSingleBiQuad.SlewRate slope, DataSingleBiQuad.QSelection q, string first, string second)
        {
            // The first stage is sent disabled for 6 dB and the second for 12 dB; 6 and 18 dB end
            // in a first-order stage; a Butterworth 24 dB slope splits its Q.
            Program._dataSettingsOverview[0].crossOvers.crossoverList[0] = new DataSingleBiQuad
            {
                enabled = true, filterType = type, slewRate = slope, qSelection = q, iFrequence = 1000,
                dQ = q == DataSingleBiQuad.QSelection.Manual ? 0.9 : BiQuadCalculator.GetQFactor(q)
            };

            List<string> stages = Logged(() => DataExchanger.SendCrossovers(PresetDefinition.NormalPreset1)).Where(m => m.StartsWith("Calculating values for filter=")).ToList();

            Assert.Equal(new[] { "Calculating values for filter=" + first, "Calculating values for filter=" + second }, stages.Take(2));
        }
    }
}

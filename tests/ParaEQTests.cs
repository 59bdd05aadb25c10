/*
 * Tests that settings typed into the parametric EQ dialog come back out as stored filter data. The
 * first test drives the dialog's third SingleParaEQ through its child controls, captures the
 * program's log output, and then reads the shared settings. The other two tests use a lone
 * SingleParaEQ: one checks how the bandwidth box and Q convert into each other, the other checks
 * what a disabled filter reports. A notch's Q is its centre frequency divided by the bandwidth.
 */
using System.Linq;
using System.Windows.Forms;
using Braletra.Core.DataStructs.Base;
using Braletra.MelroVik;
using Braletra.MelroVik.UserControls;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using Xunit;

namespace Braletra.Tests
{
    /// <summary>
    /// The parametric EQ (expert filters) dialog, frmParaEQ with its eight SingleParaEQ.
    /// </summary>
    public class ParaEQTests
    {
        /// <summary>
        /// Looks up a child control of the editor by its designer name and casts it, so a renamed
        /// control fails here with a cast or null error.
        /// </summary>
        private static T Box<T>(SingleParaEQ editor, string name) where T : Control
        {
            return (T)editor.Controls[name];
        }

        [Fact]
        public void NotchEnteredInTheDialogIsStoredAndSent()
        {
            // The shared setup from EQDetailTests runs first, before the dialog or the test reads
            // Program._dataSettingsOverview.
            EQDetailTests.WhileSearching();
            // Takes the log repository of the assembly that holds Lannotor.Core.Logger. The
            // in-memory appender added below collects every event that the repository's loggers
            // write.
            Hierarchy logs = (Hierarchy)log4net.LogManager.GetRepository(typeof(Lannotor.Core.Logger).Assembly);
            MemoryAppender sent = new MemoryAppender();
            Assert.NotNull(Program.LogBiQ); // the program's loggers exist before the appender goes on
            // The appender goes on every logger that exists now, so the calculation message is
            // caught whichever logger writes it.
            foreach (Logger logger in logs.GetCurrentLoggers().Cast<Logger>())
                logger.AddAppender(sent);

            using (frmParaEQ dialog = new frmParaEQ())
            {
                dialog.SetPreset(PresetDefinition.NormalPreset2);
                dialog.DePopulateData();
                SingleParaEQ third = (SingleParaEQ)dialog.Controls["singleParaEQ3"];
                Box<CheckBox>(third, "chkEnable").Checked = true;
                Box<ComboBox>(third, "cmbType").SelectedIndex = 2; // Notch
                Box<TextBox>(third, "txtFC").Text = "1000";
                TextBox bw = Box<TextBox>(third, "txtBW");
                bw.Text = "40";
                // Pressing Return in the bandwidth box commits the edited values. The stored
                // filter and the log line checked below both come from this step.
                third.OnProcessKeys(bw, Keys.Return);
            }
            // The appender comes off again once the dialog is gone, so later tests don't keep
            // writing into it.
            foreach (Logger logger in logs.GetCurrentLoggers().Cast<Logger>())
                logger.RemoveAppender(sent);

            // The low bit of the preset's value picks the settings entry, and FilterList[2] is the
            // third filter, matching singleParaEQ3.
            DataSingleBiQuad stored = Program._dataSettingsOverview[(int)PresetDefinition.NormalPreset2 & 1].ExpertFilters.FilterList[2];
            Assert.True(stored.enabled);
            Assert.Equal(DataSingleBiQuad.FilterType.Notch, stored.filterType);
            Assert.Equal(1000, stored.iFrequence);
            // The Q follows from the typed values: 1000 Hz over a 40 Hz bandwidth gives 25.
            Assert.Equal(25.0, stored.dQ);
            Assert.Equal(78, stored._componentIndex);
            Assert.Contains("Calculating values for filter=Notch, Gain=0, Frequence=1000 and Q=25", string.Join("|", sent.GetEvents().Select(e => e.RenderedMessage)));
        }

        [Fact]
        public void NotchQIsFrequencyOverBandwidthAndKeepsItsBandwidthOnReopening()
        {
            using (SingleParaEQ editor = new SingleParaEQ())
            {
                editor.SetData(new DataSingleBiQuad { enabled = true, filterType = DataSingleBiQuad.FilterType.Notch, iFrequence = 1000, dQ = 14.286 });
                // For a notch, the bandwidth shown is the frequency over Q: 1000 / 14.286 is about
                // 69.998, which displays as 70.
                Assert.Equal("70", Box<TextBox>(editor, "txtBW").Text);

                DataSingleBiQuad data = new DataSingleBiQuad();
                editor.GetData(ref data);
                Assert.Equal(14.286, data.dQ); // round(1000 / 70, 3)
            }
        }

        [Fact]
        public void DisabledFilterGoesOutAsAnEmptyAllPassWithItsComponent()
        {
            using (SingleParaEQ editor = new SingleParaEQ())
            {
                // The component given here has to survive into the data that GetData returns, even
                // when the filter is switched off.
                editor.SetComponentNumberAndIndex(151, 1);
                editor.SetData(new DataSingleBiQuad { enabled = true, filterType = DataSingleBiQuad.FilterType.HighPass, slewRate = DataSingleBiQuad.SlewRate.dB12, iFrequence = 80, dQ = 0.7 });
                // Unchecking the filter also disables its entry boxes. The frequency box stands
                // for them all here.
                Box<CheckBox>(editor, "chkEnable").Checked = false;
                Assert.False(Box<TextBox>(editor, "txtFC").Enabled);

                DataSingleBiQuad data = new DataSingleBiQuad();
                editor.GetData(ref data);
                Assert.False(data.enabled);
                // A disabled filter comes back as an all-pass with slew rate, frequency, Q and
                // gain all cleared. Only its component index is kept.
                Assert.Equal(DataSingleBiQuad.FilterType.AllPass, data.filterType);
                Assert.Equal(DataSingleBiQuad.SlewRate.Not_Used, data.slewRate);
                Assert.Equal(0, data.iFrequence);
                Assert.Equal(0.0, data.dQ);
                Assert.Equal(0f, data.fGain);
                Assert.Equal(151, data._componentIndex);
            }
        }
    }
}

/*
 * Drives the input adjustment screen of a summing preset. Moving one band lowers its stored gain
 * by 1 dB and logs both the coefficient calculation and the component number. The level sliders
 * that Load adds change only their own value and leave the stored bands as they were.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Braletra.Core.CustomControls;
using Braletra.Core.DataStructs.Base;
using Braletra.Core.UserControls.Base;
using Braletra.MelroVik;
using Braletra.MelroVik.UserControls;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using Xunit;

namespace Braletra.Tests
{
    /// <summary>
    /// The input adjustment screen of the summing presets, InputAdjustion with its ten bands.
    /// </summary>
    public class InputAdjustionTests
    {
        [Fact]
        public void BandMovedOnTheScreenIsStoredAndSentAsItsInputFilter()
        {
            EQDetailTests.WhileSearching();
            // The log4net repository of the assembly holding Lannotor.Core.Logger; its messages
            // are the only view the test has of what goes out.
            Hierarchy logs = (Hierarchy)log4net.LogManager.GetRepository(typeof(Lannotor.Core.Logger).Assembly);
            MemoryAppender sent = new MemoryAppender();
            Assert.NotNull(Program.LogBiQ); // the program's loggers exist before the appender goes on

            float before;
            using (InputAdjustion screen = new InputAdjustion(null, CustomUserControls.SettingsOverviewControl))
            {
                screen.SetPreset(PresetDefinition.SummingPreset2);
                screen.DePopulateData();
                // Read after DePopulateData, so the baseline is the value the screen was filled
                // with; index 3 matches column 3 of the first row.
                before = Program._dataSettingsOverview[1].inputAdjusting._eqSettings[3].fGain;
                TableLayoutPanel bands = (TableLayoutPanel)screen.Controls["tPanel"];
                SingleEQ band = (SingleEQ)bands.GetControlFromPosition(3, 0);

                // The appender is attached only around the change, so only that step's messages
                // are captured; it reaches only loggers that already exist, which is why their
                // presence is asserted first.
                foreach (Logger logger in logs.GetCurrentLoggers().Cast<Logger>())
                    logger.AddAppender(sent);
                band.ChangeValue(ValueSet.Decrease); // one dB down
                foreach (Logger logger in logs.GetCurrentLoggers().Cast<Logger>())
                    logger.RemoveAppender(sent);
            }

            // Masking with 1 picks one of the two stored presets; comparing with before relies on
            // this being the same index 1 it was read from.
            DataSingleEQ stored = Program._dataSettingsOverview[(int)PresetDefinition.SummingPreset2 & 1].inputAdjusting._eqSettings[3];
            Assert.Equal(before - 1, stored.fGain);
            Assert.Equal(125, stored.iFrequence);
            // Band 4 goes out as component 144, an enabled peaking filter with the new gain.
            List<string> logged = sent.GetEvents().Select(e => e.RenderedMessage).ToList();
            // The expected gain is formatted with one decimal to match the logged text, e.g. -1
            // becomes "-1.0".
            Assert.Contains(string.Format("Calculating the coefficients with parameters filter type=Peak, gain={0}, frequence=125, Q=4.000", stored.fGain.ToString("0.0")), logged);
            Assert.Contains(logged, m => m.Contains("Component Number: 144"));
        }

        [Fact]
        public void LevelSliderStepsDownFromZeroAndLeavesTheBandsAlone()
        {
            EQDetailTests.WhileSearching();
            DataSingleEQ band = Program._dataSettingsOverview[1].inputAdjusting._eqSettings[0];
            float gain = band.fGain;
            int frequency = band.iFrequence;

            // Expecting -1 after one decrease shows that the slider starts at 0 dB.
            DataSingleEQ level = new DataSingleEQ();
            using (Form form = new Form())
            {
                InputAdjustion screen = new InputAdjustion(null, CustomUserControls.SettingsOverviewControl);
                screen.SetPreset(PresetDefinition.SummingPreset2);
                form.Controls.Add(screen);
                form.Show(); // Load adds the two level sliders
                // The sliders exist only inside groupBoxLevelAdj and only after Show has raised
                // Load, which is why the screen is hosted in a shown form.
                SingleEQ first = screen.Controls.Find("groupBoxLevelAdj", true)[0].Controls.OfType<SingleEQ>().First();
                first.ChangeValue(ValueSet.Decrease); // one dB down
                first.GetData(ref level);
            }

            Assert.Equal(-1f, level.fGain);
            // Band 0 of _eqSettings keeps its gain and frequency, so the slider never writes into
            // the stored bands.
            Assert.Equal(gain, band.fGain);
            Assert.Equal(frequency, band.iFrequence);
        }
    }
}

/*
 * Starts the main window the way the program does, but with no amplifier, and drives its private
 * handlers and fields through reflection. It checks the start page, the choice of preset, moving
 * between the overview and each settings page, copying one preset into the other, and an XML round
 * trip of a whole preset. Every windowed test begins with two new presets in Program's static
 * state, and Dispose closes the window afterwards.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using Braletra.MelroVik;
using Braletra.MelroVik.DataStructs;
using Braletra.MelroVik.UserControls;
using Xunit;

// The program's forms share one display and the program's static settings.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Braletra.Tests
{
    /// <summary>
    /// The main window as Program starts it, offline: start, preset choice, overview, copy, files.
    /// </summary>
    public class MainWindowTests : System.IDisposable
    {
        /// <summary>
        /// The current test's window, kept so Dispose can close it even after an assertion has
        /// failed.
        /// </summary>
        private frmMain _form;

        // Closing, as the user does, takes the window's handlers off SerialCom again.
        public void Dispose()
        {
            // Null-conditional because the serializer test never opens a window.
            _form?.Close();
        }

        /// <summary>
        /// Reads a private instance field by name; a misspelled name makes GetField return null,
        /// and the call then throws NullReferenceException.
        /// </summary>
        private static object Private(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        private static object Call(object target, string name, params object[] args)
        {
            // Any exception thrown by the invoked method arrives wrapped in a
            // TargetInvocationException; a returned value comes back boxed.
            return target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        private frmMain Start(ref int splashClosed)
        {
            // Two new presets, so no test sees settings left behind by another.
            Program._dataSettingsOverview = new DataSettingsOverview[] { new DataSettingsOverview(), new DataSettingsOverview() };
            // A one-element array is used because an anonymous method cannot capture a ref
            // parameter; the count is copied out after Show.
            int[] closed = { 0 };
            // The delegate counts its calls, and the start test expects exactly one by the time
            // Show returns.
            frmMain form = _form = new frmMain(delegate (int code) { closed[0]++; });
            // Set before Show, so anything that reads Program._mainForm while the window loads
            // finds this one.
            Program._mainForm = form;
            form.Show();
            splashClosed = closed[0];
            return form;
        }

        [Fact]
        public void StartShowsTheStartPageAndTheStatusBarAndClosesTheSplash()
        {
            int splashClosed = 0;
            frmMain form = Start(ref splashClosed);
            {
                Assert.Equal(1, splashClosed);
                Assert.Equal(CustomUserControls.StartControl, Private(form, "_currentControl"));
                StatusStrip status = (StatusStrip)Private(form, "status1");
                Assert.Equal("Amp Disconnected", status.Items[0].Text);
            }
        }

        [Fact]
        public void PresetButtonOfflineHighlightsItAndOpensTheOverviewForThatPreset()
        {
            int splashClosed = 0;
            frmMain form = Start(ref splashClosed);
            {
                // Called with the form as sender and empty event data, as a button click would
                // call it.
                Call(form, "btnNIPresent2_Click", form, System.EventArgs.Empty);

                Assert.Equal(CustomUserControls.SettingsOverviewControl, Private(form, "_currentControl"));
                Assert.Equal(PresetDefinition.NormalPreset2, form.GetSpecificUserControl(CustomUserControls.SettingsOverviewControl).GetPreset());
                // Compared with the first preset button rather than with a fixed colour, so the
                // test holds whatever the highlight colour is.
                Assert.NotEqual(((Button)Private(form, "btnNIPresent1")).BackColor, ((Button)Private(form, "btnNIPresent2")).BackColor);
            }
        }

        [Fact]
        public void OverviewOpensEachPageAndBackReturns()
        {
            int splashClosed = 0;
            frmMain form = Start(ref splashClosed);
            {
                // A normal preset's overview hides input adjusting; the summing one shows it again.
                Call(form, "btnNIPresent1_Click", form, System.EventArgs.Empty);
                // Back from the normal preset's overview to the start page, so a summing preset
                // can be chosen next.
                Call(form, "HandleGoBackEvent");
                // The summing question was answered before: the normal-input group is locked.
                ((GroupBox)Private(form, "grpBoxNormalInput")).Enabled = false;
                Call(form, "btnSIPresent1_Click", form, System.EventArgs.Empty);
                CustomUserControl overview = form.GetSpecificUserControl(CustomUserControls.SettingsOverviewControl);
                Assert.True(((Control)Private(overview, "btnInputAdjusting")).Visible);
                // Buttons and pages are paired by position: each overview button must open the
                // page at the same index.
                string[] buttons = { "btnCrossover_Click", "btnGraphicEQ_Click", "btnTimeDelay_Click", "btnLevel_Click", "btnPhaseShift_Click", "btnInputAdjusting_Click" };
                CustomUserControls[] pages = { CustomUserControls.CrossoverSettings, CustomUserControls.FrontRearSelectionGraphicEQ, CustomUserControls.DisplayDelay, CustomUserControls.DisplayLevel, CustomUserControls.DisplayPhase, CustomUserControls.InputAdjustion };
                for (int i = 0; i < buttons.Length; i++)
                {
                    Call(overview, buttons[i], overview, System.EventArgs.Empty);
                    Assert.Equal(pages[i], Private(form, "_currentControl"));
                    // Every page must carry the preset chosen on the start page.
                    Assert.Equal(PresetDefinition.SummingPreset1, form.GetSpecificUserControl(pages[i]).GetPreset());
                    Call(form, "HandleGoBackEvent");
                    Assert.Equal(CustomUserControls.SettingsOverviewControl, Private(form, "_currentControl"));
                }
                // A second step back, from the overview itself, returns to the start page.
                Call(form, "HandleGoBackEvent");
                Assert.Equal(CustomUserControls.StartControl, Private(form, "_currentControl"));
            }
        }

        [Fact]
        public void CopyPresetCopiesEverySettingIntoItsOwnObjects()
        {
            int splashClosed = 0;
            frmMain form = Start(ref splashClosed);
            {
                // Values are set deep in nested arrays, so a copy that shares them or misses a
                // part shows up below.
                DataSettingsOverview source = Program._dataSettingsOverview[0];
                source.timeDelay.rearRight = 123;
                source.crossOvers.crossoverList[2].iFrequence = 2500;
                source.GraphicEQs.FrontRearSelection[1].LeftRightChannels[1].EQList[29].fGain = -4.5f;

                // CopyData is given the source index 0 and the target index 1; the test only needs
                // true back.
                Assert.True((bool)Call(form, "CopyData", 0, 1));

                DataSettingsOverview target = Program._dataSettingsOverview[1];
                Assert.NotSame(source, target);
                Assert.Equal(123, target.timeDelay.rearRight);
                Assert.Equal(2500, target.crossOvers.crossoverList[2].iFrequence);
                Assert.Equal(-4.5f, target.GraphicEQs.FrontRearSelection[1].LeftRightChannels[1].EQList[29].fGain);
            }
        }

        [Fact]
        public void SettingsFileKeepsEveryPartOfThePreset()
        {
            // No window is needed: the preset goes through XmlSerializer into a temporary file and
            // back.
            DataSettingsOverview settings = new DataSettingsOverview();
            settings.gainLevel.frontRight = 0x30;
            settings.phaseShift.PhaseShift = 5;
            settings.ExpertFilters.FilterList[7].dQ = 2.5;
            settings.inputAdjusting._eqSettings[9].fGain = 3f;
            string file = Path.GetTempFileName();
            XmlSerializer serializer = new XmlSerializer(typeof(DataSettingsOverview));
            using (TextWriter writer = new StreamWriter(file))
                serializer.Serialize(writer, settings);
            DataSettingsOverview loaded;
            using (FileStream reader = new FileStream(file, FileMode.Open))
                loaded = (DataSettingsOverview)serializer.Deserialize(reader);
            File.Delete(file);

            Assert.Equal(0x30, loaded.gainLevel.frontRight);
            Assert.Equal(5, loaded.phaseShift.PhaseShift);
            Assert.Equal(2.5, loaded.ExpertFilters.FilterList[7].dQ);
            // The test never set the component indexes, yet the loaded object must carry them too.
            Assert.Equal(154, loaded.ExpertFilters.FilterList[7]._componentIndex);
            Assert.Equal(3f, loaded.inputAdjusting._eqSettings[9].fGain);
            Assert.Equal(150, loaded.inputAdjusting._eqSettings[9]._componentIndex);
            // Array lengths must come back as constructed, so deserializing must neither add nor
            // drop elements.
            Assert.Equal(4, loaded.crossOvers.crossoverList.Length);
            Assert.Equal(30, loaded.GraphicEQs.FrontRearSelection[0].LeftRightChannels[0].EQList.Length);
        }
    }
}

/*
 * Tests that the level page refuses to lower a channel's gain past its lowest setting and shows an
 * information box instead. The test writes the lowest level into the shared settings and presses
 * Decrease on the first channel. It then checks that the value did not change and that the only
 * box shown was an information box. Both the level and the Idle handler are put back whatever the
 * outcome.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Braletra.Core.CustomControls;
using Braletra.MelroVik;
using Braletra.MelroVik.DataStructs;
using Braletra.MelroVik.Properties;
using Braletra.MelroVik.UserControls;
using Xunit;

namespace Braletra.Tests
{
    /// <summary>
    /// The level page, a TimeDelay in Level mode with its four SingleTimeDelay channels.
    /// </summary>
    public class TimeDelayTests
    {
        [Fact]
        public void LevelStopsAtItsLowestGainWithAMessage()
        {
            EQDetailTests.WhileSearching();
            DataLevel levels = Program._dataSettingsOverview[0].gainLevel;
            int before = levels.frontLeft;
            levels.frontLeft = 255; // -115.5 dB
            List<string> boxes = new List<string>();
            // The handler from CrossoverTests records into boxes what each message box shows. It
            // is hooked to Application.Idle only around the Decrease call.
            EventHandler answer = CrossoverTests.Answer(boxes);

            using (TimeDelay page = new TimeDelay(null, CustomUserControls.SettingsOverviewControl, SingleTimeDelay.DisplayMode.Level))
            {
                page.SetPreset(PresetDefinition.NormalPreset1);
                page.DePopulateData();
                Application.Idle += answer;
                try
                {
                    ((SingleTimeDelay[])typeof(TimeDelay).GetField("_delays", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page))[0].ChangeValue(ValueSet.Decrease);
                    Assert.Equal(255, levels.frontLeft);
                }
                finally
                {
                    Application.Idle -= answer;
                    // The settings are shared across tests, so the original level is restored even
                    // if the check fails.
                    levels.frontLeft = before;
                }
            }
            Assert.Equal(new[] { Resources.Information }, boxes);
        }
    }
}

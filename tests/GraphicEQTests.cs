/*
 * Checks that opening the front graphic EQ dialog leaves already stored band gains untouched, and
 * that one plus key press on the sixth band control raises that band in both channels of the
 * second stored preset.
 */
using System.Linq;
using System.Windows.Forms;
using Braletra.Core.DataStructs.Base;
using Braletra.MelroVik;
using Xunit;

namespace Braletra.Tests
{
    /// <summary>
    /// The graphic EQ dialog, frmEQ, as the Front button of the graphic EQ page opens it.
    /// </summary>
    public class GraphicEQTests
    {
        [Fact]
        public void DialogKeepsTheStoredBandsAndPlusOnTheMiddleControlRaisesBothChannels()
        {
            EQDetailTests.WhileSearching();
            // EQList[5] of each channel pairs with column 5 of the dialog's band table, so one
            // control should change both objects.
            DataSingleEQ[] stored = Program._dataSettingsOverview[1].GraphicEQs.FrontRearSelection[0].LeftRightChannels.Select(channel => channel.EQList[5]).ToArray();
            foreach (DataSingleEQ band in stored)
                band.fGain = -3;

            using (frmEQ eq = new frmEQ(DataBase.FrontRear.Front))
            {
                // Checked right after construction, before DePopulateData, so building the dialog
                // alone must not overwrite stored gains.
                Assert.Equal(new[] { -3f, -3f }, stored.Select(band => band.fGain));
                eq.SetPreset(PresetDefinition.NormalPreset2);
                eq.DePopulateData();
                eq.Show();
                TableLayoutPanel bands = (TableLayoutPanel)eq.Controls.Find("tPanel", true)[0];
                // A single Keys.Add press on btnUp moves -3 to -2, so one press adds 1 dB.
                SingleEQTests.Press(bands.GetControlFromPosition(5, 2).Controls.Find("btnUp", true)[0], Keys.Add);
            }
            Assert.Equal(new[] { -2f, -2f }, stored.Select(band => band.fGain));
        }
    }
}

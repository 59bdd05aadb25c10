using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Braletra.Core.DataStructs.Base;
using Braletra.Core.UserControls.Base;
using Braletra.MelroVik;
using Xunit;

namespace Braletra.Tests
{
    /// <summary>
    /// The band detail dialog, frmEQExtended, opened from a band's "Par EQ" button of frmEQ.
    /// </summary>
    public class EQDetailTests
    {
        /// <summary>
        /// The program's state while it searches for the amplifier: a SerialCom with no port yet.
        /// </summary>
        internal static void WhileSearching()
        {
            FieldInfo myCom = typeof(DataExchanger).GetField("_myCom", BindingFlags.NonPublic | BindingFlags.Static);
            if (myCom.GetValue(null) == null)
                myCom.SetValue(null, new Braletra.MelroVik.Communication.SerialCom());
        }

        [Fact]
        public void QEnteredInTheDetailDialogReachesTheBandItsQLabelAndTheSettings()
        {
            EQDetailTests.WhileSearching();
            Exception failure = null;
            EventHandler enterQ = null;
            // Once the modal dialog is up, Q is typed and Return pressed, then the dialog is closed.
            enterQ = (sender, e) =>
            {
                frmEQExtended dialog = Application.OpenForms.OfType<frmEQExtended>().FirstOrDefault(f => f.Visible);
                if (dialog == null)
                    return;
                Application.Idle -= enterQ;
                try
                {
                    Control txtQ = dialog.Controls.Find("txtQ", true)[0];
                    txtQ.Text = "3";
                    dialog.OnProcessKeys(txtQ, Keys.Return);
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
                dialog.Close();
            };

            using (frmEQ eq = new frmEQ(DataBase.FrontRear.Rear))
            {
                eq.SetPreset(PresetDefinition.NormalPreset1);
                eq.DePopulateData();
                eq.Show();
                Application.Idle += enterQ;
                eq.ParaEQButton_Clicked(16);
                Assert.Null(failure);

                TableLayoutPanel bands = (TableLayoutPanel)eq.Controls.Find("tPanel", true)[0];
                DataSingleEQ band = new DataSingleEQ();
                ((SingleEQ)bands.GetControlFromPosition(16, 3)).GetData(ref band); // right channel row
                Assert.Equal(3.0, band.dQ);
                Assert.Equal("Q\n3.000", bands.GetControlFromPosition(16, 4).Text);
            }
            foreach (int channel in new[] { 0, 1 })
                Assert.Equal(3.0, Program._dataSettingsOverview[0].GraphicEQs.FrontRearSelection[1].LeftRightChannels[channel].EQList[16].dQ);
        }
    }
}

/*
 * Tests that exercise SingleEQ, one band slider of the graphic EQ, through its data calls and its
 * child controls. Gain maps onto the inverted scroll bar as 1200 minus 100 per dB, so a higher
 * gain gives a lower slider value. The tests read gain back with GetData and find child controls
 * by name. The keyboard test puts the band on a shown form and feeds raw key-down messages through
 * Press, the same way the message loop would. It then checks which of the two movement callbacks
 * each key calls.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Braletra.Core.CustomControls;
using Braletra.Core.DataStructs.Base;
using Braletra.Core.UserControls.Base;
using Xunit;

namespace Braletra.Tests
{
    /// <summary>
    /// The graphic EQ's band slider, SingleEQ: its gain scale, its keys and its frequency label.
    /// </summary>
    public class SingleEQTests
    {
        private static T Part<T>(Control owner, string name) where T : Control
        {
            // The search is recursive, so controls nested inside the band are found too. It throws
            // if no control has the name.
            return (T)owner.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Reads the gain back through a fresh DataSingleEQ, so each check reflects the slider's
        /// current position.
        /// </summary>
        private static float Gain(SingleEQ eq)
        {
            DataSingleEQ data = new DataSingleEQ();
            eq.GetData(ref data);
            return data.fGain;
        }

        [Fact]
        public void GainMapsToTheSliderAroundZeroAt1200()
        {
            using (SingleEQ eq = new SingleEQ())
            {
                CustomVScrollBar slider = Part<CustomVScrollBar>(eq, "scrollBar");

                foreach (int gain in new[] { 6, 0, -12 })
                {
                    eq.SetData(new DataSingleEQ { fGain = gain });
                    // Worked values: a gain of 6 gives 1120, 0 gives 1200, and -12 gives 2400.
                    Assert.Equal(1200 - gain * 100, slider.Value);
                }

                // A slider value between steps rounds to the nearest dB: 1280 is -0.8, so -1.
                slider.Value = 1280;
                Assert.Equal(-1f, Gain(eq));
                Assert.Equal("-1", Part<Label>(eq, "lblValue").Text);
            }
        }

        [Fact]
        public void IncreaseRaisesTheGainAndDecreaseLowersIt()
        {
            // ControlAll's "+" and Up send Increase; a Decrease raises SingleEQ's slider value.
            using (SingleEQ eq = new SingleEQ())
            {
                eq.SetData(new DataSingleEQ { fGain = 0 });
                // Increase moves the gain up one dB, from 0 to 1. The two Decrease calls that
                // follow move it down to -1.
                eq.ChangeValue(ValueSet.Increase);
                Assert.Equal(1f, Gain(eq));
                eq.ChangeValue(ValueSet.Decrease);
                eq.ChangeValue(ValueSet.Decrease);
                Assert.Equal(-1f, Gain(eq));
            }
        }

        [Fact]
        public void FrequencyLabelShowsKiloHertzFrom10000()
        {
            using (SingleEQ eq = new SingleEQ())
            {
                Label label = Part<Label>(eq, "lblFC");
                // 16000 is a whole number of kHz, so no decimal appears.
                eq.SetFC(16000);
                Assert.Equal("16k\nHz", label.Text);
                eq.SetFC(12500);
                // The expected text is built with string.Format so that it uses the current
                // culture's decimal separator, the same as the control does.
                Assert.Equal(string.Format("{0:0.0}k\nHz", 12.5), label.Text);
                eq.SetFC(1000);
                // Below 10000 the label stays in plain Hz.
                Assert.Equal("1000\nHz", label.Text);
            }
        }

        /// <summary>
        /// A key down as the message loop hands it on: first PreProcessMessage, then, unless that
        /// used it up, the control's WndProc.
        /// </summary>
        internal static void Press(Control control, Keys key)
        {
            // The message carries the key code in its wParam and is addressed to the control's own
            // window handle, which the control must already have.
            Message m = Message.Create(control.Handle, 0x100 /* WM_KEYDOWN */, (IntPtr)(int)key, IntPtr.Zero);
            if (!control.PreProcessMessage(ref m))
            {
                // WndProc is protected on Control, so reflection is the only way to call it from
                // outside.
                typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { m });
            }
        }

        [Fact]
        public void TabAndArrowsOnTheSliderMoveAsTheGraphicEQReadsThem()
        {
            var moves = new List<string>();
            using (Form form = new Form())
            {
                // Band 7 at the left position. The first callback gets band-to-band moves and the
                // second gets moves between areas. Each callback records the direction, index and
                // position it is given.
                SingleEQ eq = new SingleEQ(7,
                    (d, i, p) => moves.Add("band " + d + " " + i + " " + p),
                    (d, i, p) => moves.Add("area " + d + " " + i + " " + p),
                    ControlPosition.Left, null);
                form.Controls.Add(eq);
                // Showing the form creates the window handles that Press needs.
                form.Show();
                CustomVScrollBar slider = Part<CustomVScrollBar>(eq, "scrollBar");
                slider.Value = 1200;
                // Setting the value can already call back, so the list is cleared to keep only the
                // key presses.
                moves.Clear();

                Press(slider, Keys.Tab);
                Press(slider, Keys.Left);
                Press(slider, Keys.Right);

                // frmEQ reads Right as "on" (the middle control, the next band) and Left as back.
                Assert.Equal(new[]
                {
                    "area " + Direction.Forward + " 7 " + ControlPosition.Left,
                    "band " + Direction.Backward + " 7 " + ControlPosition.Left,
                    "band " + Direction.Forward + " 7 " + ControlPosition.Left
                }, moves);
                // None of the three keys changes the gain; they only move focus.
                Assert.Equal(1200, slider.Value);
            }
        }
    }
}

/*
 * Draws a one-pixel border in a chosen color over a UserControl whose BorderStyle is FixedSingle,
 * but only after SetBorderColor has been called. The Paint handler hooked up in the constructor
 * gets a device context for the control's window through GetDCEx, draws the rectangle through
 * GDI+, and releases the context again on every paint.
 */
using System;
using System.Windows.Forms;
using Braletra.Core.CustomControls;
using Braletra.Core.Win32APIWrapper;
using GDI = System.Drawing;

namespace Braletra.Core.UserControls.Base
{
    public class CustomBaseControl : UserControl
    {
        #region Private Variables

        private GDI.Color _borderColor;
        /// <summary>
        /// Stays false until SetBorderColor runs; while false, painting leaves the normal border
        /// alone.
        /// </summary>
        private bool _useSpecificBorderColor;

        #endregion // Private Variables

        #region Constructor

        public CustomBaseControl()
        {
            Paint += new PaintEventHandler(CustomBaseControl_Paint);
        }

        #endregion // Constructor

        #region Public Methods

        /// <summary>
        /// Sets a special border color. If used
        /// a flag will be set so that always this border
        /// color will be used
        /// </summary>
        /// <param name="borderColor"></param>
        public void SetBorderColor(GDI.Color borderColor)
        {
            // Nothing in this class sets the flag back to false, so the custom color stays on from
            // this point.
            _useSpecificBorderColor = true;
            _borderColor = borderColor;
        }

        #endregion // Public Methods

        #region Private Methods

        private void CustomBaseControl_Paint(object sender, PaintEventArgs e)
        {
            if ((_useSpecificBorderColor) && (this.BorderStyle == BorderStyle.FixedSingle))
            {
                IntPtr hWnd = this.Handle;
                IntPtr hrgnClip = IntPtr.Zero;
                IntPtr hdc = Win32APICalls.GetDCEx(hWnd, hrgnClip, 1027);

                using (GDI.Graphics g = GDI.Graphics.FromHdc(hdc))
                {
                    // DrawRectangle with a 1-pixel pen covers width+1 by height+1 pixels, so
                    // Width-1 and Height-1 keep the right and bottom edges inside the control.
                    GDI.Rectangle rect = new GDI.Rectangle(0, 0, this.Width - 1, this.Height - 1);
                    using (GDI.Pen pen = new GDI.Pen(_borderColor, 1))
                        g.DrawRectangle(pen, rect);
                }
                // Runs after the using block has disposed the Graphics, so the context is given
                // back only once nothing draws on it.
                Win32APICalls.ReleaseDC(hWnd, hdc);
            }
        }

        #endregion // Private Methods
    }
}

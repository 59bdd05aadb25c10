using System.Drawing;
using GDI = System.Drawing;

namespace Braletra.Core.UserControls.Base
{
    /// <summary>
    /// Holds one highlight colour shared by all controls. SingleEQ.Activate paints the active band
    /// with it.
    /// </summary>
    public class GlobalUserControl
    {
        private static GDI.Color _backgroundColor = GDI.Color.LightSteelBlue;

        public GlobalUserControl()
        {
            // Creating an instance resets the shared colour to LightSteelBlue, replacing any
            // earlier SetBackgroundColor value.
            _backgroundColor = GDI.Color.LightSteelBlue;
        }

        /// <summary>
        /// Sets the global background color for all
        /// user controls
        /// </summary>
        /// <param name="newColor"></param>
        public static void SetBackgroundColor(GDI.Color newColor)
        {
            _backgroundColor = newColor;
        }

        /// <summary>
        /// Returns the global background color
        /// from all user controls
        /// </summary>
        /// <returns></returns>
        public static GDI.Color GetBackgroundColor()
        {
            return _backgroundColor;
        }
    }
}

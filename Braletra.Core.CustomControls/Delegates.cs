/*
 * Delegate types through which the custom controls hand focus moves, registered keys, band changes
 * and indexed button clicks to their owners.
 */
using System.Windows.Forms;

namespace Braletra.Core.CustomControls
{
    public delegate void OnMove2NextControl(Direction dir, uint index, ControlPosition pos);

    public delegate void OnMove2NextArea(Direction dir, uint index, ControlPosition pos);

    public delegate void OnEQChanged(ControlPosition pos, int index);

    /// <summary>
    /// keyData keeps its modifiers, so Tab and Shift+Tab arrive as different values.
    /// </summary>
    public delegate void OnProcessKey(object sender, Keys keyData);

    public delegate void ButtonClicked(int index);
}

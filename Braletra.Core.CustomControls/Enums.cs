namespace Braletra.Core.CustomControls
{
    /// <summary>
    /// Where a control sits on its screen. The four channels are 3, 5, 7 and 9. The screens name
    /// their first two places in their own words, so Left, ControlLeft and UpperLeft share one
    /// value, and Right and ControlRight another; the band detail dialog reports ControlLeft,
    /// ControlRight and Apply to the graphic EQ and to the input adjustment.
    /// </summary>
    public enum ControlPosition
    {
        None = -1,

        Left = 0,
        ControlLeft = Left,
        UpperLeft = Left,

        Right = 1,
        ControlRight = Right,

        Apply = 2,
        FrontLeft = 3,
        btnFrontAll = 4,
        FrontRight = 5,
        btnLeftAll = 6,
        RearLeft = 7,
        btnRearAll = 8,
        RearRight = 9,
        btnAll = 10,
        btnRightAll = 11,
        Middle = 12,
        ESC = 13,
        ControlAll = 14,
        ControlQ = 15,
        ControlFC = 16,
        LowerRight = 17,
        EQUpperLeftLevel = 18
    }

    /// <summary>
    /// Where focus should go next. Every screen's "on" move (Right key, Tab) is Forward, every
    /// "back" move (Left key, Shift+Tab) is Backward. Invalid means "no key moved me here", which
    /// the band detail dialog reads as: stay and reactivate.
    /// </summary>
    public enum Direction
    {
        Invalid = 0,
        Forward = 1,
        Backward = 2
    }

    /// <summary>
    /// A one-step value change. Increase raises the shown value. A gain slider's scroll value runs
    /// opposite to the gain, so a Decrease of the gain raises its scroll value.
    /// </summary>
    public enum ValueSet
    {
        Increase = 0,
        Decrease = 1
    }
}

namespace Braletra.Core.CustomControls
{
    /// <summary>
    /// Where a control sits on its screen. The screens spell the same place in different ways, so
    /// several names share one value: the four channels are 3, 5, 7 and 9, and the band detail
    /// dialog's ControlLeft, ControlRight and Apply arrive as Left, Right and QFactor in the
    /// graphic EQ and as UpperLeft and LowerLeft in the input adjustment.
    /// </summary>
    public enum ControlPosition
    {
        Invalid = -1,
        None = Invalid,
        NONE = Invalid,
        UNKNOWN = Invalid,

        Left = 0,
        ControlLeft = Left,
        UpperLeft = Left,

        Right = 1,
        ControlRight = Right,

        Apply = 2,
        QFactor = Apply,
        LowerLeft = Apply,

        FrontLeft = 3,
        FRONT_LEFT = FrontLeft,
        btnFrontLeft = FrontLeft,

        btnFrontAll = 4,

        FrontRight = 5,
        FRONT_RIGHT = FrontRight,
        btnFrontRight = FrontRight,

        btnLeftAll = 6,

        RearLeft = 7,
        REAR_LEFT = RearLeft,
        btnRearLeft = RearLeft,

        btnRearAll = 8,

        RearRight = 9,
        REAR_RIGHT = RearRight,
        btnRearRight = RearRight,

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
    /// Where focus should go next. Every screen's "on" move (Right key, Tab) is Forward under all
    /// its spellings, every "back" move (Left key, Shift+Tab) is Backward. Invalid means "no key
    /// moved me here", which the band detail dialog reads as DirUp: stay and reactivate.
    /// </summary>
    public enum Direction
    {
        Invalid = 0,
        DirUp = Invalid,

        Forward = 1,
        FORWARD = Forward,
        forward = Forward,
        Right = Forward,
        RIGHT = Forward,
        Down = Forward,
        DirDown = Forward,

        Backward = 2,
        BACK = Backward,
        Left = Backward,
        LEFT = Backward,
        Up = Backward,
        DirLeft = Backward
    }

    /// <summary>
    /// A one-step value change. Increase raises the shown value. A gain slider's scroll value runs
    /// opposite to the gain, so its Up (raise the scroll value) is a Decrease of the gain.
    /// </summary>
    public enum ValueSet
    {
        Increase = 0,
        INCREASE = Increase,
        INC = Increase,
        ValueUp = Increase,
        Down = Increase,

        Decrease = 1,
        DECREASE = Decrease,
        DEC = Decrease,
        ValueDown = Decrease,
        Up = Decrease
    }
}

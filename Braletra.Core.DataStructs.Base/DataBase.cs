namespace Braletra.Core.DataStructs.Base
{
    /// <summary>
    /// Base of the channel data (delay and level); holds the names that the settings share.
    /// </summary>
    public class DataBase
    {
        /// <summary>
        /// Front and Rear index the front/rear pair of the graphic EQ settings.
        /// </summary>
        public enum FrontRear
        {
            Unknown = -1,
            Front = 0,
            Rear = 1
        }

        public enum ComponentType
        {
            DELAY,
            LEVEL
        }

        /// <summary>
        /// The message IDs of the four level channels (delays use 1..4, levels 4 + 1..4).
        /// </summary>
        public enum ComponentNumber
        {
            FrontLeft = 5,
            FrontRight = 6,
            RearLeft = 7,
            RearRight = 8
        }

        public ComponentType _componentType;
    }
}

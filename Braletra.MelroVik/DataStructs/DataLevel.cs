/*
 * Keeps four per-channel level values (front left/right, rear left/right) inherited from
 * DataChannelBase, with a default, per-channel setter, mute and copy.
 */
namespace Braletra.MelroVik.DataStructs
{
    public class DataLevel : DataChannelBase
    {
        
        public DataLevel()
        {
            _componentType = ComponentType.LEVEL;

            frontLeft = 0x24;
            frontRight = 0x24;
            rearLeft = 0x24;
            rearRight = 0x24;
        }

        /// <summary>
        /// A componentNumber that matches none of the four ComponentNumber channels is silently
        /// ignored and leaves every level unchanged.
        /// </summary>
        public void SetValue(int value, int componentNumber)
        {

            switch (componentNumber)
            {
                case (int)ComponentNumber.FrontLeft: frontLeft = value; break;
                case (int)ComponentNumber.FrontRight: frontRight = value; break;
                case (int)ComponentNumber.RearLeft: rearLeft = value; break;
                case (int)ComponentNumber.RearRight: rearRight = value; break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Writes 0xff to all four channels, replacing the current levels rather than saving them.
        /// </summary>
        public void Mute()
        {
            frontLeft = 0xff;
            frontRight = 0xff;
            rearLeft = 0xff;
            rearRight = 0xff;
        }

        /// <summary>
        /// Copies only the four channel levels; the component type comes from the new object's
        /// constructor.
        /// </summary>
        public DataLevel Clone()
        {
            DataLevel newLevel = new DataLevel();
            newLevel.frontLeft = this.frontLeft;
            newLevel.frontRight = this.frontRight;
            newLevel.rearLeft = this.rearLeft;
            newLevel.rearRight = this.rearRight;

            return newLevel;
        }
    }

}

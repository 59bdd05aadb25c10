/*
 * Holds graphic-EQ data for a front or rear pair as a two-entry array of left/right channel
 * objects, serialized under an XML array named "LeftAndRight".
 */
using System.Xml.Serialization;

namespace Braletra.MelroVik.DataStructs
{
    public class DataGraphicEQFrontRear
    {
        [XmlArray("LeftAndRight")]
        public DataGraphicEQLeftRight[] LeftRightChannels = new DataGraphicEQLeftRight[2];
        
        public DataGraphicEQFrontRear()
        {
            // Fills both slots so callers and the XML serializer never find a null channel entry.
            for (int channel = 0; channel < LeftRightChannels.Length; channel++)
            {
                LeftRightChannels[channel] = new DataGraphicEQLeftRight();
            }
        }
    }
}

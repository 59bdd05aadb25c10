/*
 * Holds two front/rear graphic EQ selections, which the constructor creates and XML serialization
 * writes as the array FrontAndRear, and defines preset identifiers in which -1 means no preset.
 */
using System.Xml.Serialization;
using Braletra.Core.DataStructs.Base;


namespace Braletra.MelroVik.DataStructs
{
    public class DataGraphicEQs
    {
        [XmlArray("FrontAndRear")]
        public DataGraphicEQFrontRear[] FrontRearSelection = new DataGraphicEQFrontRear[2];

        public DataGraphicEQs()
        {
            for (int i = 0; i < 2; i++)
            {
                FrontRearSelection[i] = new DataGraphicEQFrontRear();
            }
        }
    }
}

namespace Braletra.MelroVik
{
	 public enum PresetDefinition 
	 { 
	 	Undefined = -1, 
	 	NormalPreset1 = 0 , 
	 	NormalPreset2 = 1, 
	 	SummingPreset1 = 2, 
	 	SummingPreset2 = 3  
	 } ;
}

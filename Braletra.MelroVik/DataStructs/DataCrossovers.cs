using System.Xml.Serialization;
using Braletra.Core.DataStructs.Base;

namespace Braletra.MelroVik.DataStructs
{
    /// <summary>
    /// The four crossovers; crossover i goes to the amplifier under the message IDs 9 + 2i and
    /// 10 + 2i (DataExchanger.SendCrossovers).
    /// </summary>
    public class DataCrossovers
    {
        [XmlArray("Crossovers")]
        public DataSingleBiQuad[] crossoverList = new DataSingleBiQuad[4];

        public DataCrossovers()
        {
            for (int i = 0; i < crossoverList.Length; i++)
            {
                crossoverList[i] = new DataSingleBiQuad();
                crossoverList[i]._componentIndex = 9 + 2 * i;
            }
        }
    }
}

/*
 * Holds eight biquad filter records, serialized as the EQBandSettings array, and tags each one at
 * construction with its component index from a fixed table.
 */
using Braletra.Core.DataStructs.Base;
using System.Xml.Serialization;

namespace Braletra.MelroVik.DataStructs
{
    public class DataExpertFilters
    {
        static int[]    _componentIndex = new int[] { 47, 151, 78, 152, 109, 153, 140, 154};

        [XmlArray("EQBandSettings")]
        public DataSingleBiQuad[] FilterList = new DataSingleBiQuad[8];

        public DataExpertFilters()
        {
            for (int i = 0; i < 8; ++i)
            {
                FilterList[i] = new DataSingleBiQuad();
                // Filter i takes table entry i, so FilterList[1] gets 151; the table needs at
                // least eight entries.
                FilterList[i]._componentIndex = _componentIndex[i];
            }
        }
    }
}

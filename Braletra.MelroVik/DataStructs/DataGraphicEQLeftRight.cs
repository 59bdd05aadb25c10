using System.Xml.Serialization;
using Braletra.Core.DataStructs.Base;

namespace Braletra.MelroVik.DataStructs
{
    /// <summary>
    /// The thirty graphic EQ bands of one channel, each starting at the frequency frmEQ shows for it.
    /// </summary>
    public class DataGraphicEQLeftRight
    {
        [XmlArray("EQBands")]
        public DataSingleEQ[] EQList = new DataSingleEQ[30];

        public DataGraphicEQLeftRight()
        {
            for (int i = 0; i < EQList.Length; i++)
            {
                EQList[i] = new DataSingleEQ();
                EQList[i].iFrequence = frmEQ.GetDefaultFC(i);
            }
        }
    }
}

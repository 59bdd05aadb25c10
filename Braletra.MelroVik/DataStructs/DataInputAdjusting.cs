using System.Xml.Serialization;
using Braletra.Core.DataStructs.Base;
using Braletra.MelroVik.UserControls;

namespace Braletra.MelroVik.DataStructs
{
    /// <summary>
    /// The ten input adjustment bands of the summing presets, peaking filters; band i goes to the
    /// amplifier as component 141 + i.
    /// </summary>
    public class DataInputAdjusting
    {
        [XmlArray("InputBands")]
        public DataSingleEQ[] _eqSettings = new DataSingleEQ[10];

        public DataInputAdjusting()
        {
            for (int i = 0; i < _eqSettings.Length; i++)
            {
                _eqSettings[i] = new DataSingleEQ();
                _eqSettings[i]._componentIndex = 141 + i;
                _eqSettings[i].enabled = true;
                _eqSettings[i].filterType = DataSingleBiQuad.FilterType.FT_PEAK;
                _eqSettings[i].iFrequence = InputAdjustion.GetDefaultFC(i);
            }
        }
    }
}

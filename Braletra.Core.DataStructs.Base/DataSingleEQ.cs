namespace Braletra.Core.DataStructs.Base
{
    /// <summary>
    /// One graphic EQ band: a biquad that starts at the default Q.
    /// </summary>
    public class DataSingleEQ : DataSingleBiQuad
    {
        /// <summary>
        /// The Q a band starts with and returns to on reset (frmEQExtended).
        /// </summary>
        public static double GetDefaultQ()
        {
            return 4.0;
        }

        public DataSingleEQ()
        {
            dQ = GetDefaultQ();
        }

        /// <summary>
        /// Takes over every setting of a filter read from the amplifier.
        /// </summary>
        public void ConvertData(DataSingleBiQuad data)
        {
            filterType = data.filterType;
            enabled = data.enabled;
            slewRate = data.slewRate;
            qSelection = data.qSelection;
            iFrequence = data.iFrequence;
            dQ = data.dQ;
            fGain = data.fGain;
            _componentIndex = data._componentIndex;
        }
    }
}

namespace Braletra.Core.DataStructs.Base
{
    /// <summary>
    /// The user settings of one biquad filter. The enum values are the codes of the 9-byte raw
    /// format (BiQuadCalculator.CalculateRealValuesOfBiquads); names that mean one thing share one
    /// value.
    /// </summary>
    public class DataSingleBiQuad
    {
        /// <summary>
        /// Codes up to HighPass6db are valid; undefined goes out as 0x7F and reads back as
        /// undefined.
        /// </summary>
        public enum FilterType
        {
            undefined = -1,
            AllPass = 0,
            PeakingEQ = 1,
            FT_PEAK = PeakingEQ,
            LowPass = 2,
            FT_LP = LowPass,
            HighPass = 3,
            FT_HP = HighPass,
            LowShelf = 4,
            HighShelf = 5,
            Notch = 6,
            FT_BP_Q0 = 7,
            FT_BP_NONQ0 = 8,
            FT_DIRECT = 9,
            HighPass6db = 10
        }

        /// <summary>
        /// Codes 0..3 are the slopes 6, 12, 18 and 24 dB; -1 (not used) goes out as 254 and any
        /// code above 3 reads back as undefined.
        /// </summary>
        public enum SlewRate
        {
            undefined = -1,
            Not_Used = undefined,
            R_6dB = 0,
            dB6 = R_6dB,
            R_12dB = 1,
            dB12 = R_12dB,
            R_18dB = 2,
            R_24dB = 3
        }

        /// <summary>
        /// Codes up to Bell5DB are valid. Bell12DB is the Butterworth Q (sqrt(0.5)), which crossovers
        /// (Q_2_30) and shelves (BW2) use.
        /// </summary>
        public enum QSelection
        {
            undefined = -1,
            Manual = 0,
            ButterworthSmall = 1,
            Bessel = 2,
            Bell12DB = 3,
            Q_2_30 = Bell12DB,
            BW2 = Bell12DB,
            Bell8DB = 4,
            Bell5DB = 5
        }

        public FilterType filterType;
        public bool enabled;
        public SlewRate slewRate;
        public QSelection qSelection;
        public int iFrequence;
        public double dQ;
        public float fGain;
        public int _componentIndex;
    }
}

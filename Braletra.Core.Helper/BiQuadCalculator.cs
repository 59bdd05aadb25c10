/*
 * Turns filter settings into coefficient bytes, and packs or unpacks a compact record of the
 * settings themselves. CalculateBiQuads is the main path: CalculateCoefficients derives five
 * normalised second-order coefficients from type, gain, frequency and Q at a fixed 48 kHz rate,
 * Quantize clamps each one to the 5.23 fixed-point range, and Dec2Hex writes each as four bytes,
 * most significant first, giving 20 bytes. CalculateRealValuesOfBiquads and
 * CalculateBiquadsFromRealValues form a separate 9-byte round trip for a DataSingleBiQuad, using a
 * 16-bit format with 10 fraction bits for Q and gain. The only shared state is the sample rate,
 * the fixed-point widths and the logger, all set once per instance.
 */
using System;
using Lannotor.Core;
using Braletra.Core.DataStructs.Base;


namespace Braletra.Core.Helper
{
    public class BiQuadCalculator
    {
        /// <summary>
        /// Members are numbered from 0 in order, and the switch in CalculateCoefficients picks its
        /// formulas by these members.
        /// </summary>
        public enum FilterType
        {
            Peak=0,
            AllpassSingle,
            AllpassDouble,
            Bandpass,
            Lowpass,
            Lowpass6DB,
            Highpass,
            Highpass6DB,
            Lowshelf,
            Highshelf,
            Notch,
            // Not listed in CalculateCoefficients' switch: a type that no filter is calculated for.
            FT_UNDEFINED,
        }

        /// <summary>
        /// Slots for the six raw coefficients built in CalculateCoefficients; A0 serves only as the
        /// divisor that normalises the others and is not returned.
        /// </summary>
        private enum InternalCoefficientIndex
        {
            B0 = 0,
            B1,
            B2,
            A0,
            A1,
            A2
        }

        /// <summary>
        /// Order of the five returned coefficients, which is also the order of the 4-byte groups in
        /// CalculateBiQuads' output: B0 at bytes 0-3 through A2 at bytes 16-19.
        /// </summary>
        public enum CoefficientIndex
        {
            B0 = 0,
            B1,
            B2,
            A1,
            A2
        }

        /// <summary>
        /// Hex digits needed for one 28-bit coefficient: (5 + 23) / 4 = 7.
        /// </summary>
        private int _numberOfHexCount;

        private Logger _log;

        /// <summary>
        /// Fixed at 48000 per instance, and w0 in CalculateCoefficients is computed against it, so
        /// a frequency of 24000 maps to w0 = pi.
        /// </summary>
        private double _sampleRate = 48000;
        /// <summary>
        /// Coefficient format: 5 integer bits including the sign and 23 fraction bits, 28 bits in
        /// all, covering -16 up to just under 16 in steps of 2^-23.
        /// </summary>
        private int _integerBits = 5;
        private int _fractionBits = 23;

        public BiQuadCalculator(Logger logger)
        {
            this._numberOfHexCount = (this._integerBits + this._fractionBits) / 4;
            this._log = logger;
        }

        /// <summary>
        /// returns the bytes to send to the adau
        /// </summary>
        /// <param name="filterType"></param>
        /// <param name="freqGain"></param>
        /// <param name="freq"></param>
        /// <param name="freqQ"></param>
        /// <param name="enabled"></param>
        /// <returns></returns>
        public byte[] CalculateBiQuads(FilterType filterType, float freqGain, double freq, double freqQ, bool enabled)
        {

            this._log.InfoFormat("Calculating values for filter={0}, Gain={1}, Frequence={2} and Q={3}", filterType.ToString(), freqGain.ToString(), freq.ToString(), freqQ.ToString());
            
            // Only an exact match of 12000 is changed; any other frequency, even 12000.5, is
            // passed on as given.
            if (freq == 12000)
                freq = 12002;

            // Five coefficients times four bytes; a disabled filter keeps all zeros except the
            // single flag byte set below.
            byte[] returnValues = new byte[20];

            //the first bit (bit 7) is an internal bit wether this filter is enabled or not
            if (enabled == false)
                returnValues[1] = 0x80;
            else
            {
                //calculate the coefficients
                double[] coefficients = this.CalculateCoefficients(filterType, freqGain, freq, freqQ);

                //calculate the values (getting from string to hex version)
                //from the main class we only have 8 bit integers, so we need to create 32 bit numbers
                //do some rounding first to cut them off at 28 bits:
                for (int index = 0; index < coefficients.Length; index++)
                {
                    // Each coefficient is clamped first, so Dec2Hex only sees values inside the
                    // 5.23 range; e.g. 0.5 becomes 00 40 00 00 and lands at bytes 4*index to
                    // 4*index+3.
                    byte[] byVals = this.Dec2Hex(this.Quantize(coefficients[index]));

                    for (int i = 0; i < 4; i++)
                        returnValues[(4 * index) + i] = byVals[i];
                }
            }

            return returnValues;
        }

        /// <summary>
        /// converts the quality selection value to biquad value
        /// </summary>
        /// <param name="filterSubType"></param>
        /// <returns></returns>
        public static double GetQFactor(DataSingleBiQuad.QSelection filterSubType)
        {
            // Selections not listed, and undefined, leave q at 0.0. Bessel gives sqrt(1/3), about
            // 0.577, and Bell12DB gives sqrt(0.5), about 0.707; Bell8DB and Bell5DB both yield
            // 1.0.
            double q = 0.0;

            switch (filterSubType)
            {
                case DataSingleBiQuad.QSelection.undefined: q = 0; break;
                case DataSingleBiQuad.QSelection.ButterworthSmall: q = 0.500; break;
                case DataSingleBiQuad.QSelection.Bessel: q = Math.Sqrt(1.0 / 3.0); break;
                case DataSingleBiQuad.QSelection.Bell12DB: q = Math.Sqrt(0.5); break;
                case DataSingleBiQuad.QSelection.Bell8DB: q = 1.00; break;
                case DataSingleBiQuad.QSelection.Bell5DB: q = 1.0; break;
            }

            return q;
        }

        /// <summary>
        /// Clamps to the 5.23 range instead of letting it wrap. Positives are capped at 16 - 2^-23
        /// and negatives are floored at -16, so 20.0 becomes about 15.9999999 and -20.0 becomes
        /// -16. Zero and in-range values pass through unchanged. No rounding to the 2^-23 grid
        /// happens here; Dec2Hex truncates later.
        /// </summary>
        public double Quantize(double decVal)
        {
            this._log.InfoFormat("Quantize for value {0}", decVal.ToString("0.000000000000000"));

            double returnValue = 0.0;

            if (decVal > 0)
                returnValue = Math.Min(decVal, (Math.Pow(2, _integerBits - 1) - Math.Pow(2, -_fractionBits)));
            else
                returnValue = Math.Max(decVal, -Math.Pow(2, _integerBits - 1));

            this._log.DebugFormat("Quantize calulated for value {0} => result is {1}", decVal.ToString("0.000000000000000"), returnValue.ToString("0.000000000000000"));

            return returnValue;
        }

        /// <summary>
        /// Writes a value as a 28-bit two's-complement number in the low 28 bits of four bytes,
        /// most significant byte first, and leaves the top four bits of byte 0 zero. Positives are
        /// scaled by 2^23 and truncated toward zero, e.g. 0.5 gives 0x00400000. Negatives are
        /// converted from their magnitude: subtracting one and then inverting equals negating,
        /// because -x = ~(x - 1).
        /// </summary>
        public byte[] Dec2Hex(double dVal)
        {
            this._log.InfoFormat("Dec2Hex for value {0}", dVal.ToString("0.000000000000000"));
            
            //calculate how many raw values the result will yield
            int rawResults = 32 / 8;    //8 bit make one value

            //create the array
            byte[] hResult = new byte[rawResults];

            bool isNegative = false;
            //handling negative numbers here
            if (dVal < 0)
            {
                isNegative = true;
                dVal *= -1;     //this will allow us to convert to positive value and later on inverse the bits
            }

            //convert from string to hex
            int intermed = (int)(dVal * Math.Pow(2, _fractionBits));

            //handling negative numbers: since we now worked with positive numbers lets substract one
            if (isNegative == true)
                intermed--;

            //put the bytes in the 
            for (int i = 0; i < rawResults; i++)
                hResult[i] = (byte)(intermed >> (8 * (rawResults - 1 - i)));

            // Trace for -1.0: the magnitude 1.0 gives 0x00800000, minus one is 0x007FFFFF, bytes
            // 00 7F FF FF. Inverting byte 0 within its low three bits and setting 0x08 gives 0F,
            // and the other bytes invert to 80 00 00, so the result is 0x0F800000 = 2^28 - 2^23.
            if (isNegative == true)
            {
                this._log.Debug("Value is negative, we need to set the significant bit and invert all others");
                hResult[0] = (byte)(~hResult[0] & 0x07);    //here we invert all bits but the ones higher than the 5th bit of [0] (remember greatest bit is 32 then)
                hResult[0] = (byte)(hResult[0] | 0x08);     //here we set the significant bit for negative numbers
                hResult[1] = (byte)(~hResult[1]);           //these parts are now completely inverted
                hResult[2] = (byte)(~hResult[2]);
                hResult[3] = (byte)(~hResult[3]);
            }

            // For negatives this logs the magnitude, since dVal was made positive above.
            this._log.DebugFormat("Dec2Hex transfered valued from {0} to HEX values {1}{2}{3}{4}", dVal.ToString(), hResult[0].ToString("X2"), hResult[1].ToString("X2"), hResult[2].ToString("X2"), hResult[3].ToString("X2"));

            return hResult;
        }

        /// <summary>
        /// Encodes a Q or gain value into two bytes, most significant first, with 10 fraction bits:
        /// the magnitude times 1024, truncated. For negatives, bit 15 is the sign and the other 15
        /// bits hold the bitwise inverse of the magnitude, with no subtract-one step, matching what
        /// Hex2Dec4RealFiltervalue undoes. Example: -3.0 has magnitude 3072 = 0x0C00; inverting
        /// gives 73 FF, and setting the sign gives F3 FF.
        /// </summary>
        public byte[] Dec2Hex4RealFiltervalue(double dVal)
        {
            this._log.InfoFormat("Dec2Hex4RealFiltervalue for value {0}", dVal.ToString());

            //calculate how many raw values the result will yield
            int rawResults = 16 / 8;    //8 bit make one value

            //create the array
            byte[] hResult = new byte[rawResults];

            bool isNegative = false;
            //handling negative numbers here
            if (dVal < 0)
            {
                isNegative = true;
                dVal *= -1;     //this will allow us to convert to positive value and later on inverse the bits
            }

            //convert from string to hex
            int intermed = (int)(dVal * Math.Pow(2, 10));

            //put the bytes in the 
            for (int i = 0; i < rawResults; i++)
                hResult[i] = (byte)(intermed >> (8 * (rawResults - 1 - i)));

            if (isNegative == true)
            {
                this._log.Debug("Value is negative, we need to set the significant bit and invert all others");
                hResult[0] = (byte)(~hResult[0] & 0x7F);    //here we invert all bits but the ones higher than the 5th bit of [0] (remember greatest bit is 32 then)
                hResult[0] = (byte)(hResult[0] | 0x80);     //here we set the significant bit for negative numbers
                hResult[1] = (byte)(~hResult[1]);           //these parts are now completely inverted
            }

            this._log.DebugFormat("Dec2Hex4RealFiltervalue transfered valued from {0} to HEX values {1}{2}", dVal.ToString(), hResult[0].ToString("X2"), hResult[1].ToString("X2"));

            return hResult;
        } 
        
        /// <summary>
        /// Decodes the two-byte format written by Dec2Hex4RealFiltervalue and rounds the result to
        /// three decimals; input needs at least two bytes. Bit 15 is read as a sign only when
        /// bSupportNegativeValues is true. Otherwise all 16 bits are magnitude, so 0x8000 gives
        /// 32.0.
        /// </summary>
        public float Hex2Dec4RealFiltervalue(byte[] input, bool bSupportNegativeValues)
        {
            this._log.InfoFormat("Hex2Dec4RealFiltervalue for value {0}{1} ", input[0].ToString("X2"), input[1].ToString("X2"));
            int rawValues = 16 / 8;  //8 bit make one value

            float returnValue = 0.0f;

            //detect negative number first by checking the MSB, a charcter has 8 bit
            bool isNegative = false;
            if (bSupportNegativeValues && (input[0] & 0x80) == 0x80)
                isNegative = true;

            if (isNegative == true)
            {
                this._log.Debug("Value is negative, we need to set the significant bit and invert all others");
                // The input array is inverted in place, so the caller's bytes change;
                // CalculateBiquadsFromRealValues passes newly filled arrays, so its source buffer
                // stays as it was. Trace for F3 FF: ~F3 & 7F = 0C and ~FF = 00, so 3072 / 1024 =
                // 3.0, then negated to -3.0.
                input[0] = (byte)(~input[0] & 0x7F);   
                input[1] = (byte)(~input[1]);         
            }

            //convert to number first
            int internResult = 0;
            for (int i = 0; i <(rawValues); i++)
                internResult = internResult + (input[i] << (8 * (rawValues - 1 - i)));
                
            // Divides by 1024 and rounds to 0.001, e.g. 0x05A0 = 1440 gives 1.40625 and then
            // 1.406.
            returnValue = (float)(Math.Round(internResult / Math.Pow(2, (10)), 3));

            //bring back the minus
            if (isNegative == true)
                returnValue *= (-1);
           
            return returnValue;
        }

        /// <summary>
        /// Packs the settings into nine bytes. Byte 0 holds the filter type in bits 0-6 and the
        /// enabled flag in bit 7, and byte 1 holds the slew rate, or 254 when Not_Used. Byte 2
        /// holds the Q selection, bytes 3-4 the frequency high byte first, bytes 5-6 Q and bytes
        /// 7-8 gain in the 10-fraction-bit format. Only the low 16 bits of the frequency are kept,
        /// so 1000 becomes 03 E8.
        /// </summary>
        public byte[] CalculateRealValuesOfBiquads(DataSingleBiQuad biquadData)
        {
            //allocate dataarray
            byte[] returnArray = new byte[9];

            // Masking to seven bits keeps a type value from reaching bit 7, which carries the
            // enabled flag.
            returnArray[0] = (byte)(((int)biquadData.filterType) & 0x7F);

            if (biquadData.enabled == true)
                returnArray[0] |= 0x80;

            returnArray[1] = (biquadData.slewRate == DataSingleBiQuad.SlewRate.Not_Used) ? (byte)254 : (byte)biquadData.slewRate;

            returnArray[2] = (byte)biquadData.qSelection;

            returnArray[3] = (byte)(biquadData.iFrequence >> 8); //we need two bytes, so transfer this first
            returnArray[4] = (byte)biquadData.iFrequence;

            byte[] qFactor = this.Dec2Hex4RealFiltervalue(biquadData.dQ);
            returnArray[5] = qFactor[0];
            returnArray[6] = qFactor[1];

            byte[] gLevel = this.Dec2Hex4RealFiltervalue(biquadData.fGain);
            returnArray[7] = gLevel[0];
            returnArray[8] = gLevel[1];

            return returnArray;
        }

        /// <summary>
        /// Reverses CalculateRealValuesOfBiquads from a buffer of at least nine bytes. A type above
        /// HighPass6db, a slew rate above R_24dB or a Q selection above Bell5DB becomes undefined
        /// rather than an unnamed enum value. Q is decoded as unsigned and gain as signed, so 03 E8
        /// reads back as frequency 1000 and F3 FF as gain -3.0.
        /// </summary>
        public DataSingleBiQuad CalculateBiquadsFromRealValues(byte[] realValuesAll)
        {
            DataSingleBiQuad returnData = new DataSingleBiQuad();

            returnData.filterType = ((realValuesAll[0] & 0x7F) > (int)DataSingleBiQuad.FilterType.HighPass6db ? DataSingleBiQuad.FilterType.undefined : (DataSingleBiQuad.FilterType)(realValuesAll[0] & 0x7F));
            this._log.DebugFormat("\tFiltertype={0}", returnData.filterType.ToString());
        
            returnData.enabled = ((realValuesAll[0] & 0x80) == 0x80);
            this._log.DebugFormat("\tEnabled={0}", returnData.enabled.ToString());

            returnData.slewRate = (realValuesAll[1] <= (int)DataSingleBiQuad.SlewRate.R_24dB ? (DataSingleBiQuad.SlewRate)realValuesAll[1] : DataSingleBiQuad.SlewRate.undefined);
            this._log.DebugFormat("\tSlew rate={0}", returnData.slewRate.ToString());

            returnData.qSelection = (realValuesAll[2] <= (int)DataSingleBiQuad.QSelection.Bell5DB ? (DataSingleBiQuad.QSelection)realValuesAll[2] : DataSingleBiQuad.QSelection.undefined);
            this._log.DebugFormat("\tQ Selection={0}", returnData.qSelection.ToString());

            returnData.iFrequence = realValuesAll[3] << 8; 
            returnData.iFrequence += realValuesAll[4];      
            this._log.DebugFormat("\tFrequence={0}", returnData.iFrequence.ToString());

            byte[] qFactor = new byte[2];
            qFactor[0] = realValuesAll[5];
            qFactor[1] = realValuesAll[6];
            returnData.dQ = this.Hex2Dec4RealFiltervalue(qFactor, false);
            this._log.DebugFormat("\tQ Factor={0}", returnData.dQ.ToString());

            byte[] gainLevel = new byte[2];
            gainLevel[0] = realValuesAll[7];
            gainLevel[1] = realValuesAll[8];
            returnData.fGain = this.Hex2Dec4RealFiltervalue(gainLevel, true);
            this._log.DebugFormat("\tGain Level={0}", returnData.fGain.ToString());

            return returnData;
        }
        
        #region calculation functions

        /// <summary>
        /// Returns B0, B1, B2, A1 and A2 in CoefficientIndex order, each divided by the raw A0, so
        /// the leading denominator term becomes 1 and is not returned. In the second-order cases,
        /// A1 and A2 hold the denominator terms with their sign reversed, e.g. 2c and alpha - 1 for
        /// lowpass. Q must be non-zero, because it divides alpha and beta.
        /// </summary>
        public double[] CalculateCoefficients(FilterType filterType, float freqGain, double freq, double Q)
        {
            DateTime start = DateTime.Now;
            this._log.InfoFormat("Calculating the coefficients with parameters filter type={0}, gain={1}, frequence={2}, Q={3}", filterType.ToString(), freqGain.ToString("0.0"), freq.ToString(), Q.ToString("0.000"));
            
            double[] intermed = new double[6];
            double[] results = new double[5];
            // First-order 6 dB types ignore the given Q. Forcing Q to 1 makes alpha = sin(w0)/2,
            // so the Q*alpha terms in Lowpass6DB equal alpha.
            if (Q != 1)
            {
                if (filterType == FilterType.Highpass6DB || filterType == FilterType.Lowpass6DB)
                {
                    this._log.Info("Based on the given filter type, the Q factor has been set to 1!");
                    Q = 1;
                }
            }
            // A = 10^(gain/40), the square root of the linear gain ratio; 6 dB gives about 1.413
            // and 0 dB gives exactly 1.
            double ratioGainSqrt = Math.Pow(10.0, freqGain / 40.0);
            // Frequency as an angle per sample: 1000 Hz at 48000 gives 2*pi/48, about 0.1309 rad.
            double w0 = (2.0 * Math.PI) * (freq / this._sampleRate);
            double s = Math.Sin(w0);
            double c = Math.Cos(w0);
            double alpha = s / (2.0 * Q);
            // beta * s = sqrt(A) * s / Q = 2 * sqrt(A) * alpha, the term both shelf formulas use.
            double beta = Math.Sqrt(ratioGainSqrt) / Q;
            // Used only by AllpassSingle.
            double expValue = Math.Exp(-w0);
            switch (filterType)
            {
                // With 0 dB gain, A is 1, so B0 and A0 are both 1 + alpha. After the division, B0
                // = 1, B1 = -A1 and B2 = -A2, so numerator and denominator match once the reversed
                // sign of A1 and A2 is taken into account, and the response is flat.
                case FilterType.Peak:
                    intermed[(int)InternalCoefficientIndex.B0] = 1 + (alpha * ratioGainSqrt);
                    intermed[(int)InternalCoefficientIndex.B1] = (-2.0 * c);
                    intermed[(int)InternalCoefficientIndex.B2] = 1 - (alpha * ratioGainSqrt);
                    intermed[(int)InternalCoefficientIndex.A0] = 1 + (alpha / ratioGainSqrt);
                    intermed[(int)InternalCoefficientIndex.A1] = (2.0 * c);
                    intermed[(int)InternalCoefficientIndex.A2] = -1 + (alpha / ratioGainSqrt);
                    break;

                case FilterType.AllpassSingle:
                    intermed[(int)InternalCoefficientIndex.B0] = expValue;
                    intermed[(int)InternalCoefficientIndex.B1] = -1;
                    intermed[(int)InternalCoefficientIndex.B2] = 0;
                    intermed[(int)InternalCoefficientIndex.A0] = 1;
                    intermed[(int)InternalCoefficientIndex.A1] = expValue;
                    intermed[(int)InternalCoefficientIndex.A2] = 0;
                    break;

                case FilterType.AllpassDouble:
                    intermed[(int)InternalCoefficientIndex.B0] = 1 - s;
                    intermed[(int)InternalCoefficientIndex.B1] = (-2.0 * c);
                    intermed[(int)InternalCoefficientIndex.B2] = 1 + s;
                    intermed[(int)InternalCoefficientIndex.A0] = 1 + s;
                    intermed[(int)InternalCoefficientIndex.A1] = (2.0 * c);
                    intermed[(int)InternalCoefficientIndex.A2] = s - 1;
                    break;


                case FilterType.Bandpass:
                    intermed[(int)InternalCoefficientIndex.B0] = alpha;
                    intermed[(int)InternalCoefficientIndex.B1] = 0;
                    intermed[(int)InternalCoefficientIndex.B2] = -alpha;
                    intermed[(int)InternalCoefficientIndex.A0] = 1 + alpha;
                    intermed[(int)InternalCoefficientIndex.A1] = (2.0 * c);
                    intermed[(int)InternalCoefficientIndex.A2] = alpha - 1;
                    break;

                case FilterType.Lowpass:
                    intermed[(int)InternalCoefficientIndex.B0] = ((1 - c) / 2.0);
                    intermed[(int)InternalCoefficientIndex.B1] = 1 - c;
                    intermed[(int)InternalCoefficientIndex.B2] = ((1 - c) / 2.0);
                    intermed[(int)InternalCoefficientIndex.A0] = 1 + alpha;
                    intermed[(int)InternalCoefficientIndex.A1] = (2.0 * c);
                    intermed[(int)InternalCoefficientIndex.A2] = alpha - 1;
                    break;

                // First-order sections leave B2 and A2 at zero, so only the first two taps act.
                case FilterType.Lowpass6DB:
                    intermed[(int)InternalCoefficientIndex.B0] = (Q * alpha);
                    intermed[(int)InternalCoefficientIndex.B1] = (Q * alpha);
                    intermed[(int)InternalCoefficientIndex.B2] = 0;
                    intermed[(int)InternalCoefficientIndex.A0] = 1 + alpha;
                    intermed[(int)InternalCoefficientIndex.A1] = (1 - alpha);
                    intermed[(int)InternalCoefficientIndex.A2] = 0;
                    break;

                case FilterType.Highpass:
                    intermed[(int)InternalCoefficientIndex.B0] = ((1 + c) / 2.0);
                    intermed[(int)InternalCoefficientIndex.B1] = -(c + 1);
                    intermed[(int)InternalCoefficientIndex.B2] = ((1 + c) / 2.0);
                    intermed[(int)InternalCoefficientIndex.A0] = 1 + alpha;
                    intermed[(int)InternalCoefficientIndex.A1] = (2.0 * c);
                    intermed[(int)InternalCoefficientIndex.A2] = alpha - 1;
                    break;

                case FilterType.Highpass6DB:
                    intermed[(int)InternalCoefficientIndex.B0] = 1;
                    intermed[(int)InternalCoefficientIndex.B1] = -1;
                    intermed[(int)InternalCoefficientIndex.B2] = 0;
                    intermed[(int)InternalCoefficientIndex.A0] = 1 + alpha;
                    intermed[(int)InternalCoefficientIndex.A1] = (1 - alpha);
                    intermed[(int)InternalCoefficientIndex.A2] = 0;
                    break;

                case FilterType.Lowshelf:
                    intermed[(int)InternalCoefficientIndex.B0] = ratioGainSqrt * ((ratioGainSqrt + 1) - (ratioGainSqrt - 1) * c + beta * s);
                    intermed[(int)InternalCoefficientIndex.B1] = 2 * ratioGainSqrt * ((ratioGainSqrt - 1) - (ratioGainSqrt + 1) * c);
                    intermed[(int)InternalCoefficientIndex.B2] = ratioGainSqrt * ((ratioGainSqrt + 1) - (ratioGainSqrt - 1) * c - beta * s);
                    intermed[(int)InternalCoefficientIndex.A0] = ratioGainSqrt + 1 + (ratioGainSqrt - 1) * c + beta * s;
                    intermed[(int)InternalCoefficientIndex.A1] = 2 * ((ratioGainSqrt - 1) + (ratioGainSqrt + 1) * c);
                    intermed[(int)InternalCoefficientIndex.A2] = -(ratioGainSqrt + 1 + (ratioGainSqrt - 1) * c - beta * s);
                    break;

                case FilterType.Highshelf:
                    intermed[(int)InternalCoefficientIndex.B0] = ratioGainSqrt * ((ratioGainSqrt + 1) + (ratioGainSqrt - 1) * c + beta * s);
                    intermed[(int)InternalCoefficientIndex.B1] = -2 * ratioGainSqrt * ((ratioGainSqrt - 1) + (ratioGainSqrt + 1) * c);
                    intermed[(int)InternalCoefficientIndex.B2] = ratioGainSqrt * ((ratioGainSqrt + 1) + (ratioGainSqrt - 1) * c - beta * s);
                    intermed[(int)InternalCoefficientIndex.A0] = ratioGainSqrt + 1 - (ratioGainSqrt - 1) * c + beta * s;
                    intermed[(int)InternalCoefficientIndex.A1] = -2 * ((ratioGainSqrt - 1) - (ratioGainSqrt + 1) * c);
                    intermed[(int)InternalCoefficientIndex.A2] = -(ratioGainSqrt + 1 - (ratioGainSqrt - 1) * c - beta * s);
                    break;

                case FilterType.Notch:
                    intermed[(int)InternalCoefficientIndex.B0] = 1;
                    intermed[(int)InternalCoefficientIndex.B1] = -2.0 * c;
                    intermed[(int)InternalCoefficientIndex.B2] = 1;
                    intermed[(int)InternalCoefficientIndex.A0] = 1 + alpha;
                    intermed[(int)InternalCoefficientIndex.A1] = (2.0 * c);
                    intermed[(int)InternalCoefficientIndex.A2] = -1 * (1 - alpha);
                    break;
            }
            
            // Dividing every term by A0 here is why A0 is not part of the result.
            results[(int)CoefficientIndex.B0] = intermed[(int)InternalCoefficientIndex.B0] / intermed[(int)InternalCoefficientIndex.A0];
            results[(int)CoefficientIndex.B1] = intermed[(int)InternalCoefficientIndex.B1] / intermed[(int)InternalCoefficientIndex.A0];
            results[(int)CoefficientIndex.B2] = intermed[(int)InternalCoefficientIndex.B2] / intermed[(int)InternalCoefficientIndex.A0];
            results[(int)CoefficientIndex.A1] = intermed[(int)InternalCoefficientIndex.A1] / intermed[(int)InternalCoefficientIndex.A0];
            results[(int)CoefficientIndex.A2] = intermed[(int)InternalCoefficientIndex.A2] / intermed[(int)InternalCoefficientIndex.A0];

            this._log.DebugFormat("Calulated filters for type {0}; values are", filterType.ToString());
            this._log.DebugFormat("\tB0={0}", results[(int)CoefficientIndex.B0].ToString("0.000000000000000"));
            this._log.DebugFormat("\tB1={0}", results[(int)CoefficientIndex.B1].ToString("0.000000000000000"));
            this._log.DebugFormat("\tB2={0}", results[(int)CoefficientIndex.B2].ToString("0.000000000000000"));
            this._log.DebugFormat("\tA1={0}", results[(int)CoefficientIndex.A1].ToString("0.000000000000000"));
            this._log.DebugFormat("\tA2={0}", results[(int)CoefficientIndex.A2].ToString("0.000000000000000"));

            // Measured with the wall clock and only written to the log.
            TimeSpan duration = (DateTime.Now - start);

            this._log.InfoFormat("Calculation took {0} ms", duration.TotalMilliseconds.ToString());

            return results;
        }

        #endregion
    }
}

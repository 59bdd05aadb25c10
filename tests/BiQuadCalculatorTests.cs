/*
 * Checks BiQuadCalculator from both ends: the normalised coefficients of each filter type against
 * hand-worked values, their 28-bit fixed-point bytes, and the 9-byte raw settings written and read
 * back. One shared calculator serves every test, and each case compares exact bytes or values
 * within a tolerance.
 */
using System;
using System.IO;
using Braletra.Core.DataStructs.Base;
using Braletra.Core.Helper;
using Lannotor.Core;
using Xunit;

namespace Braletra.Tests
{
    /// <summary>
    /// Every filter that goes to the amplifier (crossovers, graphic EQ, expert filters, input
    /// adjustment) rests on BiQuadCalculator: the coefficients, their 28-bit encoding and the 9-byte
    /// raw settings that are read back.
    /// </summary>
    public class BiQuadCalculatorTests
    {
        /// <summary>
        /// One shared instance whose logger writes to a file in the temp folder; the tests only
        /// read from it.
        /// </summary>
        private static readonly BiQuadCalculator Calc = new BiQuadCalculator(
            new Logger("BiQuadTests", Path.Combine(Path.GetTempPath(), "BiQuadTests.log")));

        private static string Hex(byte[] bytes, int start, int count)
        {
            // Turns "00-80-00-00" into "00 80 00 00" so expectations read like the byte dumps in
            // the comments.
            return BitConverter.ToString(bytes, start, count).Replace("-", " ");
        }

        // Worked by hand at 8000 Hz (w0 = pi/3: cos = 0.5, sin = sqrt(3)/2, alpha = sqrt(3)/4 at
        // Q = 1) from the cookbook formulas, as b0, b1, b2, -a1, -a2 over a0. Gain 12.0412 dB makes
        // A = 10^(gain/40) = 2. The first-order types get Q = 2 and must use Q = 1.
        [Theory]
        [InlineData(BiQuadCalculator.FilterType.Peak, 12.0412f, 1.0, 1.5339216, -0.8220261, 0.1101306, 0.8220261, -0.6440522)]
        [InlineData(BiQuadCalculator.FilterType.AllpassSingle, 0f, 1.0, 0.3509198, -1.0, 0.0, 0.3509198, 0.0)]
        [InlineData(BiQuadCalculator.FilterType.AllpassDouble, 0f, 1.0, 0.0717968, -0.5358984, 1.0, 0.5358984, -0.0717968)]
        [InlineData(BiQuadCalculator.FilterType.Bandpass, 0f, 1.0, 0.3021695, 0.0, -0.3021695, 0.6978305, -0.3956610)]
        [InlineData(BiQuadCalculator.FilterType.Lowpass, 0f, 1.0, 0.1744576, 0.3489153, 0.1744576, 0.6978305, -0.3956610)]
        [InlineData(BiQuadCalculator.FilterType.Lowpass6DB, 0f, 2.0, 0.3021695, 0.3021695, 0.0, 0.3956610, 0.0)]
        [InlineData(BiQuadCalculator.FilterType.Highpass, 0f, 1.0, 0.5233729, -1.0467458, 0.5233729, 0.6978305, -0.3956610)]
        [InlineData(BiQuadCalculator.FilterType.Highpass6DB, 0f, 2.0, 0.6978305, -0.6978305, 0.0, 0.3956610, 0.0)]
        [InlineData(BiQuadCalculator.FilterType.Lowshelf, 12.0412f, 1.0, 1.5766967, -0.4233033, 0.5398197, 1.0582582, -0.4815615)]
        [InlineData(BiQuadCalculator.FilterType.Highshelf, 12.0412f, 1.0, 2.5369495, -2.6847476, 1.2216972, 0.2684748, -0.3423738)]
        [InlineData(BiQuadCalculator.FilterType.Notch, 0f, 1.0, 0.6978305, -0.6978305, 0.6978305, 0.6978305, -0.3956610)]
        public void CoefficientsMatchTheHandWorkedValues(BiQuadCalculator.FilterType type, float gain, double q,
            double b0, double b1, double b2, double a1, double a2)
        {
            // Order is b0, b1, b2, -a1, -a2, all divided by a0, so a0 itself is never returned.
            double[] c = Calc.CalculateCoefficients(type, gain, 8000, q);

            // The comparer allows 1e-6, which absorbs rounding in the hand-worked seven-digit
            // values.
            Assert.Equal(new[] { b0, b1, b2, a1, a2 }, c, (x, y) => Math.Abs(x - y) < 1e-6);
        }

        [Theory]
        [InlineData(1.0, "00 80 00 00")]
        [InlineData(-1.0, "0F 80 00 00")]
        public void Dec2HexIs28BitTwosComplement(double value, string expected)
        {
            // 1.0 has 2^23 as its one, so 0x800000; -1.0 is 2^28 - 2^23 = 0x0F800000 within 28
            // bits.
            Assert.Equal(expected, Hex(Calc.Dec2Hex(value), 0, 4));
        }

        [Fact]
        public void CoefficientsOutsideTheRangeAreClampedInTheirGroup()
        {
            // Peak +60 dB, Q 0.5 at 8000 Hz: b0/a0 is about 27.6 and b2/a0 about -25.7.
            byte[] bytes = Calc.CalculateBiQuads(BiQuadCalculator.FilterType.Peak, 60f, 8000, 0.5, true);

            // Five coefficients at four bytes each; b0 sits at offset 0 and b2 at offset 8.
            Assert.Equal(20, bytes.Length);
            // 27.6 is above the top of the range, so b0 takes the largest code, 0x07FFFFFF.
            Assert.Equal("07 FF FF FF", Hex(bytes, 0, 4));   // 16 - 2^-23
            // -25.7 is below -16, so b2 takes the most negative 28-bit code, 0x08000000.
            Assert.Equal("08 00 00 00", Hex(bytes, 8, 4));   // -16
        }

        [Fact]
        public void DisabledFilterPassesTheSignalThrough()
        {
            // The last argument false makes the gain, frequency and Q irrelevant.
            byte[] bytes = Calc.CalculateBiQuads(BiQuadCalculator.FilterType.Peak, 6f, 1000, 1.0, false);

            // B0 = 1.0, all other coefficients 0.
            Assert.Equal("00 80 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00", Hex(bytes, 0, 20));
        }

        [Fact]
        public void RawSettingsRoundTripThroughNineBytes()
        {
            DataSingleBiQuad data = new DataSingleBiQuad
            {
                filterType = DataSingleBiQuad.FilterType.HighPass,
                enabled = true,
                slewRate = DataSingleBiQuad.SlewRate.R_24dB,
                qSelection = DataSingleBiQuad.QSelection.Q_2_30,
                iFrequence = 1000,
                dQ = 0.707,
                fGain = -3.5f
            };

            // Byte 0 carries the type with bit 0x80 as the enabled flag; bytes 3-4 and 5-6 are
            // frequency and Q big-endian; 7-8 hold the gain.
            byte[] raw = Calc.CalculateRealValuesOfBiquads(data);
            // type | enabled bit, slope 3 (24 dB), Q selection, 1000 Hz, Q 723/1024, gain -3.5 in
            // ones' complement.
            Assert.Equal(new byte[] { (byte)(0x80 | (int)data.filterType), 3, (byte)data.qSelection, 0x03, 0xE8, 0x02, 0xD3, 0xF1, 0xFF }, raw);

            // Reading back must undo every field of the write, including the enabled bit packed
            // into byte 0.
            DataSingleBiQuad back = Calc.CalculateBiquadsFromRealValues(raw);
            Assert.Equal(data.filterType, back.filterType);
            Assert.True(back.enabled);
            Assert.Equal(data.slewRate, back.slewRate);
            Assert.Equal(data.qSelection, back.qSelection);
            Assert.Equal(1000, back.iFrequence);
            // 0.707 * 1024 = 723.97 went out as 723 (0x02D3), so the fraction is dropped and 0.707
            // cannot come back exactly.
            Assert.Equal(0.706, back.dQ, 3);    // 723 / 1024, rounded to three decimals
            Assert.Equal(-3.5f, back.fGain);
        }

        [Fact]
        public void UnusedAndUnknownCodesReadBackAsUndefined()
        {
            DataSingleBiQuad shelf = new DataSingleBiQuad { slewRate = DataSingleBiQuad.SlewRate.Not_Used };
            // A slope not in use is written as the code 254 in byte 1.
            Assert.Equal(254, Calc.CalculateRealValuesOfBiquads(shelf)[1]);

            // 0x7F has the enabled bit clear and a type code with no match; 254 and 0xFF likewise
            // come back as undefined rather than as any named value.
            DataSingleBiQuad back = Calc.CalculateBiquadsFromRealValues(new byte[] { 0x7F, 254, 0xFF, 0, 0, 0, 0, 0, 0 });
            Assert.Equal(DataSingleBiQuad.FilterType.undefined, back.filterType);
            Assert.Equal(DataSingleBiQuad.SlewRate.undefined, back.slewRate);
            Assert.Equal(DataSingleBiQuad.QSelection.undefined, back.qSelection);
        }
    }
}

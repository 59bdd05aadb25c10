// Stand-in for Softics.Core.Encoding.ByteEncoder, the outside helper that SerialCom uses for the
// check byte of every frame on the amplifier's serial line. The amplifier stand-in uses it too.
namespace Softics.Core.Encoding
{
    public static class ByteEncoder
    {
        /// <summary>
        /// The check byte of a frame: the sum of its first count bytes, modulo 256.
        /// </summary>
        public static byte SimpleCheck(byte[] buffer, int count)
        {
            int sum = 0;
            for (int i = 0; i < count; i++)
                sum += buffer[i];
            return (byte)sum;
        }
    }
}

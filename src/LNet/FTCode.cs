using System;

namespace LNet
{
    /// <summary>
    /// Seeded scrambling of a socket packet body: each byte is XORed with a keystream from a linear
    /// congruential generator started at seed. XOR undoes itself, so mode 1 (encode) and mode 0
    /// (decode) do the same work; decoding needs the seed that encoded.
    /// </summary>
    public static class FTCode
    {
        public static void ftcode(int seed, int mode, ref byte[] data, int len)
        {
            Scramble(seed, data.AsSpan(0, len));
        }

        public static unsafe void ftcode(int seed, int mode, IntPtr data, int len)
        {
            Scramble(seed, new Span<byte>((void*)data, len));
        }

        private static void Scramble(int seed, Span<byte> data)
        {
            uint s = (uint)seed;
            for (int i = 0; i < data.Length; i++)
            {
                s = s * 1103515245u + 12345u;
                data[i] ^= (byte)(s >> 16);
            }
        }
    }
}

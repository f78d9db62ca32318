/*
 * Checks that the Adler32 class reproduces the well-known Adler-32 checksum of the ASCII string
 * "Wikipedia".
 */
namespace Game.Tests
{
    public class ZlibTests
    {
        [Fact]
        public void Adler32_MatchesTheZlibChecksum()
        {
            byte[] data = Encoding.ASCII.GetBytes("Wikipedia");
            // Seed 1 is Adler-32's standard starting value, and the checksum covers the whole
            // buffer.
            Assert.Equal(0x11E60398L, new Zlib.Adler32().adler32(1L, data, 0, data.Length));
        }
    }
}

/*
 * Checks CryptHandler's 7-bit varint: the size ComputeSize predicts must equal both the bytes
 * Write advances its index by and the bytes Read consumes.
 */
using System.Collections;
using Xunit;

namespace Game.Tests
{
    // The frame every message uses: [length][code][body], each number a 7-bit varint (CryptHandler).
    public class FramingTests
    {
        [Theory]
        [InlineData(0, 1)]
        [InlineData(127, 1)]
        [InlineData(128, 2)]
        [InlineData(16383, 2)]
        [InlineData(16384, 3)]
        [InlineData(-1, 5)]
        public void VarintRoundTripsInTheSizeItComputes(int value, int size)
        {
            Assert.Equal(size, CryptHandler.ComputeSize(value));
            byte[] buffer = new byte[5];
            int write = 0, read = 0;
            CryptHandler.Write(value, buffer, ref write);
            Assert.Equal(size, write);
            Assert.Equal(value, CryptHandler.Read(buffer, ref read));
            Assert.Equal(size, read);
        }

        [Fact]
        public void ThreeHundredIsWrittenLowBitsFirst()
        {
            byte[] buffer = new byte[2];
            int index = 0;
            CryptHandler.Write(300, buffer, ref index);
            // 300 is binary 1_0010_1100, so its low seven bits 0x2C plus the continuation bit make
            // 0xAC, and the remaining 2 follows.
            Assert.Equal(new byte[] { 0xAC, 0x02 }, buffer);
        }
    }
}

/*
 * Round-trips audio samples through A-law and a byte block through zlib, using the GameUtils
 * codecs.
 */
using Xunit;

// The voice path's codecs in GameUtils: A-law through NAudio, zlib through DotNetZip.
public class GameUtilsTests
{
    [Fact]
    public void ALawRoundTripKeepsLengthAndSignal()
    {
        float[] samples = { 0f, 0.5f, -0.5f, 0.99f, -0.99f, 0.01f };
        byte[] coded = GameUtils.ALawCompress(samples);
        float[] back = GameUtils.ALawDecompress(coded, coded.Length);

        // Each sample codes to one byte, so the coded length is also the sample count; A-law loses
        // detail, which is why each sample only has to land within 0.04.
        Assert.Equal(samples.Length, coded.Length);
        for (int i = 0; i < samples.Length; i++)
        {
            Assert.InRange(back[i], samples[i] - 0.04f, samples[i] + 0.04f);
        }
    }

    [Fact]
    public void ZlibRoundTripGivesTheBytesBack()
    {
        byte[] data = new byte[2000];
        for (int i = 0; i < data.Length; i++)
        {
            // Values 0 to 6 repeat, which makes the data compressible, so the packed form must
            // come out shorter.
            data[i] = (byte)(i % 7);
        }
        byte[] packed = GameUtils.ZlibCompress(data, data.Length);
        byte[] unpacked = GameUtils.ZlibDecompress(packed, packed.Length);

        Assert.True(packed.Length < data.Length);
        Assert.Equal(data, unpacked);
    }
}

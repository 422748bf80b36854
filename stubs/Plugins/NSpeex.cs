// Stand-in for the NSpeex voice codec: one mu-law byte a sample, so a decoded clip keeps its length in samples.
namespace NSpeex
{
    public enum BandMode
    {
        Narrow,
    }

    public class SpeexEncoder
    {
        /// <summary>One byte a sample at any band.</summary>
        public SpeexEncoder(BandMode mode)
        {
        }

        /// <summary>
        /// Encodes inCount samples into outData; returns the bytes written (one a sample, as many
        /// as fit in outCount).
        /// </summary>
        public int Encode(short[] inData, int inOffset, int inCount, byte[] outData, int outOffset, int outCount)
        {
            int n = System.Math.Min(inCount, outCount);
            for (int i = 0; i < n; i++)
            {
                outData[outOffset + i] = MuLaw.Encode(inData[inOffset + i]);
            }
            return n;
        }
    }

    public class SpeexDecoder
    {
        public SpeexDecoder(BandMode mode, bool enhanced)
        {
        }

        /// <summary>
        /// Decodes inCount bytes into outData from outOffset; returns the samples written. A lost
        /// frame gives silence of the same length.
        /// </summary>
        public int Decode(byte[] inData, int inOffset, int inCount, short[] outData, int outOffset, bool lostFrame)
        {
            int n = System.Math.Min(inCount, outData.Length - outOffset);
            for (int i = 0; i < n; i++)
            {
                outData[outOffset + i] = lostFrame ? (short)0 : MuLaw.Decode(inData[inOffset + i]);
            }
            return n;
        }
    }

    internal static class MuLaw
    {
        private const int BIAS = 0x84;
        private const int CLIP = 32635;

        public static byte Encode(short sample)
        {
            int pcm = sample;
            int sign = pcm < 0 ? 0x80 : 0;
            if (pcm < 0)
            {
                pcm = -pcm;
            }
            if (pcm > CLIP)
            {
                pcm = CLIP;
            }
            pcm += BIAS;
            int exponent = 7;
            for (int mask = 0x4000; (pcm & mask) == 0 && exponent > 0; mask >>= 1)
            {
                exponent--;
            }
            int mantissa = (pcm >> (exponent + 3)) & 0x0F;
            return (byte)~(sign | (exponent << 4) | mantissa);
        }

        public static short Decode(byte b)
        {
            int u = ~b & 0xFF;
            int exponent = (u >> 4) & 0x07;
            int sample = ((((u & 0x0F) << 3) + BIAS) << exponent) - BIAS;
            return (short)((u & 0x80) != 0 ? -sample : sample);
        }
    }
}

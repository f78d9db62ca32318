using System;
using UnityEngine;

/// <summary>
/// Voice-chat codec: 4-bit ADPCM over 16-bit samples (two samples a byte, low nibble first).
/// Init starts a new recording; the blocks CompressData returns for it join into one stream,
/// which Decompress turns back into a clip.
/// </summary>
public static class AudioCompresser
{
    static readonly int[] IndexShift = { -1, -1, -1, -1, 2, 4, 6, 8 };
    static readonly int[] Steps = BuildSteps();
    static int encodedValue, encodedIndex;

    static int[] BuildSteps()
    {
        var steps = new int[89];
        for (int i = 0; i < steps.Length; i++) steps[i] = Math.Min(32767, (int)(7 * Math.Pow(1.1, i)));
        return steps;
    }

    public static void Init()
    {
        encodedValue = 0;
        encodedIndex = 0;
    }

    /// <summary>
    /// Encodes the first count samples; an odd count repeats the last sample to fill the byte.
    /// </summary>
    public static byte[] CompressData(float[] samples, int count)
    {
        short[] pcm = AudioConverter.ToShorts(samples, count);
        byte[] data = new byte[(count + 1) / 2];
        for (int i = 0; i < data.Length * 2; i++)
        {
            int sample = pcm[Math.Min(i, count - 1)];
            int step = Steps[encodedIndex], diff = sample - encodedValue;
            int code = diff < 0 ? 8 : 0;
            diff = Math.Abs(diff);
            if (diff >= step) { code |= 4; diff -= step; }
            if (diff >= step >> 1) { code |= 2; diff -= step >> 1; }
            if (diff >= step >> 2) code |= 1;
            Decode(code, ref encodedValue, ref encodedIndex);
            data[i / 2] |= (byte)(code << (i % 2 * 4));
        }
        return data;
    }

    public static AudioClip Decompress(byte[] data, int frequency, int channels, bool is3D, float gain = 1f)
    {
        short[] pcm = new short[data.Length * 2];
        int value = 0, index = 0;
        for (int i = 0; i < pcm.Length; i++)
        {
            Decode((data[i / 2] >> (i % 2 * 4)) & 15, ref value, ref index);
            pcm[i] = (short)value;
        }
        return AudioConverter.ToAudioClip(pcm, channels, frequency, is3D, gain);
    }

    static void Decode(int code, ref int value, ref int index)
    {
        int step = Steps[index], delta = step >> 3;
        if ((code & 4) != 0) delta += step;
        if ((code & 2) != 0) delta += step >> 1;
        if ((code & 1) != 0) delta += step >> 2;
        value = Math.Clamp(value + ((code & 8) != 0 ? -delta : delta), -32768, 32767);
        index = Math.Clamp(index + IndexShift[code & 7], 0, Steps.Length - 1);
    }
}

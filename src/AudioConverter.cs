/*
 * Converts audio between Unity AudioClip float samples, nominally -1 to 1, and integer encodings:
 * unsigned 8-bit bytes centred on 127, signed 16-bit values scaled by 32767, and a 16-bit PCM WAV
 * image. ToBytes and ToShorts read interleaved samples from a clip or from a caller's array, and
 * the ToAudioClip overloads reverse those scalings into a new clip. No method keeps state between
 * calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class AudioConverter
{
    /// <summary>
    /// Full-scale 16-bit magnitude. Encoding multiplies by it and decoding divides by it, so 1.0
    /// maps to 32767 and back.
    /// </summary>
    const int ScaleFactor = 32767;

    public static byte[] ToBytes(AudioClip clip)
    {
        float[] samples = new float[clip.samples * clip.channels];
        clip.GetData(samples, 0);
        byte[] bytes = new byte[clip.samples * clip.channels];
        for (int i = 0; i < samples.Length; i++)
        {
            // Maps each value to round(x*128)+127, clamped to 0..255. For example, 0.5 gives 191,
            // 0 gives 127, and -1.0 gives -1, which is clamped to 0.
            int s = Mathf.RoundToInt(samples[i] * 128f);
            s = s + 127;
            if (s < 0)
            {
                s = 0;
            }
            if (s > 255)
            {
                s = 255;
            }
            bytes[i] = (byte)s;
        }
        return bytes;
    }

    public static byte[] ToBytes(float[] samples, int samplesLength, int channels = 1)
    {
        // The output holds samplesLength * channels bytes while the loop walks samples.Length, so
        // samples must not be longer than that product. Bytes that are never written stay 0.
        byte[] bytes = new byte[samplesLength * channels];
        for (int i = 0; i < samples.Length; i++)
        {
            int s = Mathf.RoundToInt(samples[i] * 128f);
            s = s + 127;
            if (s < 0)
            {
                s = 0;
            }
            if (s > 255)
            {
                s = 255;
            }
            bytes[i] = (byte)s;
        }
        return bytes;
    }

    public static short[] ToShorts(AudioClip clip, float gain = 1f)
    {
        float[] samples = new float[clip.samples * clip.channels];
        clip.GetData(samples, 0);
        short[] data = new short[clip.samples * clip.channels];
        for (int i = 0; i < samples.Length; i++)
        {
            float sample = samples[i] * gain;
            // Gain is applied before clamping: 0.6 with gain 2 becomes 1.2, is clamped to 1.0 and
            // stores 32767.
            if (Mathf.Abs(sample) > 1.0f)
            {
                if (sample > 0.0f) sample = 1.0f; else sample = -1.0f;
            }
            float scaledValue = sample * ScaleFactor;
            // The cast truncates toward zero, so 0.25 scales to 8191.75 and stores 8191.
            data[i] = (short)scaledValue;
        }
        return data;
    }

    public static short[] ToShorts(float[] samples, int samplesLength, int channels = 1, float gain = 1f)
    {
        short[] data = new short[samplesLength * channels];
        for (int i = 0; i < samples.Length; i++)
        {
            float sample = samples[i] * gain;
            if (Mathf.Abs(sample) > 1.0f)
            {
                if (sample > 0.0f) sample = 1.0f; else sample = -1.0f;
            }
            float scaledValue = sample * ScaleFactor;
            data[i] = (short)scaledValue;
        }
        return data;
    }

    public static AudioClip ToAudioClip(byte[] data, int channels, int frequency, bool is3D, float gain)
    {
        float[] samples = new float[data.Length];
        for (int i = 0; i < samples.Length; i++)
        {
            int s = data[i];
            s = s - 127;
            // Reverses the 8-bit mapping before gain: byte 191 decodes to 64/128 = 0.5, and byte 0
            // decodes to -127/128.
            samples[i] = (((float)s) / 128) * gain;
        }
        // Clip length is counted per channel, so data.Length / channels uses integer division. The
        // final false requests a non-streamed clip that SetData then fills from offset 0.
        AudioClip audioClip = AudioClip.Create("clip", data.Length / channels, channels, frequency, is3D, false);
        audioClip.SetData(samples, 0);
        return audioClip;
    }

    public static AudioClip ToAudioClip(short[] data, int channels, int frequency, bool is3D, float gain)
    {
        float[] samples = new float[data.Length];
        for (int i = 0; i < samples.Length; i++)
        {
            int scaledValue = data[i];
            samples[i] = (((float)scaledValue) / ScaleFactor) * gain;
        }
        AudioClip audioClip = AudioClip.Create("clip", data.Length / channels, channels, frequency, is3D, false);
        audioClip.SetData(samples, 0);
        return audioClip;
    }

    /// <summary>
    /// Joins the chunks in list order and decodes them as one 8-bit array, so chunk boundaries do
    /// not affect the result.
    /// </summary>
    public static AudioClip ToAudioClip(List<byte[]> samples, int channels, int frequency, bool is3D, float gain)
    {
        List<byte> list = new List<byte>();
        for (int i = 0, length = samples.Count; i < length; i++)
        {
            list.AddRange(samples[i]);
        }
        return ToAudioClip(list.ToArray(), channels, frequency, is3D, gain);
    }

    public static byte[] ToBytes2(AudioClip clip)
    {
        // Reads clip.samples values, so for a multi-channel clip only the first clip.samples
        // interleaved values are encoded. Each is scaled by 32767 without clamping and written as
        // two bytes in BitConverter's machine byte order.
        float[] samples = new float[clip.samples];
        clip.GetData(samples, 0);
        byte[] content = new byte[samples.Length * 2];
        short[] sample2 = new short[samples.Length];
        int scaleFactor = ScaleFactor;
        for (int i = 0; i < samples.Length; i++)
        {
            sample2[i] = (short)(samples[i] * scaleFactor);
            System.BitConverter.GetBytes(sample2[i]).CopyTo(content, i * 2);
        }
        return content;
    }

    public static byte[] ToWavBytes(AudioClip clip)
    {
        // A PCM WAV header is 44 bytes: a 12-byte RIFF descriptor, a 24-byte fmt chunk and an
        // 8-byte data chunk header.
        int headerOffset = 44;
        float[] samples = new float[clip.samples * clip.channels];
        clip.GetData(samples, 0);
        short[] signed = new short[samples.Length];
        byte[] content = new byte[samples.Length * 2];
        int scaleFactor = ScaleFactor;
        for (int i = 0; i < samples.Length; i++)
        {
            signed[i] = (short)(samples[i] * scaleFactor);
            System.BitConverter.GetBytes(signed[i]).CopyTo(content, i * 2);
        }
        byte[] wav = new byte[headerOffset];
        int frequency = clip.frequency;
        int channels = clip.channels;
        int samples2 = clip.samples;
        int pos = 0;
        byte[] riff = System.Text.Encoding.UTF8.GetBytes("RIFF");
        riff.CopyTo(wav, pos);
        pos += riff.Length;
        // The RIFF size counts the 36 header bytes after this field plus the sample data. One
        // second of 8000 Hz mono is 16000 data bytes, which gives 16036 here.
        byte[] chunkSize = System.BitConverter.GetBytes(content.Length + 36);
        chunkSize.CopyTo(wav, pos);
        pos += chunkSize.Length;
        byte[] wave = System.Text.Encoding.UTF8.GetBytes("WAVE");
        wave.CopyTo(wav, pos);
        pos += wave.Length;
        byte[] fmt = System.Text.Encoding.UTF8.GetBytes("fmt ");
        fmt.CopyTo(wav, pos);
        pos += fmt.Length;
        byte[] subChunk1 = System.BitConverter.GetBytes(16);
        subChunk1.CopyTo(wav, pos);
        pos += subChunk1.Length;
        byte[] audioFormat = System.BitConverter.GetBytes((ushort)1);
        audioFormat.CopyTo(wav, pos);
        pos += audioFormat.Length;
        byte[] subChunk2 = System.BitConverter.GetBytes((short)channels);
        subChunk2.CopyTo(wav, pos);
        pos += subChunk2.Length;
        byte[] sampleRate = System.BitConverter.GetBytes(frequency);
        sampleRate.CopyTo(wav, pos);
        pos += sampleRate.Length;
        // Assumes two bytes per sample: 8000 Hz mono gives a byte rate of 16000 and a block align
        // of 2, while 44100 Hz stereo gives 176400 and 4.
        byte[] byteRate = System.BitConverter.GetBytes(frequency * channels * 2);
        byteRate.CopyTo(wav, pos);
        pos += byteRate.Length;
        byte[] blockAlign = System.BitConverter.GetBytes((ushort)(channels * 2));
        blockAlign.CopyTo(wav, pos);
        pos += blockAlign.Length;
        byte[] bitsPerSample = System.BitConverter.GetBytes((ushort)16);
        bitsPerSample.CopyTo(wav, pos);
        pos += bitsPerSample.Length;
        byte[] data = System.Text.Encoding.UTF8.GetBytes("data");
        data.CopyTo(wav, pos);
        pos += data.Length;
        byte[] subChunk2Size = System.BitConverter.GetBytes(samples2 * channels * 2);
        subChunk2Size.CopyTo(wav, pos);

        // The result is the 44-byte header followed by two bytes per interleaved sample.
        byte[] target = new byte[wav.Length + content.Length];
        wav.CopyTo(target, 0);
        content.CopyTo(target, wav.Length);

        return target;
    }
}

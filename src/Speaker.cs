/*
 * Records from the default microphone into a static AudioClip and hands the result back as a new
 * clip, as compressed bytes or as raw float bytes. StartRecordAndEncode and StartRecord are
 * coroutines that obtain microphone permission, start a non-looping recording and poll the write
 * position once per frame. The encoding path also cuts newly written samples into 160-sample
 * blocks, compresses each with AudioCompresser and sends the recent peak level as a notification.
 * The static fields carry state between calls, so a Start coroutine must run before the Stop or
 * Get methods, and only one recording is tracked at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Speaker
{
    /// <summary>
    /// Clip that Microphone.Start writes into. It is null before any recording and after EndRecord,
    /// and the Get and Stop methods check for that.
    /// </summary>
    private static AudioClip RecordingClip;

    /// <summary>
    /// Compressed blocks in recording order. Created by StartRecordAndEncode and concatenated by
    /// GetEncodedData.
    /// </summary>
    private static List<byte[]> Datas;
    /// <summary>
    /// Index of the first sample not yet compressed. It advances by 160 for each compressed block.
    /// </summary>
    private static int LastPosition;
    public static IEnumerator StartRecordAndEncode(int frequency = 8000, int recordLength = 15)
    {
        // Requests permission only when it is not already held, waiting a frame at a time for the
        // request to finish. The check is then repeated because the request can be refused.
        if (!Application.HasUserAuthorization(UserAuthorization.Microphone))
        {
            AsyncOperation asyncOper = Application.RequestUserAuthorization(UserAuthorization.Microphone);
            while (!asyncOper.isDone) yield return null;
        }
        if (!Application.HasUserAuthorization(UserAuthorization.Microphone))
        {
            Debug.LogWarning("(Application.HasUserAuthorization(UserAuthorization.Microphone)) == false");
            yield break;
        }
        if (Microphone.devices.Length <= 0)
        {
            Debug.LogWarning("Microphone.devices.Length == 0");
            yield break;
        }
        // A null device selects the default microphone. The false argument means the clip does not
        // loop, so recording ends once recordLength seconds are filled.
        RecordingClip = Microphone.Start(null, false, recordLength, frequency);
        Datas = new List<byte[]>();
        // The compressor is initialised before the first block, and LastPosition is reset so that
        // compression starts again from sample 0.
        AudioCompresser.Init();
        LastPosition = 0;
        int sampleSize = 160;
        float[] samples = new float[sampleSize];
        byte[] d = null;
        while (Microphone.IsRecording(null))
        {
            int durationPosTemp = Microphone.GetPosition(null);
            if (durationPosTemp > RecordingClip.samples)//could happen if long record time is set
            {
                break;
            }
            if (durationPosTemp > sampleSize)
            {
                // Reads the 160 samples ending just before the write position and keeps the
                // largest positive value. The peak starts at 0, so a block of only negative values
                // reports 0.
                int offset = durationPosTemp - (sampleSize + 1);
                RecordingClip.GetData(samples, offset);
                float audioMaxData = 0;
                for (int i = 0; i < sampleSize; ++i)
                {
                    float tempData = samples[i];
                    if (audioMaxData < tempData)
                    {
                        audioMaxData = tempData;
                    }
                }
                ApplicationFacade.Instance.SendNotification("Room2v2Volumn", audioMaxData);
            }
            // Compresses every complete block behind the write position. With position 500 and
            // LastPosition 0, blocks at 0, 160 and 320 are compressed and LastPosition ends at
            // 480; the remaining 20 samples wait for a later frame.
            while (durationPosTemp > sampleSize + LastPosition)
            {
                RecordingClip.GetData(samples, LastPosition);
                LastPosition += sampleSize;
                d = AudioCompresser.CompressData(samples, sampleSize);
                Datas.Add(d);
            }
            yield return null;
        }
    }

    /// <summary>
    /// Copies the recording so far into a new non-3D, non-streamed clip without stopping the
    /// microphone. A position of 0 is taken as the whole clip, for example 15 s at 8000 Hz gives
    /// 120000. The copy buffer holds one value fewer than the new clip's sample count.
    /// </summary>
    public static AudioClip GetRecordAudioClip()
    {
        if (RecordingClip == null) { return null; }
        int durationPos = Microphone.GetPosition(null);
        Debug.LogWarning("SpeekManager:StopRecord(), durationPos = " + durationPos + "; RecordingClip.length = " + RecordingClip.length);
        if (durationPos == 0) { durationPos = (int)(RecordingClip.length * RecordingClip.frequency); }
        float[] recordTemp = new float[durationPos - 1];
        RecordingClip.GetData(recordTemp, 0);
        AudioClip clip = AudioClip.Create("record", durationPos, RecordingClip.channels, RecordingClip.frequency, false, false);
        clip.SetData(recordTemp, 0);
        Debug.LogWarning("SpeekManager:StopRecord(), Microphone.End(null) ");
        return clip;
    }

    public static AudioClip StopRecordAndEncode()
    {
        if (RecordingClip == null || Datas == null) { return null; }
        int durationPos = Microphone.GetPosition(null);
        if (durationPos == 0) { durationPos = RecordingClip.samples; }
        // dur is the number of samples after the last full block. That tail is compressed from a
        // new zero-filled array of dur values, not from the clip, and appended to Datas.
        int dur = durationPos - LastPosition;
        if (dur > 0)
        {
            byte[] d = AudioCompresser.CompressData(new float[dur], dur);
            Datas.Add(d);
        }
        Debug.LogWarning("SpeekManager:StopRecord(), durationPos = " + durationPos + "; RecordingClip.length = " + RecordingClip.length);
        if (durationPos == 0) { durationPos = (int)(RecordingClip.length * RecordingClip.frequency); }
        float[] recordTemp = new float[durationPos - 1];
        RecordingClip.GetData(recordTemp, 0);
        AudioClip clip = AudioClip.Create("record", durationPos, RecordingClip.channels, RecordingClip.frequency, false, false);
        clip.SetData(recordTemp, 0);
        Debug.LogWarning("SpeekManager:StopRecord(), Microphone.End(null) ");
        // EndRecord stops the microphone and clears RecordingClip, but Datas is kept so
        // GetEncodedData can still read the blocks.
        EndRecord();
        return clip;
    }

    /// <summary>
    /// Sums the block lengths first, then copies each block in order into one array. Datas must
    /// already exist; with no blocks the result is empty.
    /// </summary>
    public static byte[] GetEncodedData()
    {
        int a = 0;
        foreach (var item in Datas)
        {
            a += item.Length;
        }
        byte[] enData = new byte[a];
        a = 0;
        foreach (var item in Datas)
        {
            for (int i = 0; i < item.Length; i++)
            {
                enData[a] = item[i];
                a++;
            }
        }
        return enData;
    }

    /// <summary>
    /// Copies the raw memory of the interleaved floats, four bytes per value in machine byte order,
    /// with no scaling.
    /// </summary>
    public static byte[] AudioToByte(AudioClip clip)
    {
        float[] floatArray = new float[clip.samples * clip.channels];
        clip.GetData(floatArray, 0);
        byte[] byteArray = new byte[floatArray.Length * sizeof(float)];
        Buffer.BlockCopy(floatArray, 0, byteArray, 0, byteArray.Length);
        return byteArray;
    }

    /// <summary>
    /// Uses the same permission and device checks as StartRecordAndEncode, defaults to 44100 Hz and
    /// 30 s, and neither compresses nor touches Datas or LastPosition.
    /// </summary>
    public static IEnumerator StartRecord(int frequency = 44100, int recordLength = 30)
    {
        if (!Application.HasUserAuthorization(UserAuthorization.Microphone))
        {
            AsyncOperation asyncOper = Application.RequestUserAuthorization(UserAuthorization.Microphone);
            while (!asyncOper.isDone) yield return null;
        }
        if (!Application.HasUserAuthorization(UserAuthorization.Microphone))
        {
            Debug.LogWarning("(Application.HasUserAuthorization(UserAuthorization.Microphone)) == false");
            yield break;
        }
        if (Microphone.devices.Length <= 0)
        {
            Debug.LogWarning("Microphone.devices.Length == 0");
            yield break;
        }
        RecordingClip = Microphone.Start(null, false, recordLength, frequency);
        while (Microphone.IsRecording(null))
        {
            const int sampleSize = 128;
            float[] samples = new float[sampleSize];
            int offset = Microphone.GetPosition(null) - (sampleSize + 1);
            RecordingClip.GetData(samples, offset);
            float audioMaxData = 0;
            for (int i = 0; i < sampleSize; ++i)
            {
                float tempData = samples[i];
                if (audioMaxData < tempData)
                {
                    audioMaxData = tempData;
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Makes the same copy as GetRecordAudioClip, then calls EndRecord so the microphone stops and
    /// RecordingClip becomes null.
    /// </summary>
    public static AudioClip StopRecord()
    {
        Debug.LogWarning("SpeekManager:StopRecord()");
        if (RecordingClip == null) { return null; }
        int durationPos = Microphone.GetPosition(null);
        Debug.LogWarning("SpeekManager:StopRecord(), durationPos = " + durationPos + "; RecordingClip.length = " + RecordingClip.length);
        if (durationPos == 0) { durationPos = (int)(RecordingClip.length * RecordingClip.frequency); }
        float[] recordTemp = new float[durationPos - 1];
        RecordingClip.GetData(recordTemp, 0);
        AudioClip clip = AudioClip.Create("record", durationPos, RecordingClip.channels, RecordingClip.frequency, false, false);
        clip.SetData(recordTemp, 0);
        Debug.LogWarning("SpeekManager:StopRecord(), Microphone.End(null) ");
        EndRecord();
        return clip;
    }

    public static void EndRecord()
    {
        Microphone.End(null);
        RecordingClip = null;
    }

    public static bool IsRecording(string device = null)
    {
        return Microphone.IsRecording(device);
    }

    public static float GetCurPosition(string device = null)
    {
        if (!Microphone.IsRecording(device)) { return 0; }
        return Microphone.GetPosition(device);
    }

    /// <summary>
    /// Gives the length in seconds. While recording it is position over frequency, so 4000 samples
    /// at 8000 Hz is 0.5 s. Afterwards it is the full clip length, for example 120000 / 8000 = 15
    /// s, or 0 when no clip remains.
    /// </summary>
    public static float GetCurRecordLength(string device = null)
    {
        if (!Microphone.IsRecording(device))
        {
            if (RecordingClip != null) { return (float)RecordingClip.samples / RecordingClip.frequency; }
            return 0;
        }
        else
        {
            if (RecordingClip == null) { return 0; }
            return (float)Microphone.GetPosition(device) / RecordingClip.frequency;
        }
    }
}

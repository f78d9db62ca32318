/*
 * Declares native functions linked into the iOS player through __Internal: the JSON command entry
 * point and the audio-permission calls.
 */
using System.Runtime.InteropServices;
using UnityEngine;


public class IOSSDKBase
{
    [DllImport("__Internal")]
    public static extern void onCallNativeFunction(string strJson);

    [DllImport("__Internal")]
    public static extern int CallCheckAudioPermission();

    [DllImport("__Internal")]
    public static extern void CallRequestRecordPermission();
}

/*
 * Holds global flags as static fields, so all callers share one value regardless of any asset
 * instance.
 */
using UnityEngine;

public class GameSetting : ScriptableObject
{
    public static bool isDebug;

    public static bool isCloseTeach;
    public static bool IsAlwaysMoPai;
}

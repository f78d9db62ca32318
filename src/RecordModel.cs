using UnityEngine;

/// <summary>
/// AMR质量
/// </summary>
public enum Mode
{
    MR475,
    MR515,
    MR59,
    MR67,
    MR74,
    MR795,
    MR102,
    MR122,
    MRDTX
};

/// <summary>
/// 帧类型
/// </summary>
public enum RXFrameType
{
    RX_SPEECH_GOOD = 0,
    RX_SPEECH_DEGRADED,
    RX_ONSET,
    RX_SPEECH_BAD,
    RX_SID_FIRST,
    RX_SID_UPDATE,
    RX_SID_BAD,
    RX_NO_DATA,
    RX_N_FRAMETYPES /* number of frame types */
};

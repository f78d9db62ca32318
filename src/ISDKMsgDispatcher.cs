using UnityEngine;

/// <summary>
/// 此接口用于 消息分发
/// </summary>
public interface ISDKMsgDispatcher
{
    /// <summary>
    /// 消息分发
    /// </summary>
    /// <param name="cmd">消息 指令名</param>
    /// <param name="param">消息 参数</param>
    void Dispatch(string cmd, object param);
}

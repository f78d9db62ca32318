/*
 * Base for every SDK command. It holds the request JsonData, reads its "cmd" once at construction,
 * and carries the timer that TalnotiaSDK advances while a reply is awaited. Subclasses choose
 * whether to wait and which reply cmds end the wait.
 */
using LitJson;
using MiniPool;
using System;
using UnityEngine;


public abstract class SDKCallBase : IDisposable
{
    // 在Sdk的json透传中的cmd
    private string _cmd;
    private ISDKMsgDispatcher sDKMsgDispatcher;
    private JsonData data;
    public abstract bool IsNeedWaitReturn { get; }

    public string cmd
    {
        get
        {
            return _cmd;
        }
    }

    private float _timer;

    public SDKCallBase(JsonData data, ISDKMsgDispatcher sDKMsgDispatcher)
    {
        this.sDKMsgDispatcher = sDKMsgDispatcher;
        this.data = data;
        // data must contain a "cmd" entry, which is read only here.
        _cmd = data["cmd"].ToString();
    }

    public float timer{
        get { 
            return _timer; 
        }
        set {  
            _timer = value;
        }
    }

    public void Dispose()
    {
        // Hands data back to JsonDataPool. ToString serializes data, so call it before Dispose.
        JsonDataPool.Instance.Push(data);
    }

    public override string ToString()
    {
        return JsonMapper.ToJson(data);
    }

    public virtual string failCmd{
        get
        {
            return null;
        }
    }

    public virtual string successCmd
    {
        get
        {
            return null;
        }
    }
}

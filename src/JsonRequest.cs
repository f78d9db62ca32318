/*
 * Serializes a JsonData command and holds back sending until a bind_user5 command has gone out;
 * ReconnectHelper clears this gate on reconnect.
 */
using System;
using LitJson;

using MiniPool;


public class JsonRequest : TyRequest {
	private static bool isFirstCmdSend = false;
	public static bool IsFirstCmdSend
	{
		get
		{
			return isFirstCmdSend;
		}
		set
		{
			isFirstCmdSend = value;
		}
	}
    private string cmd="";

    public JsonRequest(JsonData data) {
        if (data != null && data["cmd"]!=null)
        {
            cmd = data["cmd"].ToString();
        }
        reqData = JsonMapper.ToJson(data);
        // The JsonData goes back to the pool right after serializing, so the caller must not use
        // it afterwards.
        JsonDataPool.Instance.Push(data);
    }

    public override void Send()
    {
		if(!string.IsNullOrEmpty(cmd))
		{
			if(isFirstCmdSend||cmd.Equals(NetProtocols.bind_user5))
			{
				if (cmd.Equals(NetProtocols.bind_user5))
				{
					isFirstCmdSend = true;
				}
				
				base.Send();
			}
		}
    }
}

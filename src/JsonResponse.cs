/*
 * Decodes a received UTF-8 buffer into LitJson data and takes its "cmd" field as the protocol that
 * ProtoManager dispatches on. While TestReGameMgr is recording, it also stamps each message with
 * the current tick count and records it.
 */
using System;
using UnityEngine;
using LitJson;



public class JsonResponse : Response {
    public JsonData data;

    public override string GetProtocol() {
        return cmd;
    }

    public override void Deserialize( byte[] writer ) {
        string str = null;
        try
        {
           
            str = System.Text.Encoding.UTF8.GetString(writer);
        }
        catch(Exception e)
        {
       
            str = System.Text.Encoding.UTF8.GetString(writer);
            Debug.LogError(e);
            Debug.LogError(str);
        }
       
		data = JsonMapper.ToObject(str);

        if (TestReGameMgr.Instance.GetRecordType() == TestReGameMgr.Record.Record)
        {
            var now = DateTime.Now;
            data["recordTime"] = now.Ticks;
            TestReGameMgr.Instance.RecordMsg(JsonMapper.ToJson(data));
        }
        cmd = data["cmd"].ToString();
    }
}

/*
 * Holds the last round's result for the table UI, plus share settings. The constructor seeds Data
 * with an empty RoundResultData. UpdateRoundResultData swaps in a new object, OnReset blanks the
 * current one in place, and GetSelfResultInfo picks the entry matching the account's userId.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using LitJson;

public class RoundResultProxy : ProxyEx<JsonData, JsonConfigReader, JsonConfigParser>
{
    public static string NAME = "RoundResultProxy";

    /// <summary>
    /// Defaults kept until the ShareTaskID and ShareKindID setters replace them.
    /// </summary>
    private int shareTaskId = 200475;
    private int shareKindId = 101163;
    private bool isDaHuShareSuccess = false;    //大胡是否分享成功，重连时用

    #region -- Ctor --
    public RoundResultProxy()
    {
        ProxyName = typeof(RoundResultProxy).Name;
        Data = new RoundResultData();
    }

    public RoundResultData GetResultData
    {
        // The as cast yields null if Data holds anything other than a RoundResultData.
        get { return Data as RoundResultData; }
    }

    public bool IsDaHuShareSuccess
    {
        get { return isDaHuShareSuccess; }
        set { isDaHuShareSuccess = value; }
    }

    public int ShareTaskID
    {
        get { return shareTaskId; }
        set { shareTaskId = value; }
    }

    public int ShareKindID
    {
        get { return shareKindId; }
        set { shareKindId = value; }
    }

    //更新
    public void UpdateRoundResultData(RoundResultData data)
    {
        // Replaces the whole object, so references taken earlier from GetResultData keep the old
        // data.
        Data = data;
    }

    public override void OnRegister()
    {
        base.OnRegister();
        DeserializeData();
    }

    public override void OnRemove()
    {
        base.OnRemove();
        SerializeData();
    }

    public void SerializeData()
    {

    }

    //初始化
    public void DeserializeData()
    {

    }
    #endregion

    public void OnReset()
    {
        if (null != GetResultData)
        {
            GetResultData.isRoundResultShow = false;
            GetResultData.playMode = null;
            // Identifiers use -1 to mark no current round. isShowDaHu, timestamp and create_final
            // are left unchanged.
            GetResultData.gameId = -1;
            GetResultData.roomId = -1L;
            GetResultData.tableId = -1L;
            GetResultData.gameFlow = false;
            GetResultData.recordUrl = "";
            // The list is emptied but kept, so a null infos stays null.
            if(null != GetResultData.infos)
                GetResultData.infos.Clear();
        }
    }

    public ResultInfo GetSelfResultInfo
    {
        get
        {
            AccountProxy AccProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
            // Returns the first matching entry, or null when none match or the list is empty.
            foreach (var item in GetResultData.infos)
            {
                if (AccProxy.GetData.userId == item.userId)
                {
                    return item;
                }
            }
            return null;
        }
    }
}

/// <summary>
/// Plain field container. infos stays null until something assigns it.
/// </summary>
public class RoundResultData
{
    public bool isRoundResultShow;
    public bool isShowDaHu;
    public string playMode;
    public int gameId;
    public long roomId;
    public long tableId;
    public bool gameFlow;
    public long timestamp;
    public int create_final;
    public string recordUrl;    //回放码
    public List<ResultInfo> infos;
}

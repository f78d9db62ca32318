/*
 * Base for commands that handle a game-server response. Execute clears leftover state, stores the
 * response, its result node and the GameTableProxy, and calls the subclass's ExecuteStep. During
 * ExecuteStep, subclasses queue notifications through AddImmediateNotify and AddTransNotify. After
 * that, the immediate queue goes to TransMgr as one CommonDelayNotify transition carrying the
 * delay and callback. Then each trans notification is added to TransMgr on its own, in queue
 * order.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using System.Collections.Generic;
using PureMVC.Patterns.Observer;
using LitJson;
using UnityEngine;
using System;


/// <summary>
/// 所有游戏服务器返回值处理Command基类
/// 约定于有结果的处理立即执行，如计算，更新gametableproxy数据, 现实在插入通知中的pos；没有结果的走动画或界面表现过程
/// </summary>
public abstract class BaseGameSvrCmd : SimpleCommand
{
    protected JsonResponse mResp;
    protected JsonData mResult;
    protected GameTableProxy mGameTableProxy;

    private List<Notification> m_ImmediateNotifys;
    private List<Notification> m_transNotifys;
    /// <summary>
    /// The delay and callback apply to the immediate batch as a whole, and every Execute resets
    /// them to 0 and null.
    /// </summary>
    private float m_delayImmediateSec;
    private Action m_immediateCallback;

    protected abstract void ExecuteStep();

    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        // Clearing first stops notifications queued by an earlier Execute on this instance from
        // being sent again.
        ClearData();

        JsonResponse resp = (JsonResponse)notification.Body;
        mResp = resp;
        mResult = resp.data["result"];
        mGameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;

        ExecuteStep();

        //非立即执行的一定要放在之后，顺序不能错
        ExceteImmediateNotify();
        ExceteTransNotify();

    }

    protected virtual void ClearData()
    {
        mResp = null;
        mResult = null;
        mGameTableProxy = null;
        m_delayImmediateSec = 0;
        m_immediateCallback = null;
        if (m_ImmediateNotifys != null)
        {
            m_ImmediateNotifys.Clear();
            m_ImmediateNotifys = null;
        }
        if (m_transNotifys != null)
        {
            m_transNotifys.Clear();
            m_transNotifys = null;
        }
    }

    // 立即执行的会跟随数据同步时序
    protected virtual void ExceteImmediateNotify()
    {
        if (m_ImmediateNotifys != null && m_ImmediateNotifys.Count > 0)
        {
            CommonDelayData delayData = new CommonDelayData();
            delayData.delayTime = m_delayImmediateSec;
            delayData.onComplete = m_immediateCallback;

            // The whole immediate list travels as the sub-notifications of a single transition, so
            // it keeps the order in which the entries were added.
            Singleton<TransMgr>.instance.AddTrans("CommonDelayNotify", delayData, m_ImmediateNotifys, null);
        }
    }

    // 非立即执行的都抛入动画管理器池里，按池顺序执行(异步情况)
    protected virtual void ExceteTransNotify()
    {
        if (m_transNotifys != null && m_transNotifys.Count > 0)
        {
            for (int i = 0; i < m_transNotifys.Count; i++)
            {
                Singleton<TransMgr>.instance.AddTrans(m_transNotifys[i].Name, m_transNotifys[i].Body, null, m_transNotifys[i].Type);
            }
        }
    }

    /// <summary>
    /// Wraps the action as the onComplete of a CommonInstantlyNotify entry, which places it among
    /// the immediate notifications in call order.
    /// </summary>
    protected void AddImmediateNotify(Action action)
    {
        CommonDelayData data = new CommonDelayData();
        data.onComplete = action;
        AddImmediateNotify("CommonInstantlyNotify", data);
    }

    protected void AddImmediateNotify(string name, object body = null, string type = null)
    {
        if (m_ImmediateNotifys == null)
        {
            m_ImmediateNotifys = new List<Notification>();
        }
        Notification note = new Notification(name, body, type);
        m_ImmediateNotifys.Add(note);
    }

    protected void AddTransNotify(string name, object body = null, string type = null)
    {
        if (m_transNotifys == null)
        {
            m_transNotifys = new List<Notification>();
        }
        Notification note = new Notification(name, body, type);
        m_transNotifys.Add(note);
    }

    /// <summary>
    /// This value is read once, when the immediate batch is sent, so the last value set during
    /// ExecuteStep is the one used.
    /// </summary>
    protected void SetDelayImmediateTime(float sec)
    {
        m_delayImmediateSec = sec;
    }

    protected void SetImmediateCallBack(Action callback)
    {
        m_immediateCallback = callback;
    }
}

/*
 * Runs game-table steps one at a time from a queue of transactions, each sent as a PureMVC
 * notification named by its type. AddTrans appends a step and tries to start it. The step stays
 * current until its handler calls TransCompleted with the same type, which clears it and starts
 * the next queued step. Dispose and Reset drop everything queued along with the current step.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns.Observer;

public class TransMgr : Singleton<TransMgr> {
    private List<Trans> m_TransList = new List<Trans>();
    private Trans curTrans {
        get { return m_curTrans; }
    }
    private bool IsTransing {
        get { return m_isTransing; }
    }

    private Trans m_curTrans;
    private bool m_isTransing = false;

    public static TransMgr Instance {
        get {
            return Singleton<TransMgr>.instance;
        }
    }

    public void Reset() {
        if (m_TransList != null) {
            m_TransList.Clear();
        }
        m_TransList = new List<Trans>();
        m_isTransing = false;
        m_curTrans = null;
    }

    public void AddTrans(string type, object data, List<Notification> notifyList = null, string datatype = null) {
        Trans trans = new Trans();
        trans.type = type;
        trans.data = data;
        trans.datatype = datatype;
        trans.instantlyNotifys = notifyList;
        m_TransList.Add(trans);
        ExeTrans();
    }

    public void TransCompleted(string transType) {
        // A completion whose type differs from the current step does not clear it, but the queue
        // is still poked; for example, TransCompleted("CreateWall") while FaPaiWall runs leaves
        // FaPaiWall current and starts nothing.
        if (m_curTrans != null && m_curTrans.type == transType) {
            m_isTransing = false;
            m_curTrans = null;
        }
        ExeTrans();
    }

    /// <summary>
    /// Puts a step at the front without starting it; it runs at the next AddTrans or TransCompleted
    /// call.
    /// </summary>
    public void AddHeadTrans(Trans trans) {
        m_TransList.Insert(0, trans);
    }

    private Trans ExeTrans() {
        if (IsTransing) {
            return null;
        }

        Trans trans = PopTrans();
        if (trans != null) {
            StartTrans(trans);
        }
        return trans;
    }

    private Trans PopTrans() {
        Trans t = null;
        if (m_TransList.Count > 0) {
            t = m_TransList[0];
            m_TransList.RemoveAt(0);
        }
        return t;
    }

    private void StartTrans(Trans trans) {
        m_curTrans = trans;
        m_isTransing = true;
        // Extra notifications in instantlyNotifys go out before the step's own notification, in
        // list order.
        if (trans.instantlyNotifys != null && trans.instantlyNotifys.Count > 0) {
            for (int i = 0; i < trans.instantlyNotifys.Count; ++i) {
                ApplicationFacade.Instance.SendNotification(trans.instantlyNotifys[i].Name, trans.instantlyNotifys[i].Body, trans.instantlyNotifys[i].Type);
            }
        }
        ApplicationFacade.Instance.SendNotification(trans.type, trans.data, trans.datatype);
    }
    public override void Dispose() {
        Reset();
    }
}

public class Trans {
    public string type;
    public object data;
    public float delayTime;
    public float totalTime;
    public string datatype;
    public List<Notification> instantlyNotifys;    
}

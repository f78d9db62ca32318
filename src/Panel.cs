/*
 * Base MonoBehaviour for panels. Init runs the four abstract setup steps and then RegisterProxy in
 * a fixed order and marks the panel initialised; Start runs Init only if that has not yet
 * happened. Mediators and proxies registered with ApplicationFacade through AddMediator/AddProxy
 * are remembered by name, and timers from AddTimer are kept. This lets Dispose cancel the timers
 * and remove each registration in BeforeDispose, then call DestoryMethod and AfterDispose.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
 
public abstract class Panel : MonoBehaviour {
    public System.Action OnStartFinish;
    public bool IsActive { get { return gameObject.activeSelf; } }
    public string panelName;
    private List<string> mMediatorNames = new List<string>();
	private List<string> mProxyNames = new List<string>();
    ///计时器
    List<Timer> timers = new List<Timer>();

    protected bool m_IsInit = false;//true则不会执行一遍start

    abstract protected void InitPanel();
    abstract protected void InitDataAndSetComponentState();
    abstract protected void RegisterComponent();
    abstract protected void RegisterMediator();

    public void Init()
    {
        m_IsInit = true;
        InitPanel();
        InitDataAndSetComponentState();
        RegisterComponent();
        RegisterMediator();
        RegisterProxy();
    }
    protected virtual void Start()
    {
        if (!m_IsInit)
        {
            Init();
        }
        // OnStartFinished runs before the one-shot OnStartFinish callback, which is cleared after
        // it runs.
        OnStartFinished();
        OnStartFinish?.Invoke();
        OnStartFinish = null;
    }
    protected virtual void OnStartFinished() { }
    protected virtual void RegisterProxy() { }
    public Timer AddTimer(Timer timer)
    {
        timers.Add(timer);
        return timer;
    }
	public void ClearTimer()
	{
		// Null entries are skipped, and every other timer is cancelled with false. The list is
		// then emptied, so timers added later start a fresh list.
		foreach (Timer t in timers)
			if(t!=null)
				t.Cancel(false);
		timers.Clear();
	}



    public void AddProxy(string proxyName, PureMVC.Interfaces.IProxy proxy)
    {
        // UnRegisterProxy later passes this given name, not the proxy's own name, to RemoveProxy,
        // so the two must match.
        mProxyNames.Add(proxyName);
        ApplicationFacade.Instance.RegisterProxy( proxy);

    }

    public void AddMediator(PureMVC.Interfaces.IMediator mediator)
    {
        mMediatorNames.Add(mediator.MediatorName);
        ApplicationFacade.Instance.RegisterMediator(mediator);

    }




    private void UnRegisterComponent(){
    }


    private void UnRegisterMediator()
    {
        foreach (var Name in mMediatorNames)
        {
            ApplicationFacade.Instance.RemoveMediator(Name);
        }
        mMediatorNames.Clear();
    }

    //移除service and model
    private void UnRegisterProxy()
    {
        foreach (var Name in mProxyNames)
        {
            ApplicationFacade.Instance.RemoveProxy(Name);
        }
        mProxyNames.Clear();
    }


    #region 清理方法
    public virtual void OnReset()
    {
        ClearTimer();
    }
    public void Dispose()
    {
        BeforeDispose();
        DestoryMethod();
        AfterDispose();
    }
    protected virtual void DestoryMethod()
    {

    }
    public virtual void BeforeDispose()
    {
        OnReset();
        UnRegisterMediator();
        UnRegisterComponent();
        UnRegisterProxy();
    }

    public virtual void AfterDispose()
    {

    }
    #endregion
}

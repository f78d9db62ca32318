/*
 * Abstract base for the result-panel mediators. On registration it runs the PureMVC OnRegister and
 * then InitProxies, which fetches seven proxies from ApplicationFacade into protected fields for
 * subclasses. The fields stay null until registration, so subclass code that reads them must run
 * in or after OnRegister.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns.Facade;
using PureMVC.Patterns.Proxy;
using PureMVC.Patterns.Mediator;

/// <summary>
/// 玩法结算界面Mediator
/// </summary>
public abstract class UIBaseGameEndMediator : Mediator
{

	/// <summary>
	/// Subclasses hide this with their own NAME by using new.
	/// </summary>
	public const string NAME = "UIBaseGameEndMediator";

	protected RoleProxy roleProxy;
	protected RoomProxy roomProxy;
	protected AccountProxy accountProxy;
	protected JuBaoPenProxy juBaoPenProxy;
	protected GameDataProxy gameDataProxy;
	protected GameTableProxy gameTableProxy;
	protected RoundResultProxy roundResultProxy;

	public UIBaseGameEndMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
	{
	}

	public override void OnRegister()
	{
		base.OnRegister();

		InitProxies();
	}

	#region 桌面游戏逻辑结束
	/// <summary>
	/// 初始化各种proxys,方便在上层数据代理
	/// </summary>
	protected virtual void InitProxies()
	{
		// InitProxies is virtual, so a subclass can fetch more proxies or different ones. No proxy
		// is null-checked here.
		roleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
		roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
		accountProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
		juBaoPenProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<JuBaoPenProxy>();
		gameDataProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>();
		gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
		roundResultProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoundResultProxy>();
	}
	#endregion
}

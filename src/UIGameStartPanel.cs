/*
 * Plays the table's opening animation. After a half-second delay it shows one of three layouts
 * (2v2, two-player erren, or common), fills each seat's portrait and name by view position, and
 * plays a sound and a text effect. After a further 1.4 seconds it hides the layout, completes the
 * TableGameStartUp transition and asks for the start UI to be hidden. The layout managers are
 * created on first use and cached in fields for later games. OnReset cancels both pending timers,
 * and ClearPlayerInfo picks the layout to blank from the player count and the isTwoVsTwo flag.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using pb;
using LGui;
using PureMVC.Patterns;

public class UIGameStartPanel : ModuleUI
{
    public const string UIGameStartMediatorName = "UIGameStartMediatorName";
    public const string Name = "UIGameStartPanel";

    private string vSortingLayerName = "UI";
    private int canvasIndex = 903;
    private LGuiRootMgr gameUIPanelMgr;
    private LGuiRootMgr comMgr;
    private LGuiRootMgr ernRenMgr;
    private LGuiRootMgr twoVsTwoMgr;
    private LGuiBase mParent;
    /// <summary>
    /// Set by the last StartPlayerAnim; ClearPlayerInfo reads it to tell the 2v2 layout from the
    /// common one when four players are seated.
    /// </summary>
    private bool isTwoVsTwo;
    /// <summary>
    /// Pending timers are kept so that OnReset can cancel an animation that is still running.
    /// </summary>
    private Timer startAnimTimer;
    private Timer endAnimTimer;
    /// <summary>
    /// Raised each time a start text effect is played; the mediator turns it into a
    /// KaiJuEffectStart notification.
    /// </summary>
    public System.Action OnKaiJuStart;

    /// <summary>
    /// The last spawned start text effect, despawned two seconds after it appears.
    /// </summary>
    private Transform effectTF;

    public override void OnCreate(System.Object arg)
    {
        // arg must be the game UI root manager; its Center node hosts the erren and 2v2 layouts,
        // and its sorting layer is used for every layout.
        gameUIPanelMgr = arg as LGuiRootMgr;
        mParent = gameUIPanelMgr.Get("Center");
    }

    protected override void InitPanel()
    {
    }
    protected override void InitDataAndSetComponentState()
    {
    }

    /// <summary>
    /// 开局动画
    /// </summary>
    public void ShowStart(List<PlayerData> playerDatas,GameTableProxy gameTableProxy, RoomData roomData)
    {
        // With no players there is nothing to show, but the TableGameStartUp transition is still
        // completed so that whatever waits on it is not left waiting.
        if (playerDatas == null || playerDatas.Count == 0)
        {
            Debug.LogError("playerDatas null?:" + (playerDatas == null) + "    playerDatas count:" + (playerDatas == null ? 0 : playerDatas.Count));
            TransMgr.Instance.TransCompleted("TableGameStartUp");
            return;
        }

        // The list, proxy and room data captured here are used when the half-second delay ends,
        // not when this method is called.
        startAnimTimer = Timer.Register(.5f, () =>
        {
            this.Show(true);
            StartPlayerAnim(playerDatas, gameTableProxy, roomData);
        }, null, false, false);
    }

    private void StartPlayerAnim(List<PlayerData> playerDatas, GameTableProxy gameTableProxy, RoomData roomData)
    {
        // An active person info panel is hidden first so that it does not cover the animation.
        if (UIManager.GetInAcitveUIList(UIModuleManager.DetailedInformation.UIPersonInfoPanel) != null)
        {
            ApplicationFacade.Instance.SendNotification(UIPersonInfoNotification.HidePersonInfo);
        }

        // A 2v2 room always takes the 2v2 layout, whatever its mode name. Otherwise the mode name
        // erren selects the two-player layout and any other name selects the common one.
        if (roomData.Is2v2RoomType()) //是4人桌
        {
            Create2v2ParentObject(playerDatas, gameTableProxy);
        }
        else if (roomData.gameTypeData.modeName != "erren")
        {
            CreateCommonParentObject(playerDatas, gameTableProxy);
        }
        else
        {
            CreateErrenParentObject(playerDatas, gameTableProxy);
        }

        isTwoVsTwo = roomData.Is2v2RoomType();
        ApplicationFacade.Instance.SendNotification(UIPlayerStatusNotification.RefreshUserStatusTxt);
        ApplicationFacade.Instance.SendNotification("ShowInfo");

        MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.kaiju, SoundType.HumanPai);

        // 1.4 seconds after the layout appears, every layout is hidden, the transition is
        // completed and HideStartGameUI is sent, which makes the mediator blank the seats.
        endAnimTimer = Timer.Register(1.4f, () =>
        {
            if (comMgr)
            {
                comMgr.gameObject.SetActive(false);
            }
            if (ernRenMgr)
            {
                ernRenMgr.gameObject.SetActive(false);
            }
            if (twoVsTwoMgr)
            {
                twoVsTwoMgr.gameObject.SetActive(false);
            }
            TransMgr.Instance.TransCompleted(UIGameStartNotification.TableGameStartUp);
            ApplicationFacade.Instance.SendNotification(UIGameStartNotification.HideStartGameUI);
        }, null, false, false);
    }
    
    private void CreateCommonParentObject(List<PlayerData> playerDatas, GameTableProxy gameTableProxy)
    {
        if (comMgr == null)
        {
            // Unlike the other two layouts, the common one is parented to UIRoot rather than the
            // Center node. Each layout is created once, pushed 50 units back on z, and reused in
            // later games.
            comMgr = LGuiGlobal.Mgr.CreateModule(UIRoot.RootObject, "Kaiju_Common_New", 0, gameUIPanelMgr.mSortingLayerName); 
            comMgr.transform.localPosition += new Vector3(0, 0, -50);
        }
        comMgr.gameObject.SetActive(true);
        PlayGameStartEffect("Avatar/Effects/Fx_UI_Kaiju_Text_Common", comMgr.transform);
        this.SetPlayerInfo(comMgr, playerDatas, gameTableProxy);

    }

    private void CreateErrenParentObject(List<PlayerData> playerDatas, GameTableProxy gameTableProxy)
    {
        if (ernRenMgr == null)
        {
            ernRenMgr = LGuiGlobal.Mgr.CreateModule(mParent, "Kaiju_Erren_New", 0, gameUIPanelMgr.mSortingLayerName); 
            ernRenMgr.transform.localPosition += new Vector3(0, 0, -50);
        }

        ernRenMgr.gameObject.SetActive(true);
        PlayGameStartEffect("Avatar/Effects/Fx_UI_Kaiju_Text_Erren", ernRenMgr.transform);
        this.SetPlayerInfo(ernRenMgr, playerDatas, gameTableProxy);
    }

    private void Create2v2ParentObject(List<PlayerData> playerDatas, GameTableProxy gameTableProxy)
    {
        if (twoVsTwoMgr == null)
        {
            twoVsTwoMgr = LGuiGlobal.Mgr.CreateModule(mParent, "Kaiju_2v2_New", 0, gameUIPanelMgr.mSortingLayerName); 
            twoVsTwoMgr.transform.localPosition += new Vector3(0, 0, -50);
        }

        twoVsTwoMgr.gameObject.SetActive(true);
        PlayGameStartEffect("Avatar/Effects/Fx_UI_Kaiju_Text_Erren", twoVsTwoMgr.transform);
        this.SetPlayerInfo(twoVsTwoMgr, playerDatas, gameTableProxy);

    }
    private void PlayGameStartEffect(string effectName, Transform mountPoint) {
        // The event fires before the effect spawns, once for each layout shown.
        OnKaiJuStart?.Invoke();
        effectTF = Singleton<FXManager>.instance.GetFXPrefab(effectName, mountPoint).transform;
        Singleton<UIManager>.instance.SetFxOrder(effectTF.gameObject, 901,"End");
        // Invoke calls the method by its name string, so renaming DespawnGameStartEffect stops the
        // despawn without any compile error.
        Invoke("DespawnGameStartEffect", 2);
    }
    private void DespawnGameStartEffect(){
        if(effectTF!=null){
            Singleton<FXManager>.instance.DespawnFX(effectTF);
        }
    }
    

    //设置玩家信息
    private void SetPlayerInfo(LGuiRootMgr mgr, List<PlayerData> playerDatas, GameTableProxy gameTableProxy)
    {
        // Seats are addressed by view position, not seat id: the table proxy maps each player's
        // seatId to the view position used to build the Player_0…_image and Name_0… node paths.
        for (int i = 0; i < playerDatas.Count; i++)
        {
            int viewPos = gameTableProxy.GetViewPos(playerDatas[i].seatId);
            string roleImagePath = StringUtils.GetPathString("Player_0", viewPos.ToString(), "_image");
            LGuiImage roleImage = mgr.Get(roleImagePath) as LGuiImage;
            if (roleImage != null)
            {
                var avatarList = playerDatas[i].avatar;
                
                if (avatarList != null && avatarList.Count > 0)
                {
                    // Only the first avatar item is used; its kind id, prefixed with item:, is the
                    // key to the avatar config that gives the portrait URL.
                    string configId = "item:" + avatarList[0].itemKindId;
                    AvatarConfig avatarConfig = null;
                    // When no config matches, the portrait keeps whatever it showed before and its
                    // active state is left unchanged.
                    if (GameConstDataMgr.avatarConfig.ContainsKey(configId))
                    {
                        avatarConfig = GameConstDataMgr.avatarConfig[configId];
                        roleImage.Texture = Singleton<GameTableMgr>.instance.GetKaiJuImage(avatarConfig.roleUrl);
                        roleImage.gameObject.SetActive(true);
                    }
                    else
                    {
                        Debug.Log("!GameConstDataMgr.avatarConfig.ContainsKey:" + configId);    
                    }
                }
                else
                {
                    Debug.Log("avatarList is null?:" + (avatarList == null) + "  avatarList Count:" + (avatarList == null ? 0 : avatarList.Count));
                }
            }
            else
            {
                Debug.Log("roleImage is null");    
            }
            
            
            // The name node is used without a null check, so the layout must contain a Name node
            // for each view position the proxy returns.
            string name = StringUtils.GetPathString("Name_0" + viewPos);
            
            ((mgr.Get(name) as LGuiText)).Text = GameUtility.FilterChar(playerDatas[i].name);
        }
    }

    public void ClearPlayerInfo(int count,GameTableProxy gameTableProxy)
    {
        LGuiRootMgr activeMgr = null;
        // Only counts of 4 and 2 map to a layout; any other count leaves activeMgr null, and the
        // method returns without clearing anything.
        if (count == 4)
        {
            activeMgr = isTwoVsTwo ? twoVsTwoMgr : comMgr;
        }
        else if (count == 2)
        {
            activeMgr = ernRenMgr;
        }

        if (activeMgr == null)
        {
            return;
        }

        for (int i = 0; i < count; i++)
        {
            // The loop index is passed as the seat id, so seats 0 through count-1 are blanked.
            int viewPos = gameTableProxy.GetViewPos(i);
            string roleImagePath = StringUtils.GetPathString("Player_0", viewPos.ToString(), "_image");
            var roleImage = (activeMgr.Get(roleImagePath) as LGuiImage);
            if (roleImage != null)
            {
                roleImage.ImageName = "";
            }

            string name = StringUtils.GetPathString("Name_0" + viewPos);
            ((activeMgr.Get(name) as LGuiText)).Text = "";
        }

    }

    protected override void RegisterComponent()
    {
    }

    protected override void RegisterMediator()
    {
        // Passes this panel to the mediator as its view component; the mediator's constructor
        // subscribes to OnKaiJuStart on it.
        this.AddMediator(new UIGameStartMediator(UIGameStartMediatorName, this));
    }

    public override void OnReset() {
        base.OnReset();
        // Cancelling both timers stops a pending show step or end step from running after the
        // reset.
        if (startAnimTimer != null) {
            startAnimTimer.Cancel(false);
        }
        if (endAnimTimer != null) {
            endAnimTimer.Cancel(false);
        }
        this.Show(false);
    }

    //展示开局动画
    public void Show(bool isShow)
    {
        if (comMgr != null)
        {
            comMgr.gameObject.SetActive(isShow);
        }
        if (ernRenMgr != null)
        {
            ernRenMgr.gameObject.SetActive(isShow);
        }
        if (twoVsTwoMgr != null)
        {
            twoVsTwoMgr.gameObject.SetActive(isShow);    
        }
    }
    public override void BeforeDispose()
    {
        if (comMgr != null && comMgr != null)
        {
            GameObject.DestroyImmediate(comMgr.gameObject);
        }
        base.BeforeDispose();
    }

}

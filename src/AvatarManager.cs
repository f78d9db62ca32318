/*
 * Keeps one avatar model alive across scene loads and moves it between UI screens.
 * LoadAvatarPrefab looks up a prefab name by item id and passes a callback to the resource
 * manager. CreateAvatarPrefab then builds an inactive root with the loaded body under it, and
 * ShowAvatar reparents, activates and animates it. Placement is carried in lastAavatarBasicInfo:
 * HideAvatar, ChangeAvatarPrefab and the end of ShowAvatar write it, and ShowAvatar and
 * ReplaceAvatarPrefab read it back. A root must exist before ChangeAvatarAttr, ShowAvatar or
 * RegisterAnim do anything. The sequence field holds the tween being played, and ResetAinim
 * finishes it before another starts.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DG.Tweening;
public class AvatarManager
{
    GameObject avatarRoot;
    public GameObject avatarBody;
    Sequence main2RoomAnim;
    Sequence start2MainAnim;
    Sequence room2MainAnim;
    Sequence game2RoomAnim;
    Sequence hand2OtherAnim;
    Sequence other2HandAnim;
    Sequence other2MainAnim;
    Sequence hand2MainAnim;
    Sequence main2HandAnim;
    Sequence main2OtherAnim;
    /// <summary>
    /// Snapshot of the root's local position, rotation and parent, the body's scale and the item
    /// id, used to restore placement after a hide or a prefab swap.
    /// </summary>
    AavatarBasicInfo lastAavatarBasicInfo;
    bool isInHide;
    /// <summary>
    /// Sequence started by ShowAvatar; its completion sets this back to null.
    /// </summary>
    Sequence sequence;
    GameObject changeFX;
    /// <summary>
    /// Set when the shop shadow is shown and consumed once by ShowAvatar's completion to play
    /// Change01.
    /// </summary>
    bool isShowChangeFX;
    int curItemId;
    public int CurItemId
    {
        get
        {
            return curItemId;
        }
    }
    /// <summary>
    /// Jumps the playing sequence to its end and drops the reference, so a tween that is still
    /// running cannot move the avatar after new placement is applied. Called before ShowAvatar
    /// plays a new sequence and before ReplaceAvatarPrefab destroys the root.
    /// </summary>
    void ResetAinim()
    {
        if(sequence!=null)
        {
            sequence.Complete();
            sequence = null;
        }
    }    


    /// <summary>
    /// 可支持 预加载小人
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="initCallBack"></param>
    public void InitAvatarPrefab(int itemId, AavatarBasicInfo showInfo, Action<bool> initCallBack = null)
    {
        // If a root already exists, this returns without calling initCallBack, so waiting callers
        // such as InitAndShowAvatarPrefab get no call; swapping an existing avatar goes through
        // ChangeAvatarPrefab.
        if (avatarRoot != null  )
        {
            return;
        }
        // obj is null both when loading fails and when LoadAvatarPrefab finds no config for the
        // item, so both cases report false.
        Action<string, System.Object, System.Object> avatarLoadedCall = (name, obj, arg) =>
        {
            if (obj == null)
            {
                Debug.LogError("Load module error!!! name == " + name);
                if (initCallBack != null) initCallBack(false);
                return;
            }
            else
            {
                // showInfo is dereferenced here and in ChangeAvatarAttr, so it must not be null on
                // this path.
                CreateAvatarPrefab(name, obj, showInfo);

                ChangeAvatarAttr(showInfo);
                if (initCallBack != null) initCallBack(true);             
            }
        };
        LoadAvatarPrefab(itemId, avatarLoadedCall);
    }

    public void InitAndShowAvatarPrefab(int itemId, AavatarBasicInfo showInfo,ShowAavatarInfo info)
    {
        // ShowAvatar runs even after a failed load; in that case it only logs an error because no
        // root exists.
        InitAvatarPrefab(itemId, showInfo,delegate(bool success) {
            ShowAvatar(info);
        });
    }

    public void ChangeAvatarPrefabAndShow(int itemId, AavatarBasicInfo showInfo, ShowAavatarInfo info)
    {
        // On failure nothing is shown; showInfo is optional here, unlike in InitAvatarPrefab.
        ChangeAvatarPrefab(itemId, delegate (bool success) {
            if (success)
            {
                if (showInfo!=null)
                {
                    ChangeAvatarAttr(showInfo);
                }
             
                ShowAvatar(info);
            }
        });
    }



    /// <summary>
    /// 直接修改当前小人 支持预加载
    /// </summary>
    /// <param name="itemId"></param>
    public void ChangeAvatarPrefab(int itemId, Action<bool> changeFinishCallBack = null)
    {
        // changeFinishCallBack is reached two ways: through the closure for load failures, and as
        // arg, which LoadAvatarPrefab forwards to the resource manager, for the success and
        // destroyed-root paths.
        Action<string, System.Object, System.Object> avatarLoadedCall = (name, obj, arg) =>
        {
            if (obj == null)
            {
                Debug.LogError("Load module error!!! name == " + name);
                if (changeFinishCallBack != null) changeFinishCallBack(false);
                return;
            }
            else
            {
                if (avatarRoot != null)
                {
                    // Captures the outgoing avatar's item id, transform values and parent before
                    // ReplaceAvatarPrefab destroys it. camereLayer is left unset, so the new
                    // avatar gets layer 5.
                    lastAavatarBasicInfo = new AavatarBasicInfo() { itemId = curItemId, localScale = avatarBody.transform.localScale, localEulerAngles = avatarRoot.transform.localEulerAngles, localPosi = avatarRoot.transform.localPosition,parent = avatarRoot.transform.parent };
                    ReplaceAvatarPrefab(name, obj);
                    var action = arg as Action<bool>;
                    if (action != null) action(true);
                }
                else
                {
                    // The root was destroyed between the request and the end of loading, and the
                    // loaded object is not used.
                    Debug.LogError("avatar have been destroy, changeAvatar fail");
                    var action = arg as Action<bool>;
                    if (action != null) action(false);
                }
            }
        };

        LoadAvatarPrefab(itemId, avatarLoadedCall, changeFinishCallBack);
    }

    /// <summary>
    /// 1、通用界面的roomPanel 打开时注入不同的小人需要小人的位置是不同的 可当前的位置 缩放,旋转 阴影的控制
    /// </summary>
    /// <param name="changeAavatarInfo"></param>
    public void ChangeAvatarAttr(AavatarBasicInfo changeAavatarInfo)
    {
        // A null field in changeAavatarInfo keeps the current value, so a caller can change, for
        // example, only the position.
        if (avatarRoot!=null)
        {
            avatarRoot.transform.localPosition = changeAavatarInfo.localPosi ?? avatarRoot.transform.localPosition;
            avatarRoot.transform.localEulerAngles = changeAavatarInfo.localEulerAngles ?? avatarRoot.transform.localEulerAngles ;
            avatarBody.transform.localScale= changeAavatarInfo.localScale ?? avatarBody.transform.localScale;

            if (changeAavatarInfo.shadowName!=null)
            {
                // The shadow gets the same scale as the body, or one when no scale is given.
                GameObject shadowObj = CreateShadow(changeAavatarInfo.shadowName, changeAavatarInfo.localScale ?? Vector3.one);

                // CreateShadow has just stored changeAavatarInfo.shadowName in the field, so this
                // tests the shadow that was just created.
                if (shadowName == "Avatar/Effects/Fx_Role_Shadow_Shop")
                {
                    // The change effect is created once and kept under the shadow, and later calls
                    // only reactivate it. CreateShadow destroys the old Shadow object along with
                    // its children; after that, Unity's null check reports the effect as null and
                    // a new one is made.
                    if (changeFX == null)
                    {
                        changeFX = FXManager.instance.GetFXPrefab("Avatar/Effects/Fx_Change");
                        changeFX.transform.SetParent(shadowObj.transform, false);
                        changeFX.transform.localPosition = Vector3.zero;
                    }
                    else
                    {
                        changeFX.SetActive(true);
                    }
                    isShowChangeFX = true;
                }
                else
                {
                    isShowChangeFX = false;
                }
            }
        }
        else
        {
            Debug.LogError("changeAvatarAttr fail, please call InitAvatar method first");
        }
    }

    public void HideAvatar()
    {
        // Repeated hides do nothing, so the snapshot from the first hide survives until ShowAvatar
        // clears isInHide.
        if (avatarRoot == null || avatarBody == null||isInHide==true)
            return;

        isInHide = true;

        Vector3 localPosi = new Vector3(avatarRoot.transform.localPosition.x, avatarRoot.transform.localPosition.y, avatarRoot.transform.localPosition.z);
        Vector3 localScale = new Vector3(avatarBody.transform.localScale.x, avatarBody.transform.localScale.y, avatarBody.transform.localScale.z);
        Vector3 localEulerAngles = avatarRoot.transform.localEulerAngles;

        // Only transform values are kept here, and ShowAvatar restores them after reparenting.
        lastAavatarBasicInfo = new AavatarBasicInfo() { localPosi = localPosi, localScale= localScale ,localEulerAngles= localEulerAngles};
        // Parks the root under the scene object named GameStart with its local values kept, then
        // deactivates it.
        avatarRoot.transform.SetParent(GameObject.Find("GameStart").transform, false);
        avatarRoot.gameObject.SetActive(false);
        // Change effects are destroyed outright rather than returned to the FX pool.
        ResetChangeAvatarFx(true);
    }

    public void DestoryAvatar()
    {
        ResetChangeAvatarFx(true);
        if (avatarBody!=null)
        {
            // The body goes back to the resource manager's pool, while the root, created with new
            // GameObject, is destroyed. Nulling both makes isPrefabExist false and lets
            // InitAvatarPrefab build again.
            AvatarResManager.instance.Despawn(avatarBody.transform);

            //禁止缓存 每次切换都重新加载身体
            avatarBody = null;
        }
        if (avatarRoot != null)
        {
            GameObject.DestroyImmediate(avatarRoot);
            avatarRoot = null;
        }
    }
    #region private method



    void LoadAvatarPrefab(int itemId, Action<string, System.Object, System.Object> avatarLoadedCall, System.Object args = null)
    {
        string prefabName;
        // For itemId 1001 the key is "item:1001"; the config's type field names the prefab to
        // request.
        string itemKey = "item:" + itemId;
        AvatarConfig mAvatarConfig;
        if (GameConstDataMgr.avatarConfig.TryGetValue(itemKey, out mAvatarConfig))
        {
            // curItemId changes as soon as the request starts, before loading finishes, and only
            // when the config exists.
            curItemId = itemId;
            prefabName = mAvatarConfig.type;
            AvatarResManager.instance.GetAvatorPrefab(prefabName, avatarLoadedCall, args);
        }
        else
        {
            Debug.LogError("avatarConfig do not contain keys:" + itemKey);
            // Reports a missing config through the same callback with a null object, which every
            // caller treats as failure.
            if (avatarLoadedCall != null) avatarLoadedCall(null, null, null);
        }
    }

    void CreateAvatarPrefab(string name, System.Object originObj,AavatarBasicInfo showInfo)
    {    
        // The root is a fresh object kept across scene loads. The loaded body is placed under it
        // at zero local position and rotation.
        avatarRoot = new GameObject("avatarRoot");
        GameObject.DontDestroyOnLoad(avatarRoot);
        avatarBody = originObj as GameObject;
        avatarBody.transform.SetParent(avatarRoot.transform, true);
        avatarBody.transform.localPosition = Vector3.zero;
        avatarBody.transform.localEulerAngles = Vector3.zero;
        avatarBody.name = "Body_" + name;
        //仓库小人 射击未打开前光源
        LightManager.instance.CreateLight();
        // The layer comes from showInfo.camereLayer, or 5 when it is unset, and is applied to the
        // root and its descendants.
        SetCameraLayerMask(showInfo.camereLayer ?? 5);
        // Stays inactive until ShowAvatar activates it.
        avatarRoot.gameObject.SetActive(false);
    }

    /// <summary>
    /// 替换预设 新预设信息 原预设内容 保留替换的预设的 transForm 信息 shadowName 信息
    /// </summary>
    /// <param name="name"></param>
    /// <param name="originObj"></param>
    void ReplaceAvatarPrefab(string name, System.Object originObj)
    {
        // The running sequence is finished before DestoryAvatar removes the transforms it
        // animates.
        ResetAinim();
        //全部销毁 新增小人信息
        DestoryAvatar();
        CreateAvatarPrefab(name, originObj, lastAavatarBasicInfo);
        //如果有parent 固定到指定node上
        if (lastAavatarBasicInfo.parent!=null)
        {
            // The next three lines overwrite local position, rotation and scale, so only the
            // parent carries over from this call. Missing values fall back to zero, zero and one.
            avatarRoot.transform.SetParent(lastAavatarBasicInfo.parent, true);
        }
        avatarRoot.transform.localPosition = lastAavatarBasicInfo.localPosi ?? Vector3.zero;
        avatarRoot.transform.localEulerAngles = lastAavatarBasicInfo.localEulerAngles ?? Vector3.zero;
        avatarBody.transform.localScale = lastAavatarBasicInfo.localScale ?? Vector3.one;
    }

    /// <summary>
    /// Keyed by effect name joined with parent name, so the same effect can sit under several
    /// parents at once.
    /// </summary>
    Dictionary<string, GameObject> changeAvatarFx = new Dictionary<string, GameObject>();
    /// <summary>
    /// With destory false the effects go back to the FX pool; with true they are destroyed. The
    /// dictionary is emptied in both cases.
    /// </summary>
    public void ResetChangeAvatarFx(bool destory = false)
    {
        if(changeAvatarFx!=null)
        {
            foreach (var tempFxInfo in changeAvatarFx)
            {
                if (!destory)
                {
                    FXManager.instance.DespawnFX(tempFxInfo.Value.transform);
                }
                else
                {
                    GameObject.DestroyImmediate(tempFxInfo.Value);
                }
            }
            changeAvatarFx.Clear();
        }
    }

    #endregion
    public void Dispose()
    {
        // Also drops the cached sequences; RegisterAnim rebuilds one on the next ShowAvatar.
        DestoryAvatar();
        animDic.Clear();
    }

    /// <summary>
    /// Last non-empty sorting layer passed to ShowAvatar, reused for effects in PlayChangeAvatarFx.
    /// </summary>
    string sortLayerName = "UI";
    /// <summary>
    /// Path of the last shadow made by CreateShadow; it stays empty until one is made.
    /// </summary>
    string shadowName = "";
    public void ShowAvatar(ShowAavatarInfo info)
    {
        if (avatarRoot == null)
        {
            Debug.LogError("please initAvatar first");
            return;
        }
        // The previous sequence is finished and pooled change effects are returned before the root
        // moves.
        ResetAinim();
        ResetChangeAvatarFx();

        // Local values are kept across the reparent, so they now apply in the new parent's space.
        avatarRoot.transform.SetParent(info.parentNode, false);
        // The hide snapshot is restored only when showing after HideAvatar; otherwise the current
        // local values stand.
        if (isInHide && lastAavatarBasicInfo!=null)
        {
            avatarRoot.transform.localEulerAngles = lastAavatarBasicInfo.localEulerAngles ?? avatarRoot.transform.localEulerAngles;
            avatarRoot.transform.localPosition = lastAavatarBasicInfo.localPosi ?? avatarRoot.transform.localPosition;
            avatarBody.transform.localScale = lastAavatarBasicInfo.localScale ?? avatarBody.transform.localScale;
        }
        isInHide = false;

        avatarRoot.gameObject.SetActive(true);

        // Recreates the stored shadow when one exists and the requested name differs from it;
        // info.shadowName itself is not created here.
        if (!string.IsNullOrEmpty(shadowName)&&info.shadowName!=shadowName)
        {
            CreateShadow(shadowName);
        }

        // Effect order defaults to 400, and PlayChangeAvatarFx uses 401, one higher.
        Singleton<UIManager>.instance.SetFxOrder(avatarRoot, info.fxOder ?? 400, info.sortLayerName);

        if (!string.IsNullOrEmpty(info.sortLayerName))
        {
            sortLayerName = info.sortLayerName;
        }



        var animBT = avatarBody.gameObject.GetComponent<AvatarAniBehaviorTree>();
        if (animBT == null)
            animBT = avatarBody.gameObject.AddComponent<AvatarAniBehaviorTree>();

        // Runs when the transition sequence finishes, or at once when no sequence exists for the
        // type.
        Action complete = () =>
        {
            if (info.rotateController != null)
            {
                GameObject controller = info.rotateController;
                BodyItem body = controller.GetComponent<BodyItem>();
                if (body == null)
                    body = controller.AddComponent<BodyItem>();
                body.SetAvatar(avatarBody);
                // A pending change effect wins over the requested state and is consumed once. The
                // choice is Change01, otherwise Idle01 for Idle, otherwise Show01.
                if (isShowChangeFX)
                {
                    animBT.SetBTAnimationArgu(AnimStateName.Change01.ToString(), true);
                    isShowChangeFX = false;
                }
                else
                {
                    if(info.animState ==AnimState.Idle)
                        animBT.SetBTAnimationArgu(AnimStateName.Idle01.ToString(),false);
                    else
                        animBT.SetBTAnimationArgu(AnimStateName.Show01.ToString(), true);
                }
            }

            // Win is set whether or not a rotateController exists, after any state set above.
            if (info.animState == AnimState.Win)
            {
                animBT.SetBTAnimationArgu(AnimStateName.Win.ToString(), true);
            }

            sequence = null;


            //不管动画是否结束 都保存分享配置信息 切换openId时 配置信息去掉
            if (avatarRoot != null &&avatarBody != null)
            {
                // Updates the snapshot with the final placement, creating it if absent; the values
                // are copied, not linked to the transforms.
                lastAavatarBasicInfo = lastAavatarBasicInfo ?? new AavatarBasicInfo();
                lastAavatarBasicInfo.localPosi = new Vector3(avatarRoot.transform.localPosition.x, avatarRoot.transform.localPosition.y, avatarRoot.transform.localPosition.z);
                lastAavatarBasicInfo.localScale = new Vector3(avatarBody.transform.localScale.x, avatarBody.transform.localScale.y, avatarBody.transform.localScale.z);
                lastAavatarBasicInfo.localEulerAngles = avatarRoot.transform.localEulerAngles;
            }
        };

        // With no type given, enum value 0 is used.
        AvatarAnimType type = info.avatarAnimType ?? 0;
        RegisterAnim(type);
        // Types that RegisterAnim has no branch for get no entry, so the completion runs
        // immediately.
        if(animDic.ContainsKey(type))
        {
            sequence = animDic[type];
            sequence.OnComplete(delegate ()
            {
                complete();
            });
            sequence.Play();
        }
        else
        {
            complete();
        }
    }

    GameObject CreateShadow(string shadowName, Vector3? localScale = null)
    {
        // Only one child named Shadow is kept: the old one is destroyed immediately before the new
        // one is attached.
        Transform shadow = avatarRoot.transform.Find("Shadow");
        if (shadow!=null)
        {
            GameObject.DestroyImmediate(shadow.gameObject);
        }

        GameObject shadowObj = FXManager.instance.GetFXPrefab(shadowName);
        shadowObj.transform.SetParent(avatarRoot.transform, false);
        shadowObj.name = "Shadow";
        shadowObj.transform.localPosition = Vector3.zero;
        // The shadow is turned 180 degrees about Y relative to the root.
        shadowObj.transform.localEulerAngles = new Vector3(0, 180, 0);
        shadowObj.transform.localScale = localScale ?? shadowObj.transform.localScale;
        // Remembered so ShowAvatar can recreate this shadow later.
        this.shadowName = shadowName;
        return shadowObj;
    }

    public void PlayChangeAvatarFx(List<AvatarChangeFx> avatarChangeFxes)
    {
        // Returns the previous effects to the pool first, so the list replaces what is shown
        // instead of adding to it.
        ResetChangeAvatarFx();

        foreach (var temp in avatarChangeFxes)
        {

            var fx = "Avatar/Effects/"+ temp.changeAvatarFx;
            // An effect and parent pair that repeats in the list is created only once.
            if (!changeAvatarFx.ContainsKey(temp.changeAvatarFx + temp.changeAvatarFxParent))
            {
                // Searches the avatar hierarchy for the named parent; if it is not found, the
                // effect is skipped and an error is logged.
                var parentTransform = GameUtility.FindChild(avatarRoot.transform, temp.changeAvatarFxParent);
                if (parentTransform != null)
                {
                    GameObject changeFx = FXManager.instance.GetFXPrefab(fx);
                    if (changeFx != null)
                    {
                        changeFx.transform.SetParent(parentTransform, false);
                        changeFx.transform.localPosition = Vector3.zero;
                        Singleton<UIManager>.instance.SetFxOrder(changeFx, 401, sortLayerName);
                        changeAvatarFx[temp.changeAvatarFx + temp.changeAvatarFxParent] = changeFx;
                    }
                }
                else
                {
                    Debug.LogError("temp.changeAvatarFxParent is null"); ;
                }
            }
        }
    }

    public void SetCameraLayerMask(int layer)
    {
        avatarRoot.layer = layer;
        // GetComponentsInChildren includes the root itself, and with default arguments it skips
        // inactive children.
        foreach (var keyPair in avatarRoot.GetComponentsInChildren<Transform>())
        {
            keyPair.gameObject.layer = layer;
        }
    }

    /// <summary>
    /// Last sequence built for each transition type; entries stay until Dispose.
    /// </summary>
    Dictionary<AvatarAnimType, Sequence> animDic = new Dictionary<AvatarAnimType, Sequence>();

    /// <summary>
    /// Each call rebuilds the sequence for the given type from fixed local coordinates, so the
    /// animation starts from the same spot wherever the avatar currently is.
    /// </summary>
    public void RegisterAnim(AvatarAnimType avatarAnimType)
    {
        if (avatarRoot ==null)
        {
            return;
        }

        if (avatarAnimType == AvatarAnimType.start2MainAnim)
        {
            start2MainAnim = DOTween.Sequence();
            // Snaps to (-357.2, -260) in zero time, nudges right to x -319.2 over 0.2 s, then
            // eases back with OutBack over 0.2 s.
            start2MainAnim.Append(avatarRoot.transform.DOLocalMove(new Vector3(-357.2f, -260), 0, false));
            start2MainAnim.Append(avatarRoot.transform.DOLocalMoveX(-319.2f, 0.2f, false));
            start2MainAnim.Append(avatarRoot.transform.DOLocalMoveX(-357.2f, 0.2f, false).SetEase(Ease.OutBack));
            animDic[AvatarAnimType.start2MainAnim] = start2MainAnim;
        }

        if (avatarAnimType == AvatarAnimType.main2RoomAnim)
        {
            main2RoomAnim = DOTween.Sequence();
            float width = 895;
            main2RoomAnim.Append(avatarRoot.transform.DOLocalMove(new Vector3(-357.2f, -260), 0, false));
            // The target simplifies to -(895 / 2), so x ends at -447.5 for any screen width.
            main2RoomAnim.Append(avatarRoot.transform.DOLocalMoveX(-((UIRoot.SelfAdaption.Width - width) / 2f + (width - UIRoot.SelfAdaption.Width / 2f)), 0.5f, false).SetEase(Ease.OutBack));
            animDic[AvatarAnimType.main2RoomAnim] = main2RoomAnim;
        }

        if (avatarAnimType == AvatarAnimType.room2MainAnim)
        {
            room2MainAnim = DOTween.Sequence();
            room2MainAnim.Append(avatarRoot.transform.DOLocalMove(new Vector3(-357.2f, -260), 0, false));
            room2MainAnim.Append(avatarRoot.transform.DOLocalMoveX(-319.2f, 0.3f, false));
            room2MainAnim.Append(avatarRoot.transform.DOLocalMoveX(-357.2f, 0.2f, false).SetEase(Ease.OutBack));
            animDic[AvatarAnimType.room2MainAnim] = room2MainAnim;
        }
        if (avatarAnimType == AvatarAnimType.game2RoomAnim)
        {
            game2RoomAnim = DOTween.Sequence();
            game2RoomAnim.Append(avatarRoot.transform.DOLocalMove(new Vector3(-357.2f, -260), 0, false));
            float width = 895;
            game2RoomAnim.Append(avatarRoot.transform.DOLocalMoveX(-((UIRoot.SelfAdaption.Width - width) / 2f + (width - UIRoot.SelfAdaption.Width / 2f)), 0.5f, false).SetEase(Ease.OutBack));
            animDic[AvatarAnimType.game2RoomAnim] = game2RoomAnim;
        }
        if (avatarAnimType == AvatarAnimType.other2Main)
        {
            other2MainAnim = DOTween.Sequence();
            other2MainAnim.Append(avatarRoot.transform.DOLocalMove(new Vector3(-332,-260), 0, false));
            other2MainAnim.Append(avatarRoot.transform.DOLocalMove(new Vector3(-357.2f,-260), 0.5f, false));
            animDic[AvatarAnimType.other2Main] = other2MainAnim;
        }

        if(avatarAnimType == AvatarAnimType.main2Hand)
        {
            main2HandAnim = DOTween.Sequence();
            // Appended tweens run one after another, so the move to (-332, -764, -2900) finishes
            // before the body scales to 600.
            main2HandAnim.Append(avatarRoot.transform.DOLocalMove(new Vector3(-332, -764,-2900), 0.5f, false));
            main2HandAnim.Append(avatarBody.transform.DOScale(new Vector3(600, 600, 600), 0.5f));
     
            animDic[AvatarAnimType.main2Hand] = main2HandAnim;
        }

        if (avatarAnimType == AvatarAnimType.hand2Other)
        {
            hand2OtherAnim = DOTween.Sequence();
            hand2OtherAnim.Append(avatarRoot.transform.DOLocalMove(new Vector3(-332, -260, -2900), 0.5f, false));
            hand2OtherAnim.Append(avatarBody.transform.DOScale(new Vector3(300, 300, 300), 0.5f));
            animDic[AvatarAnimType.hand2Other] = hand2OtherAnim;
        }

        if (avatarAnimType == AvatarAnimType.hand2Main)
        {
            hand2MainAnim = DOTween.Sequence();
            hand2MainAnim.Append(avatarRoot.transform.DOLocalMove(new Vector3(-332, -764), 0, false));
            float width = 770;
            // With width 770 the target x works out to -385 for any screen width, with y at -260
            // and z at 0.
            hand2MainAnim.Append(avatarRoot.transform.DOLocalMove(new Vector3(-((UIRoot.SelfAdaption.Width - width) / 2f + (width - UIRoot.SelfAdaption.Width / 2f)), -260), 0.5f, false));
            hand2MainAnim.Append(avatarBody.transform.DOScale(new Vector3(300, 300, 300),0.5f));
            animDic[AvatarAnimType.hand2Main] = hand2MainAnim;
        }

        if (avatarAnimType == AvatarAnimType.main2Other)
        {
            main2OtherAnim = DOTween.Sequence();
            float width = 770;
            main2OtherAnim.Append(avatarRoot.transform.DOLocalMove(new Vector3(-332, -260), 0, false));
            // Same -385 target as hand2Main, reached from (-332, -260) with no scaling.
            main2OtherAnim.Append(avatarRoot.transform.DOLocalMove(new Vector3(-((UIRoot.SelfAdaption.Width - width) / 2f + (width - UIRoot.SelfAdaption.Width / 2f)), -260), 0.5f, false));
            animDic[AvatarAnimType.main2Other] = main2OtherAnim;
        }
    }

    /// <summary>
    /// 播放show01动画不里面踢出 因为会切动画
    /// </summary>
    /// <returns></returns>
    public bool AnimationIsIdle()
    {
        // Stays false when the body is missing or has no animation tree.
        bool isIdle = false;
        if (avatarBody != null)
        {
            var animBT = avatarBody.GetComponent<AvatarAniBehaviorTree>();
            if (animBT != null && animBT.IsInIdle())
            {
                isIdle = true;
            }
        }

        return isIdle;
    }

    public bool isPrefabExist
    {
        get
        {
            return avatarRoot != null && avatarBody != null;
        }
    }
}

/*
 * Owns at most one model at a time, built from the avatar config entry "item:6002". CreateAvatar
 * clears any previous model and requests the prefab from AvatarResManager. In the load callback it
 * builds a root under the given parent, places the loaded body inside it and attaches a
 * JubaopenAnimationManager. ShowAvatar and HideAvatar toggle the root and set its sorting. The
 * Play methods forward to the attached animation component. RemoveAvatar, also reached through
 * Dispose, despawns the body and destroys the root.
 */
using Avatar;
using UnityEngine;
using DG.Tweening;

public class JubaopenAvatarManager
{
    public class JbpAvatarInfo
    {
        public GameObject avatarRoot;
        public string layerName;
        public int orderFx;
    }
    private GameObject mAvatarRoot;
    private GameObject mAvatarBody;

    private string mConfigTypeName = "item:6002";
    DG.Tweening.Sequence playAnim;

    #region Init & Release

    public JubaopenAvatarManager()
    {
    }

    public void Dispose()
    {
        RemoveAvatar();
    }
    #endregion

    #region Create & Remo
    /// <summary>
    /// mAvatarRoot is set only inside the load callback and is cleared just before the request. The
    /// returned root is the new one only if that callback has already run; otherwise the caller
    /// gets null.
    /// </summary>
    public GameObject CreateAvatar(Transform parent, Vector3 modelLocalScale, Vector3 avatarRootLocalPos, Vector3 avatarRootLocalEulerAngles)
    {
        if (parent == null)
        {
            return null;
        }
        AvatarConfig Config = GameConstDataMgr.avatarConfig[mConfigTypeName];
        string avatarName = "";
            if (Config != null)
            {
                avatarName = Config.type;
            }

            // The body goes back to AvatarResManager through Despawn before its parent root is
            // destroyed with DestroyImmediate.
            if (mAvatarBody != null)
            {
                Singleton<AvatarResManager>.instance.Despawn(mAvatarBody.transform);
                mAvatarBody = null;
            }
            if (mAvatarRoot != null)
            {
                GameObject.DestroyImmediate(mAvatarRoot);
                mAvatarRoot = null;
            }
            Singleton<AvatarResManager>.instance.GetAvatorPrefab(avatarName, (name, obj, arg) => {
                if (obj == null)
                {
                    Debug.LogError("Load module error!!! name == " + avatarName);
                    return;
                }
                // The root is created inside the callback, so a failed load leaves neither a root
                // nor a body.
                mAvatarRoot = new GameObject("JbpAvatarRoot");
                if (parent != null)
                {
                    // Local position and rotation are set right after this, so keeping the world
                    // position while parenting has no lasting effect.
                    mAvatarRoot.transform.SetParent(parent, true);
                }
            mAvatarRoot.transform.localPosition = avatarRootLocalPos;
            mAvatarRoot.transform.localEulerAngles = avatarRootLocalEulerAngles;

            mAvatarBody = obj as GameObject;

                mAvatarBody.name = "Jupaopeng";
                mAvatarBody.transform.SetParent(mAvatarRoot.transform, true);
                // Set after parenting, so the scale is relative to the root.
                mAvatarBody.transform.localScale = modelLocalScale;
                mAvatarBody.transform.localPosition = Vector3.zero;
                mAvatarBody.transform.localEulerAngles = Vector3.zero;

            // Adds the animation component only once. Its Init caches the Animator and starts
            // Idle.
            if (mAvatarBody.gameObject.GetComponent<JubaopenAnimationManager>() == null)
            {
                JubaopenAnimationManager jinbipenAni = mAvatarBody.gameObject.AddComponent<JubaopenAnimationManager>();
                jinbipenAni.Init();
            }
        });

        return mAvatarRoot;
    }

    /// <summary>
    /// Expects CreateAvatar's callback to have run, because it uses both mAvatarRoot and
    /// mAvatarBody directly.
    /// </summary>
    public void ShowAvatar(int orderlayer, string sortLayerName = "")
    {
        mAvatarRoot.gameObject.SetActive(true);
        Singleton<UIManager>.instance.SetFxOrder(mAvatarRoot, orderlayer, sortLayerName);

        if (mAvatarBody.gameObject.GetComponent<JubaopenAnimationManager>() == null)
        {
            JubaopenAnimationManager jinbipenAni = mAvatarBody.gameObject.AddComponent<JubaopenAnimationManager>();
            jinbipenAni.Init();
        }
    }

    public void HideAvatar()
    {
        if (mAvatarRoot == null)
            return;
        mAvatarRoot.gameObject.SetActive(false);
    }
    #endregion

    #region anim
    public void PlayIdle()
    {
        // Without a loaded model the request is dropped silently.
        if (mAvatarBody == null || mAvatarRoot == null)
        {
            return;
        }
        JubaopenAnimationManager mAnim = mAvatarBody.gameObject.GetComponent<JubaopenAnimationManager>();
        if (mAnim != null)
        {
            mAnim.PlayIdle();
        }
    }

    public void PlayFull()
    {
        if (mAvatarBody == null || mAvatarRoot == null)
        {
            return;
        }
        JubaopenAnimationManager mAnim = mAvatarBody.gameObject.GetComponent<JubaopenAnimationManager>();
        if (mAnim != null)
        {
            mAnim.PlayFull();
        }
    }

    public void PlayOpenAnim()
    {
        if (mAvatarBody == null || mAvatarRoot == null)
        {
            return;
        }
        JubaopenAnimationManager mAnim = mAvatarBody.gameObject.GetComponent<JubaopenAnimationManager>();
        if (mAnim != null)
        {
            mAnim.PlayOpen();
        }
    }

    public Transform GetAvatarBody()
    {
        if (mAvatarBody != null)
        {
            return mAvatarBody.transform;
        }
        else
        {
            return null;
        }
    }
    #endregion

    #region 其他
    public void RemoveAvatar()
    {
        if (mAvatarBody != null)
        {
            Singleton<AvatarResManager>.instance.Despawn(mAvatarBody.transform);
            mAvatarBody = null;
        }

        if (mAvatarRoot != null)
        {
            GameObject.DestroyImmediate(mAvatarRoot);
            mAvatarRoot = null;
        }
    }


    /// <summary>
    /// 设置layer层，摄像机视椎遮罩时用到
    /// </summary>
    /// <param name="layer"></param>
    public void SetCameraLayerMask(int layer)
    {
        if (mAvatarRoot != null)
        {
            // GetComponentsInChildren also returns the root's own Transform and skips inactive
            // children, so inactive objects keep their old layer.
            mAvatarRoot.layer = layer;
            foreach (Transform obj in mAvatarRoot.GetComponentsInChildren<Transform>())
            {
                obj.gameObject.layer = layer;
            }
        }
    }


    #endregion
}

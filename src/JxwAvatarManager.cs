/*
 * Keeps one model per panel name, tracked in avatarRootDic, avatarBodyDic and hatDic, which are
 * added to and removed from together. CreateAvatar loads the "item:6000" model. In the load
 * callback it builds the root, body, shadow effect and JxwAniBehaviorTree, then registers them
 * under the panel. CretaeHat attaches a hat prefab under the head bone. ShowAvatar activates a
 * registered model, sets its sorting order and plays a tween sequence from RegisterAnim. RemoveHat
 * and RemoveAvatar destroy objects and drop entries.
 */
using System.Collections.Generic;
using Avatar;
using UnityEngine;
using DG.Tweening;

public class JxwAvatarManager : MonoSingleton<JxwAvatarManager>
{
    public class AvatarInfo
    {
        public GameObject avatarRoot;
        public string layerName;
        public int orderFx;
    }

    public class HatInfo
    {
        public GameObject hat;
        public string hatName;
    }

    /// <summary>
    /// A panel has a hatDic entry only while it also has entries here and in avatarBodyDic.
    /// </summary>
    public Dictionary<string, AvatarInfo> avatarRootDic = new Dictionary<string, AvatarInfo>();
    public Dictionary<string, GameObject> avatarBodyDic = new Dictionary<string, GameObject>();
    public Dictionary<string, HatInfo> hatDic = new Dictionary<string, HatInfo>();
    /// <summary>
    /// Keyed by animation type, not by panel, so only the sequence registered last for a type is
    /// kept.
    /// </summary>
    private Dictionary<JxwAnimType, Sequence> animDic = new Dictionary<JxwAnimType, Sequence>();
    private Sequence start2MainAnim;
    private Sequence main2MascotAnim;
    private string hatRootPath = "Avatar/Hat/";


    #region Create
    /// <summary>
    /// Only the bookkeeping is cleared; models and hats already created stay in the scene.
    /// </summary>
    public override void Dispose()
    {
        avatarRootDic.Clear();
        avatarBodyDic.Clear();
        hatDic.Clear();
        animDic.Clear();
        base.Dispose();
    }
    public GameObject CreateAvatar(string panelName, string ShadowFXName, Transform parent, Vector3 modelLocalScale, Vector3 avatarRootLocalPos, Vector3 avatarRootLocalEulerAngles, bool isAutoPlayAni = false)
    {
        AvatarConfig Config = GameConstDataMgr.avatarConfig["item:6000"];
        string avatarName = "";
        if (Config != null)
        {
            avatarName = Config.type;
        }

        GameObject avatarRoot = null;
        GameObject avatarBody = null;

        // The hat sits under the body's head bone inside the root. Destroying the root takes the
        // hat with it, so only the hat's entry needs dropping.
        if (avatarRootDic.ContainsKey(panelName))
        {
            GameObject.DestroyImmediate(avatarRootDic[panelName].avatarRoot);
            GameObject.DestroyImmediate(avatarBodyDic[panelName]);
            avatarRootDic.Remove(panelName);
            avatarBodyDic.Remove(panelName);
            hatDic.Remove(panelName);
        }

        Singleton<AvatarResManager>.instance.GetAvatorPrefab(avatarName, (name, obj, arg) =>
        {
            if (obj == null)
            {
                Debug.LogError("Load module error!!! name == Body");
                return;
            }

            avatarRoot = new GameObject("JxwAvatarRoot");
            if (parent != null)
            {
                avatarRoot.transform.SetParent(parent, true);
            }

            avatarRoot.transform.localPosition = avatarRootLocalPos;
            avatarRoot.transform.localEulerAngles = avatarRootLocalEulerAngles;

            avatarBody = obj as GameObject;

            avatarBody.name = "Body";
            avatarBody.transform.SetParent(avatarRoot.transform, true);
            avatarBody.transform.localScale = modelLocalScale;
            avatarBody.transform.localPosition = Vector3.zero;
            avatarBody.transform.localEulerAngles = Vector3.zero;

            // The shadow is first placed in the root's space with scale modelLocalScale / 600,
            // zero position and a 180 degree turn about y. It is then moved under Shadow_point,
            // keeping that world pose. Example: a model scale of (600, 600, 600) gives a shadow
            // scale of (1, 1, 1).
            GameObject shadowFx = Singleton<FXManager>.instance.GetFXPrefab(ShadowFXName);
            Transform trans = avatarBody.transform.Find("Root/Shadow_point");
            shadowFx.transform.SetParent(avatarRoot.transform,false);
            shadowFx.name = "Shadow";
            shadowFx.transform.localScale = modelLocalScale / 600;
            shadowFx.transform.localPosition = Vector3.zero;
            shadowFx.transform.localEulerAngles = new Vector3(0, 180f, 0);
            shadowFx.transform.SetParent(trans);

            if (avatarBody.gameObject.GetComponent<JxwAniBehaviorTree>() == null)
            {
                // The tree type is set from the panel name only when the component is first added
                // here.
                JxwAniBehaviorTree jbt = avatarBody.gameObject.AddComponent<JxwAniBehaviorTree>();
                jbt.SetTreeType(panelName);
            }
            // Registered only in the load callback; a model registered for the panel by an earlier
            // load is destroyed and replaced.
            if (avatarRootDic.ContainsKey(panelName))
            {
                GameObject.DestroyImmediate(avatarRootDic[panelName].avatarRoot);
                GameObject.DestroyImmediate(avatarBodyDic[panelName]);
                avatarRootDic.Remove(panelName);
                avatarBodyDic.Remove(panelName);
                hatDic.Remove(panelName);
            }
            avatarRootDic.Add(panelName, new AvatarInfo() { avatarRoot = avatarRoot });
            avatarBodyDic.Add(panelName, avatarBody);

        });

        // avatarRoot is assigned only in the callback. This is the new root only if the load
        // finished before the call returned; otherwise it is null.
        return avatarRoot;
    }

    /// <summary>
    /// Returns null without changes when the panel already wears a hat of the same name. A
    /// different hat is destroyed first, and only then are the avatar and the resource checked, so
    /// a failed call can leave the panel with no hat. The prefab loads from Resources under
    /// hatRootPath and is placed under the head bone.
    /// </summary>
    public GameObject CretaeHat(string panelName, string hatName, Vector3 localScale, Vector3 localPos, Vector3 localEulerAngles, bool isAutoPlayAni = false)
    {

        GameObject hatObj = null;

        string path = hatRootPath + hatName;

        if (hatDic.ContainsKey(panelName))
        {
            if (hatName == hatDic[panelName].hatName)
            { return null; }
            GameObject.DestroyImmediate(hatDic[panelName].hat);
            hatDic.Remove(panelName);
        }

        if (!avatarRootDic.ContainsKey(panelName))
        {
            return null;
        }

        if (avatarRootDic[panelName].avatarRoot == null)
        {
            return null;
        }
        GameObject hatGo = Resources.Load(path) as GameObject;
        if (hatGo == null)
        {
            Debug.LogError("Load module error!!! name == Body");
        }
        else
        {
            // The path starts at "Body", the name CreateAvatar gives the body, so this bone lookup
            // depends on that renaming.
            Transform hatTran = avatarRootDic[panelName].avatarRoot.transform.Find("Body/Root/Jxw_Spine_02/Jxw_Spine_01/Jxw_Head");
            // Parenting keeps the world pose, but the local transform is then overwritten with the
            // given values.
            hatObj = GameObject.Instantiate(hatGo, hatTran, true);
            hatObj.name = "Hat";
            hatObj.transform.localScale = localScale;
            hatObj.transform.localPosition = localPos;
            hatObj.transform.localEulerAngles = localEulerAngles;
            hatDic.Add(panelName, new HatInfo() { hat = hatObj, hatName = hatName });
        }

        return hatObj;
    }

    #endregion

    #region 对外接口
    /// <summary>
    /// Records the layer name and order 802 on the panel's entry and adds a JxwAniBehaviorTree if
    /// one is missing, without setting a tree type. It then rebuilds the sequence for the animation
    /// type and plays it. Unknown panels are ignored.
    /// </summary>
    public void ShowAvatar(string panelName, JxwAnimType avatarAnimType, string sortLayerName = "")
    {
        if (!avatarRootDic.ContainsKey(panelName))
        {
            return;
        }

        GameObject avatarRoot = avatarRootDic[panelName].avatarRoot;
        GameObject avatarBody = avatarBodyDic[panelName];
        avatarRootDic[panelName].layerName = sortLayerName;
        avatarRootDic[panelName].orderFx = 802;
        avatarRoot.gameObject.SetActive(true);

        Singleton<UIManager>.instance.SetFxOrder(avatarRoot, 802, sortLayerName);

        if (avatarBody.gameObject.GetComponent<JxwAniBehaviorTree>() == null)
        {
            JxwAniBehaviorTree jbt = avatarBody.gameObject.AddComponent<JxwAniBehaviorTree>();
        }

        RegisterAnim(avatarRoot, avatarAnimType);
        if(animDic.ContainsKey(avatarAnimType))
        {
            animDic[avatarAnimType].Play();
        }
    }

    /// <summary>
    /// Both tweens have duration 0, so the sequence snaps the root to its end pose and the OutBack
    /// ease has nothing to shape. Example: start2MainAnim turns the root to (0, 180, 0) and moves
    /// it to local (-146.3, -255, 100). Any other type registers nothing, so ShowAvatar plays
    /// nothing for it.
    /// </summary>
    public void RegisterAnim(GameObject avatarRoot, JxwAnimType avatarAnimType)
    {
        if(avatarAnimType == JxwAnimType.start2MainAnim)
        {
            start2MainAnim = DOTween.Sequence();
            start2MainAnim.Append(avatarRoot.transform.DOLocalRotate(new Vector3(0, 180, 0), 0, RotateMode.Fast));
            start2MainAnim.Append(avatarRoot.transform.DOLocalMove(new Vector3(-146.3f, -255f, 100), 0).SetEase(Ease.OutBack));
            animDic[JxwAnimType.start2MainAnim] = start2MainAnim;
        }
        else if(avatarAnimType == JxwAnimType.main2MascotAnim)
        {
            main2MascotAnim = DOTween.Sequence();
            main2MascotAnim.Append(avatarRoot.transform.DOLocalRotate(new Vector3(0, 180, 0), 0, RotateMode.Fast));
            main2MascotAnim.Append(avatarRoot.transform.DOLocalMove(new Vector3(0f, -200f, -100), 0).SetEase(Ease.OutBack));
            animDic[JxwAnimType.main2MascotAnim] = main2MascotAnim;
        }
    }

    /// <summary>
    /// Destroys the panel's hat object and forgets the hat entry.
    /// </summary>
    public void RemoveHat(string panel)
    {
        if (hatDic.ContainsKey(panel))
        {
            GameObject.DestroyImmediate(hatDic[panel].hat);
            hatDic.Remove(panel);
        }
    }

    /// <summary>
    /// As in CreateAvatar, the hat is destroyed along with its root, so here its entry is only
    /// dropped.
    /// </summary>
    public void RemoveAvatar(string panelName)
    {
        if (avatarRootDic.ContainsKey(panelName))
        {
            GameObject.DestroyImmediate(avatarRootDic[panelName].avatarRoot);
            GameObject.DestroyImmediate(avatarBodyDic[panelName]);
            avatarRootDic.Remove(panelName);
            avatarBodyDic.Remove(panelName);

            if (hatDic.ContainsKey(panelName))
            {
                hatDic.Remove(panelName);
            }
        }
    }
    #endregion

}

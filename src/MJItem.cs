/*
 * Represents one mahjong tile object. It stores the tile value and the suit derived from it, along
 * with per-tile flags, and it manages pooled attachments taken from MJResMgr and FXManager: up to
 * three kinds of shadow, a laizi tag and a chicken tag. Init resets per-use state when the tile
 * takes a new value. Clear returns every attachment to its pool and is meant to run before the
 * tile itself is recycled. RotateAroundBottom starts a timed turn about the tile's bottom edge,
 * which Update advances each frame until the tile snaps to zero local rotation.
 */
using UnityEngine;

public class MJItem : MonoBehaviour
{
    /// <summary>
    /// 麻将值
    /// </summary>
    public int mjV;
    /// <summary>
    /// 麻将花色
    /// </summary>
    public ColorType colorType = ColorType.NULL;
    /// <summary>
    /// 盒子碰撞器
    /// </summary>
    public BoxCollider boxCollider;
    /// <summary>
    /// 麻将在手牌中的index
    /// </summary>

    public int index;

    public bool isSelect = false;

    public bool isDrag = false;

    public bool isDirectGive = false;

    public bool isGray = false;
    /// <summary>
    /// 原始材质
    /// </summary>
    public Material preMat;
    /// <summary>
    /// 是打出去的，但后端还没计算出来的那种麻将
    /// 用作判断下是否真的打出去麻将
    /// </summary>
    public bool isMPOffset = false;

    public bool isNotClick = false;

    public bool isCanNotDrag = false;

    public bool IsFlipIndex = false;
    /// <summary>
    /// 正常模型
    /// </summary>
    private GameObject downPaiP;
    /// <summary>
    /// 平躺的影子
    /// </summary>
    private GameObject standPaiP;
    /// <summary>
    /// 向上立的影子
    /// </summary>
    private GameObject upPaiP;
    /// <summary>
    /// 癞子标签
    /// </summary>
    private GameObject laiziGbj;
    /// <summary>
    /// 吃鸡标签
    /// </summary>
    private GameObject chickenGbj;

    /// <summary>
    /// 围绕点旋转
    /// </summary>
    private Vector3 aroundPoint = Vector3.zero;

    /// <summary>
    /// Set by RotateAroundBottom and cleared by Rotate or Init; while it is true, further
    /// RotateAroundBottom calls are ignored.
    /// </summary>
    private bool isRotateAround = false;
    /// <summary>
    /// Rotation speed in degrees per second; deltaValue, timer and duration only matter while
    /// isRotateAround is true.
    /// </summary>
    private float deltaValue;
    private float timer;
    private float duration;

    void Start()
    {
        // The collider is looked up only in Start, so until then boxCollider holds whatever was
        // assigned beforehand.
        boxCollider = transform.GetComponent<BoxCollider>();
    }

    void Update()
    {
        if (isRotateAround)
        {
            Rotate();
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(int value)
    {
        mjV = value;
        // The suit is the tens digit by integer division, e.g. 23 gives (ColorType)2 and 7 gives
        // (ColorType)0, while mjV keeps the whole value.
        colorType = (ColorType)(value / 10);
        transform.localPosition = Vector3.zero;
        // Init leaves isDrag, isDirectGive, isMPOffset, preMat and all attachments untouched;
        // Clear is what removes the attachments.
        isSelect = false;
        isGray = false;
        // -1 is a value no list position can take, so the tile counts as unplaced until a caller
        // assigns an index.
        index = -1;
        isRotateAround = false;
        isNotClick = false;
        isCanNotDrag = false;
        IsFlipIndex = false;    
    }

    /// <summary>
    /// 围绕底部旋转
    /// </summary>
    public void RotateAroundBottom(float aAngle, float aDuration)
    {
        if (!isRotateAround)
        {
            // Degrees per second, e.g. 90 degrees over 0.5 s gives 180, applied each frame scaled
            // by Time.deltaTime.
            deltaValue = aAngle / aDuration;
            // The pivot lies half the tile's z size down along its up axis and half its y size
            // back along its forward axis, in world space because RotateAround takes a world
            // point.
            aroundPoint = transform.position - transform.up * GameConstDef.MjSize.z * 0.5f - transform.forward * GameConstDef.MjSize.y * 0.5f;
            timer = 0;
            duration = aDuration;
            isRotateAround = true;
        }
    }

    private void Rotate()
    {
        timer += Time.deltaTime;
        // Rotation ends when the time runs out, or earlier once the local rotation reads exactly
        // zero, so a tile that starts at zero rotation stops on the first frame.
        if (timer >= duration || transform.localEulerAngles.Equals(Vector3.zero))
        {
            // The final snap zeroes local y, z and rotation but keeps x, which discards any drift
            // from the stepwise pivot rotation.
            Vector3 pos = transform.localPosition;
            pos.y = 0;
            pos.z = 0;
            transform.localPosition = pos;
            transform.localRotation = Quaternion.Euler(Vector3.zero);
            isRotateAround = false;
            return;
        }
        // The axis is the tile's current right vector, read again every frame, and each step is
        // speed times frame time, so the total angle only approximates aAngle.
        transform.RotateAround(aroundPoint, transform.right, deltaValue * Time.deltaTime);
    }

    /// <summary>
    /// 销毁影子掉
    /// </summary>
    private void DestroyShadow()
    {
        // Each shadow goes back to the MJResMgr pool and its field is nulled, so SetShadowMode
        // fetches a fresh one next time.
        if (downPaiP != null)
        {
            Singleton<MJResMgr>.instance.DespawnShadow(downPaiP.transform);
            downPaiP = null;
        }

        if (standPaiP != null)
        {
            Singleton<MJResMgr>.instance.DespawnShadow(standPaiP.transform);
            standPaiP = null;
        }

        if (upPaiP != null)
        {
            Singleton<MJResMgr>.instance.DespawnShadow(upPaiP.transform);
            upPaiP = null;
        }
    }

    /// <summary>
    /// Shadow kinds for SetShadowMode; None removes all of them.
    /// </summary>
    public enum MJItemShadow
    {
        None = 0,
        Down = 1,
        Stand = 2,
        Up = 3,
    }
    /// <summary>
    /// 设置显示麻将影子（三种）
    /// </summary>
    public void SetShadowMode(MJItemShadow sMJItemShadow)
    {
        // Only the requested kind is attached and any other kinds stay, so callers switch modes by
        // setting None first, as HideOwnCard in OtherOwnHandHandler does.
        switch (sMJItemShadow)
        {
            case MJItemShadow.None:
                {
                    DestroyShadow();
                    break;
                }
            case MJItemShadow.Down:
                {
                    if (downPaiP == null)
                    {
                        // Each kind is fetched from the pool once and then reused; later calls
                        // only re-parent it and reset its transform to the tile's origin.
                        downPaiP = Singleton<MJResMgr>.instance.GetShadow("mjpai_shadow_01");
                    }
                    downPaiP.transform.SetParent(transform);
                    downPaiP.transform.localPosition = Vector3.zero;
                    downPaiP.transform.localScale = Vector3.one;
                    downPaiP.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    break;
                }
            case MJItemShadow.Stand:
                {
                    if (standPaiP == null)
                    {
                        standPaiP = Singleton<MJResMgr>.instance.GetShadow("mjpai_shadow_02");
                    }
                    standPaiP.transform.SetParent(transform);
                    standPaiP.transform.localPosition = Vector3.zero;
                    standPaiP.transform.localScale = Vector3.one;
                    standPaiP.transform.localRotation = Quaternion.Euler(Vector3.zero);
                }
                break;
            case MJItemShadow.Up:
                {
                    if (upPaiP == null)
                    {
                        upPaiP = Singleton<MJResMgr>.instance.GetShadow("mjpai_shadow_03");
                    }
                    upPaiP.transform.SetParent(transform);
                    // This shadow sits slightly behind the tile on local z instead of at its
                    // origin.
                    upPaiP.transform.localPosition = new Vector3(0, 0, -0.002f);
                    upPaiP.transform.localScale = Vector3.one;
                    upPaiP.transform.localRotation = Quaternion.Euler(Vector3.zero);
                }
                break;
        }
    }

    /// <summary>
    /// 创建癞子标签
    /// </summary>
    public void ShowLaiziTag(int layer = 9, float scale = 1f)
    {
        if (laiziGbj == null)
        {
            // The laizi tag is fetched once and reused; repeated calls only reapply placement,
            // scale and layer.
            laiziGbj = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_Mj_Laizi");
        }
        laiziGbj.transform.SetParent(transform);
        laiziGbj.transform.localPosition = Vector3.zero;
        laiziGbj.transform.localScale = new Vector3(scale, scale, scale);
        laiziGbj.transform.localRotation = Quaternion.Euler(Vector3.zero);
        laiziGbj.layer = layer;
        // SetLayer walks the whole effect hierarchy, because setting the root's layer does not
        // change its children.
        SetLayer(laiziGbj, layer);
    }

    /// <summary>
    /// 隐藏癞子标签
    /// </summary>
    public void HideLaiziTag()
    {
        if (laiziGbj != null)
        {
            Singleton<FXManager>.instance.DespawnFX(laiziGbj.transform);
            laiziGbj = null;
        }
    }

    /// <summary>
    /// 显示吃鸡标签
    /// </summary>
    public void ShowChickTypeTag(string fxType, int layer = 9, float scale = 1f)
    {
        // A null or empty path returns early and leaves any existing chicken tag in place.
        if (string.IsNullOrEmpty(fxType))
        {
            return;
        }
                     
        // Unlike the laizi tag, the chicken tag is always despawned and fetched again, so a
        // different path swaps the effect.
        if (chickenGbj != null)
        {
            Singleton<FXManager>.instance.DespawnFX(chickenGbj.transform);
            chickenGbj = null;
        }
        chickenGbj = Singleton<FXManager>.instance.GetFXPrefab(fxType);
        chickenGbj.transform.SetParent(transform);
        chickenGbj.transform.localPosition = Vector3.zero;
        chickenGbj.transform.localScale = new Vector3(scale, scale, scale);
        chickenGbj.transform.localRotation = Quaternion.Euler(Vector3.zero);
        chickenGbj.layer = layer;
        SetLayer(chickenGbj, layer);
    }

    /// <summary>
    /// RefreshAllChickenMjs in OpenlyHandle uses this check to keep a tag already placed by
    /// RefreshChickenTile.
    /// </summary>
    public bool IsAleardyHasChicken()
    {
        if(chickenGbj != null)
        {
            return true;
        }
        return false;
    }
    public void HideChickTypeTag()
    {
        if (chickenGbj != null)
        {
            Singleton<FXManager>.instance.DespawnFX(chickenGbj.transform);
            chickenGbj = null;
        }
    }

    public void SetLayer(GameObject go, int layer)
    {
        // GetComponentsInChildren includes the root transform and, by default, only active
        // objects, so inactive children keep their old layer.
        Transform[] transforms = go.GetComponentsInChildren<Transform>();

        foreach (Transform tran in transforms)
        {
            tran.gameObject.layer = layer;
        }
    }

    /// <summary>
    /// 回收MJItem时需调用清除接口，清除标签等
    /// </summary>
    public void Clear()
    {
        // All three attachment kinds are despawned and nulled here, so none stay parented to the
        // tile when it is recycled.
        DestroyShadow();
        HideLaiziTag();
        HideChickTypeTag();
    }
}

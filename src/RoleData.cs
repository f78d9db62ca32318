/*
 * Holds a player's profile, currency balances, worn items and bag as public fields, which
 * RoleProxy fills and updates. Avatar display, change effects and animation state go through one
 * private AvatarManager, and the avatar methods here only forward to it. Read-only properties
 * derive values from this state: bag lookups by item kind, formatted money text, gender, and
 * charge-level layer names. The bag properties cope with a null bagData. The behaviour-tree lookup
 * needs a loaded avatar prefab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoleData
{
    public int code;                    //协议码
    public long userId;                  //用户ID
    public string authorCode;
    public bool bindMobile;
    public string userName;
    public string phonenumber;
    public int sex;
    public int baobeika;            // 包赔卡
    public int shuangbeika;         // 双倍卡
    public long diamond;
    /// <summary>
    /// Both increase fields are written by RoleProxy.UpdateMoney only when a new balance is higher
    /// than the old one, and they hold the difference. Otherwise they keep their last value.
    /// </summary>
    public long increaseDiamond;
    public long increaseChip;
    public long chip;
    public long coupon;             //话费
    /// <summary>
    /// RoleProxy.IsNewUser sets this to 1 on the registration day and to -1 on later days.
    /// </summary>
    public int isNewUser;          //是否为新用户
    public int loginDay;           //用户登录天数

    public string purl;             //head

   

    /// <summary>
    /// RoleProxy.InitRoleData creates the avatar, background and table entries. The Jxw entry is
    /// created here, so it exists from construction.
    /// </summary>
    public WearingAvatarData wearingAvatarData;
    public WearingBGData wearingBGData;
    public WearingTableData wearingTableData;
    public WearingJxwData wearingJxwData = new WearingJxwData();

    public UserDetailInfo userDetailInfo;          //用户详细信息
    /// <summary>
    /// This stays null until it is assigned. While it is null, the bag properties below return
    /// false or 0.
    /// </summary>
    public BagData bagData = null; //背包数据

    /// <summary>
    /// Every avatar method below forwards to this one manager, so they all act on the same avatar
    /// state.
    /// </summary>
    private AvatarManager avatarManager = new AvatarManager();
    public void PlayChangeAvatarFx(List<AvatarChangeFx> avatarChangeFxes)
    {
        avatarManager.PlayChangeAvatarFx(avatarChangeFxes);
    }

    public bool AnimationIsIdle()
    {
        return avatarManager.AnimationIsIdle();
    }

    public void ResetChangeAvatarFx()
    {
        avatarManager.ResetChangeAvatarFx(false);
    }

    public int CurItemId
    {
        get { return avatarManager.CurItemId; }
    }

    public bool isPrefabExist
    {
        get { return avatarManager.isPrefabExist; }
    }

    public AvatarAniBehaviorTree GetAvatarAniBehaviorTree()
    {
        // With no prefab loaded this returns null. Otherwise it returns the behaviour-tree
        // component on the avatar body, and Unity's GetComponent gives null if the body has none.
        if (avatarManager.isPrefabExist)
        {
            var behaviorTree = avatarManager.avatarBody.GetComponent<AvatarAniBehaviorTree>();
            return behaviorTree;
        }
        return null;
    }

    public void ShowAvatar(ShowAavatarInfo info)
    {
        avatarManager.ShowAvatar(info);
    }

   public void ChangeAvatarPrefab(int itemId, Action<bool> changeFinishCallBack = null)
    {
        avatarManager.ChangeAvatarPrefab(itemId, changeFinishCallBack);
    }

    public void ChangeAvatarPrefabAndShow(int itemId,AavatarBasicInfo showInfo,ShowAavatarInfo info)
    {
        avatarManager.ChangeAvatarPrefabAndShow(itemId, showInfo, info);
    }


    public void InitAvatarPrefab(int itemId, AavatarBasicInfo showInfo)
    {
        avatarManager.InitAvatarPrefab(itemId, showInfo, null);
    }

    public void HideAvatar()
    {
        avatarManager.HideAvatar();
    }

    public void DestoryAvatar()
    {
        avatarManager.DestoryAvatar();
    }

    // 是否拥有双倍卡
    public bool ExistShuangBeiInBag
    {
        get
        {
            if (bagData != null)
            {
                // This is true only if some bag entry has kind 4513 and a positive count. An entry
                // with count 0 does not qualify.
                return bagData.details.Exists((BagDetail data) => { return (data.itemKindId == 4513) && (data.itemNum > 0); });
            }
            return false;
        }
    }

    // 红中赖子数量
    public int HongZhongLaiziCount
    {
        get
        {
            if (bagData == null)
            {
                return 0;
            }
            // Find takes the first entry of kind 8106 and returns its count as stored. It returns
            // 0 when no such entry exists.
            BagDetail detail = bagData.details.Find((BagDetail data) => { return (data.itemKindId == 8106); });
            if (detail != null)
            {
                return detail.itemNum;
            }
            return 0;
        }
    }

    // 是否拥有免赔卡
    public bool ExistMianPeiInBag
    {
        get
        {
            if (bagData != null)
            {
                return bagData.details.Exists((BagDetail data) => { return (data.itemKindId == 4515) && (data.itemNum > 0); });
            }
            return false;
        }
    }

    // chip 文本形式
    public string GetChipTx
    {
        // Chip, diamond and coupon text all use the same money formatter with the same second
        // argument 4, so they display alike.
        get { return GameUtility.GetMoneyTxt(chip, 4); }
    }

    // diamond 文本形式
    public string GetDiamondTx
    {
        get { return GameUtility.GetMoneyTxt(diamond, 4); }
    }

    // 话费券 文本形式
    public string GetCouponTx
    {
        get { return GameUtility.GetMoneyTxt(coupon, 4); }
    }

    /// <summary>
    /// 是否是男玩家
    /// </summary>
    public bool isBoy
    {
        get
        {
            // Only sex value 0 counts as male. The field's default of 0 therefore reads as male
            // until the field is set.
            if (sex == 0)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// This starts at NULL. RoleProxy.setChargeLevel overwrites it by casting a table index to the
    /// enum.
    /// </summary>
    private UserChargeLevel _userChargeLevel = UserChargeLevel.NULL;
    public UserChargeLevel UserChargeLevel
    {
        get { return _userChargeLevel; }
        set { _userChargeLevel = value; }
    }
    public string UserChargeLevelLayer
    {
        get
        {
            // The three levels sR, tR and mR collapse into one layer name. NULL gets its own name,
            // and every other level falls through to BHR.
            if(UserChargeLevel == UserChargeLevel.NULL)
            {
                return "NULLR";
            }
            else if(UserChargeLevel == UserChargeLevel.sR ||
               UserChargeLevel == UserChargeLevel.tR ||
               UserChargeLevel == UserChargeLevel.mR)
            {
                return "STMR";
            }
            else
            {
                return "BHR";
            }
        }
    }

    public string UserChargeLevelLayerOne2One
    {
        get
        {
            // Unlike UserChargeLevelLayer, sR, tR and mR each get their own name here. Other
            // non-NULL levels still give BHR.
            if (UserChargeLevel == UserChargeLevel.NULL)
            {
                return "NULLR";
            }
            else if (UserChargeLevel == UserChargeLevel.sR)
            {
                return "SR";
            }
            else if (UserChargeLevel == UserChargeLevel.tR)
            {
                return "TR";
            }
            else if (UserChargeLevel == UserChargeLevel.mR)
            {
                return "MR";
            }
            else
            {
                return "BHR";
            }
        }
    }
}

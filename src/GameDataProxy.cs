/*
 * Wraps GameData and mirrors client-side popup and gift-bag state. Refresh* methods only write
 * GameData fields. Save* methods build a SaveClientData tagged with a save_type and send it in a
 * "SaveClientData" notification, and some of them update GameData first. The constructor sends
 * "GetClientData" as soon as Data is set. RefreshLastLoginDay compares a stored "year.month.day"
 * string with the current date to decide whether this is the first login of the day, resets the
 * daily popup values and saves the date in the same format. CurSvrTime estimates server time from
 * the stored svrTime/cliTime pair plus the local seconds that have passed since.
 */
using LitJson;
using LNet;
using System;

public class GameDataProxy : ProxyEx<JsonData, JsonConfigReader, JsonConfigParser>
{
    public static string NAME = "GameDataProxy";

    public GameDataProxy() : base()
    {
        ProxyName = typeof(GameDataProxy).Name;
        Data = new GameData();
        SendNotification("GetClientData");
    }

    public GameData GetData { get { return Data as GameData; } }

    /// <summary>
    /// 刷新上次登录的时间
    /// </summary>
    public void RefreshLastLoginDay(string last)
    {
        if (!string.IsNullOrEmpty(last))
        {
            // Needs at least three dot-separated integer parts: fewer parts throws
            // IndexOutOfRangeException, and a part that is not a number throws FormatException.
            string[] temp = last.Split(new char[] { '.' });
            int year = int.Parse(temp[0]);
            int month = int.Parse(temp[1]);
            int day = int.Parse(temp[2]);
            DateTime dateTime = new DateTime(year, month, day);
            DateTime cur = DateTime.Now;
            TimeSpan ts = cur.Subtract(dateTime);
            // dateTime is midnight of the stored day, so any moment on a later day gives Days of 1
            // or more. A time later on the same day gives 0, and a stored day in the future gives
            // a negative value, which counts as not first.
            if (ts.Days > 0)
            {
                GetData.IsCliFirstLoginToday = true;
                // On a new day, the month-card and first-charge flags are cleared and both ad
                // times are set to 0, and each of these is sent as its own SaveClientData
                // notification.
                SaveClientMonthlyPop(false);
                SaveClientFirstChargePop(false);
                SaveClientPopActivityAdTime(0);
                SaveClientPopTaskAdTime(0);
            }
            else
            {
                GetData.IsCliFirstLoginToday = false;
            }

            // The parsed date is compared with the in-memory lastLoginClientDay, not with today.
            // Only when they differ is that field overwritten with Now and saved.
            if (dateTime.Day != GetData.lastLoginClientDay.Day ||
                dateTime.Month != GetData.lastLoginClientDay.Month ||
                dateTime.Year != GetData.lastLoginClientDay.Year)
            {
                 GetData.lastLoginClientDay = DateTime.Now;
                // The parts have no zero padding (month 5 becomes "5"), and the int.Parse calls
                // above read that form back.
                string lastDay = GetData.lastLoginClientDay.Year + "." + GetData.lastLoginClientDay.Month + "." + GetData.lastLoginClientDay.Day;
                SaveClientData sc = new SaveClientData();
                sc.lastLoginClientDay.Add(lastDay);
                // This uses the same save_type as SaveClientMonthlyPop.
                sc.save_type = "MonlyPop";
                SendNotification("SaveClientData", sc);
            }
        }
        else
        {
            // With no stored day, this counts as the first login today, but the popup flags and ad
            // times are not reset the way the branch above resets them.
            GetData.IsCliFirstLoginToday = true;
             GetData.lastLoginClientDay = DateTime.Now;
            string lastDay = GetData.lastLoginClientDay.Year + "." + GetData.lastLoginClientDay.Month + "." + GetData.lastLoginClientDay.Day;
            SaveClientData sc = new SaveClientData();
            sc.lastLoginClientDay.Add(lastDay);
            sc.save_type = "MonlyPop";
            SendNotification("SaveClientData", sc);
        }
    }

    //是否弹月卡界面
    public bool IsPopMonth
    {
        get
        {
            GameData vGameData = GetData;
            RoleProxy vRoleProxy = (Facade.RetrieveProxy("RoleProxy") as RoleProxy);
            // The month popup shows only when the local flag is still false, the server sets
            // monthlyDisplay, and the role's isNewUser is not 1.
            return !vGameData.CliMonthPopFlag && vGameData.monthlyDisplay && !(vRoleProxy.GetData.isNewUser == 1);
        }
    }

    //是否有未购买的元宵礼包
    public bool HasDoubleEggHasNotBuy
    {
        get
        {
            // Returns true as soon as one gift has hasBought false; a null or empty list gives
            // false.
            bool result = false;
            if(GetData.FestivalGiftsInfoList != null)
            {
                for(int i = 0; i < GetData.FestivalGiftsInfoList.Count; ++ i)
                {
                    if(!GetData.FestivalGiftsInfoList[i].hasBought)
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }
    }
   
    //保存客户端月充值弹窗
    public void SaveClientMonthlyPop(bool flag)
    {
        SaveClientData sc = new SaveClientData();
        sc.cliMonthPopFlag = flag == true ? 1 : 0;
        sc.save_type = "MonlyPop";
        SendNotification("SaveClientData", sc);
    }

    //保存客户端首冲弹窗
    public void SaveClientFirstChargePop(bool flag)
    {
        SaveClientData sc = new SaveClientData();
        sc.cliFirstChargePopFlag = flag == true ? 1 : 0;
        sc.save_type = "FirstChargePop";
        SendNotification("SaveClientData", sc);
    }

    //保存客户端任务广告
    public void SaveClientPopTaskAdTime(int time)
    {
        SaveClientData sc = new SaveClientData();
        sc.cliPopTaskAdTime = time;
        sc.save_type = "TaskAdPop";
        SendNotification("SaveClientData", sc);
    }

    //保存客户端活动广告
    public void SaveClientPopActivityAdTime(int time)
    {
        SaveClientData sc = new SaveClientData();
        sc.cliPopActivityAdTime = time;
        sc.save_type = "ActivityAdPop";
        SendNotification("SaveClientData", sc);
    }
    //保存麻将btn
    public void SaveClientPopMSBtnType()
    {
        SaveClientData sc = new SaveClientData();
        // Toggles the value: any non-zero value becomes 0 and 0 becomes 1. GameData is updated
        // before the value is copied into the saved record.
        GetData.CliPopMSBtnType = GetData.CliPopMSBtnType != 0 ? 0 : 1;
        sc.cliPopMSBtnType = GetData.CliPopMSBtnType;
        sc.save_type = "MSBtnType";
        SendNotification("SaveClientData", sc);
    }
    //保存限时礼包触发时间戳
    public void SaveCliLimitTimeBagTriggerTS()
    {
        // TimeZone.ToLocalTime treats the epoch as UTC and shifts it to local time (08:00 in
        // UTC+8), so subtracting it from local Now gives seconds since the Unix epoch.
        DateTime baseTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970,1,1));
        long curSecond = (long)(DateTime.Now - baseTime).TotalSeconds;
        // The local copy is updated before the notification, so readers of GameData see the new
        // timestamp at once.
        RefreshCliLimitTimeBagTriggerTS(curSecond);
        SaveClientData sc = new SaveClientData();
        sc.save_type = "LmtTimeBagTriType";
        sc.cliLimitTimeBagTriggerTS = curSecond;
        SendNotification("SaveClientData", sc);
    }
    //重置限时礼包触发时间戳
    public void SaveCliResetLimitTimeBagTriggerTS()
    {
        // -1 and an empty product id are written both to GameData and to the saved record; the int
        // widens to long in RefreshCliLimitTimeBagTriggerTS.
        int curSecond = -1;
        RefreshCliLimitTimeBagTriggerTS(curSecond);
        RefreshCliLimitTimeBagProId("");
        SaveClientData sc = new SaveClientData();
        sc.save_type = "ResetLmtTimBag";
        sc.cliLimitTimeBagTriggerTS = curSecond;
        sc.cliLimitTimeBagProId = "";
        SendNotification("SaveClientData", sc);
    }
    //保存限时礼包Id
    public void SaveCliLimitTimeBag(string proId)
    {
        RefreshCliLimitTimeBagProId(proId);
        SaveClientData sc = new SaveClientData();
        sc.save_type = "LmtTimBagIdType";
        sc.cliLimitTimeBagProId = proId;
        SendNotification("SaveClientData", sc);
    }
    //刷新限时礼包Id
    public void RefreshCliLimitTimeBagProId(string proId)
    {
        GetData.SetCliLimitTimeBagProId(proId);
        // GiftBagProxy's limitTimeGiftBagTips is replaced with a new tip for this product id that
        // has isShow false.
        ChargeCmd.ShowGoodLuckData showGoodLuckData = new ChargeCmd.ShowGoodLuckData()
        {
            proId = proId,
            isShow = false
        };

        GiftBagProxy giftBagProxy = Facade.RetrieveProxy(GiftBagProxy.NAME) as GiftBagProxy;
        if(giftBagProxy != null)
        {
            giftBagProxy.GetGiftBagData.limitTimeGiftBagTips = showGoodLuckData;
        }
        else
        {
            // If GiftBagProxy is not registered, only the GameData product id is updated.
            UnityEngine.Debug.LogError("giftBagProxy is null ");
        }

    }
    //刷新商城限时礼包触发时间戳
    public void RefreshCliStoreLTBagTriTS()
    {
        DateTime baseTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970,1,1));
        // Computes the same epoch seconds as SaveCliLimitTimeBagTriggerTS, but the value is only
        // stored locally and never sent.
        long curSecond = (long )(DateTime.Now - baseTime).TotalSeconds;
        GetData.CliStoreLTBagTriTS = curSecond;
    }

    //刷新限时礼包触发时间戳
    public void RefreshCliLimitTimeBagTriggerTS(long CliLimitTimeBagTriggerTS)
    {
        GetData.CliLimitTimeBagTriggerTS = CliLimitTimeBagTriggerTS;
    }

    //刷新服务器月充值弹窗
    public void RefreshMonthlyPop(bool flag)
    {
        // Like the other Refresh methods below, this only sets a GameData field and sends no
        // notification.
        GetData.CliMonthPopFlag = flag;
    }

    //刷服务器新首充弹窗
    public void RefreshFirstChargePop(bool flag)
    {
        GetData.CliFirstChargePopFlag = flag;
    }

    //刷服务器新任务广告
    public void RefreshTaskAdPop(int time)
    {
        GetData.CliPopTaskAdTime = time;
    }

    //刷服务器新活动广告
    public void RefreshActivityAdPop(int time)
    {
        GetData.CliPopActivityAdTime = time;
    }
    //麻将btn
    public void RefreshMSBtnType(int type)
    {
        GetData.CliPopMSBtnType = type;
    }
    public void UpdateFirstPay(int firstPay,string productId = "")
    {
        GetData.firstPay = firstPay;
        GetData.firstPayProductId = productId;
        // Sent on every call; "HideFirstChargePanel" follows only when firstPay is 1.
        SendNotification("RefreshIsFinishFirstPay");
        if (firstPay == 1)
        {
            SendNotification("HideFirstChargePanel");
        }
    }

    public void UpdateDailyLogin(bool dailyLogin)
    {
        GetData.displayDailyLogin = dailyLogin;
        SendNotification("RefreshDailyLoginState");
    }

    public void UpdateDailyCanReceive(bool canReceive)
    {
        GetData.dailyCanReceive = canReceive;
    }

    public void UpdateFreeGive(bool canReceive)
    {
        GetData.freeGiveCanReceive = canReceive;
    }

    public void UpdateZaiBaoReceive(bool canReceive)
    {
        GetData.zaiBaoCanReceive = canReceive;
    }

    public void UpdateFirstMascotGift(bool firstMascotGift)
    {
        // "RefreshJxwMsg" with 0 is sent only when the flag goes from true to false. The field is
        // assigned after this check so that the old value can be compared.
        if (GetData.firstMascotGift && !firstMascotGift)
        {
            ApplicationFacade.Instance.SendNotification("RefreshJxwMsg", 0);
        }

        GetData.firstMascotGift = firstMascotGift;
    }

    /// <summary>
    /// 当前服务器时间
    /// </summary>
    public long CurSvrTime()
    {
        // Ticks / 10000000 is whole seconds, so cliTime must be in the same unit. For example,
        // with cliTime 100, the current value 160 and svrTime 5000, delta is 60 and the result is
        // 5060.
        long delta = DateTime.Now.Ticks / 10000000 - GetData.cliTime;
        return GetData.svrTime + delta;
    }

}

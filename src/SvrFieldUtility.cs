/*
 * Converts server JSON results into the client's option, ting, horse and settlement models for a
 * mahjong table, and provides helpers to order and classify tiles. The Get*ActionData parsers each
 * read one key of the same result object and return null when that key reads as null, so a caller
 * can probe several option kinds on one message. Tile values are encoded as suit × 10 + rank, and
 * Compare, IsQue and GetColorNumber split them with integer division and remainder. Compare,
 * IsLaiziOrBaoPai, IsQue and HandleTingPaiOperate read shared table state from proxies registered
 * with the application facade, and HandleTingPaiOperate also writes ting state there.
 */
using System.Collections.Generic;
using UnityEngine;
public class SvrFieldUtility {

    /// <summary>
    /// Each gang_action entry becomes one SendTileGangData holding its tile and style, in server
    /// order. An empty array still yields an option with an empty list rather than null.
    /// </summary>
    public static OptionData GetGangActionData(LitJson.JsonData result) {
        LitJson.JsonData jsonOpGang = result["gang_action"];
        OptionData optionData = null;
        if(jsonOpGang!=null){
            optionData = new OptionData();
            optionData.optionType = "gang";
            optionData.sendTileGangData = new List<SendTileGangData>();

            for (int i = 0; i < jsonOpGang.Count; i++) {
                SendTileGangData dataGang = new SendTileGangData();
                dataGang.tile = jsonOpGang[i]["tile"].ToInt32();
                dataGang.style = jsonOpGang[i]["style"].ToInt32();
                optionData.sendTileGangData.Add (dataGang);
            }
        }
        return optionData;
    }

    /// <summary>
    /// Only whether win_degree is present decides if an option is built, and its value is not read.
    /// The winning tile comes from the key named by gangTileKey, which defaults to win_tile.
    /// canPass keeps its default unless can_pass is present, and only the value 1 sets it true.
    /// </summary>
    public static OptionData GetHuActionData(LitJson.JsonData result,string gangTileKey="win_tile") {
        LitJson.JsonData jsonWinAction = result["win_degree"];
        OptionData optionData = null;
        if(jsonWinAction!=null){

            optionData = new OptionData();
            optionData.optionType = "hu";
            optionData.mjValue = new List<int> ();
            optionData.mjValue.Add (result[gangTileKey].ToInt32());
            if(result["can_pass"]!=null){
                optionData.canPass = result["can_pass"].ToInt32() == 1;
            }
        }
        return optionData;
    }

    /// <summary>
    /// Only the first element of the first peng_action entry is kept, as the single value in
    /// mjValue. For example, an entry starting with 23 gives mjValue [23].
    /// </summary>
    public static OptionData GetPengActionData(LitJson.JsonData result) {
        LitJson.JsonData jsonOpPeng = result["peng_action"];
        OptionData optionData = null;
        if(jsonOpPeng!=null){
            optionData = new OptionData();
            optionData.optionType = "peng";
            optionData.mjValue = new List<int> ();
            optionData.mjValue.Add (jsonOpPeng[0][0].ToInt32 ());
        }
        return optionData;
    }

    /// <summary>
    /// opTile comes from the result's top-level tile field, not from chi_action. Each chi_action
    /// entry is copied unchanged as one int list in mjInValue, keeping server order.
    /// </summary>
    public static OptionData GetChiActionData(LitJson.JsonData result) {
        LitJson.JsonData jsonOpChi = result["chi_action"];
        OptionData optionData = null;
        if(jsonOpChi!=null){
            optionData = new OptionData();
            optionData.optionType = "chi";
            optionData.mjOptionChiValue = new OptionChiData ();
            optionData.mjOptionChiValue.opTile = result ["tile"].ToInt32 ();
            optionData.mjOptionChiValue.mjInValue = new List<List<int>> ();
            for (int i = 0; i < jsonOpChi.Count; i++) {
                List<int> itemListValue = new List<int> ();
                for (int j = 0; j < jsonOpChi[i].Count; j++) {
                    itemListValue.Add (jsonOpChi[i][j].ToInt32 ());
                }
                optionData.mjOptionChiValue.mjInValue.Add (itemListValue);
            }
        }
        return optionData;
    }

    /// <summary>
    /// Builds one HupaiDetail per ting_result entry, whose huData holds three ints in order:
    /// entry[0], the fan capped at maxFan, and entry[2]. huData is not assigned here, so
    /// HupaiDetail must create it. The cap applies only when maxFan is positive: maxFan 8 turns fan
    /// 16 into 8, while maxFan 0 leaves it at 16. A missing or empty array returns null.
    /// </summary>
    public static HuPaiInfo GetTingResultData(LitJson.JsonData result,int maxFan) {
        LitJson.JsonData jsonTingResult = result["ting_result"];
        HuPaiInfo headData = null;
        if (jsonTingResult != null && jsonTingResult.Count > 0) {

            headData = new HuPaiInfo ();
            headData.hupaiDetails = new List<HupaiDetail> ();
            for (int i = 0; i < jsonTingResult.Count; i++) {
                HupaiDetail data = new HupaiDetail();
                data.huData.Add (jsonTingResult[i][0].ToInt32 ());
                int fan = jsonTingResult[i][1].ToInt32 ();
                if (maxFan > 0 && maxFan < fan) {
                    fan = maxFan;
                }
                data.huData.Add (fan);
                data.huData.Add (jsonTingResult[i][2].ToInt32 ());
                headData.hupaiDetails.Add (data);
            }
        }
        return headData;
    }

    /// <summary>
    /// 听牌详情
    /// </summary>
    public static List<TingAction> GetTingActionDatas(LitJson.JsonData result,int maxFan) {
        // grabTing takes precedence over ting_action when both are present, and GetTingDatas makes
        // the same choice, so both methods read the same array.
        LitJson.JsonData junsonOpTingAction = null;
        List<TingAction> listData = null;

        if(result["grabTing"] != null){
            junsonOpTingAction = result["grabTing"];
        }
        else if(result["ting_action"]!=null){
            junsonOpTingAction = result["ting_action"];
        }

        if (junsonOpTingAction != null) {
            listData = new List<TingAction> ();
            // Each entry is read as [tile to play, [[tile, fan, remainCount], ...]], and each fan
            // is capped the same way as in GetTingResultData.
            for (int i = 0; i < junsonOpTingAction.Count; i++) {

                int playTitle = junsonOpTingAction[i][0].ToInt32 ();

                TingAction action = new TingAction ();
                action.PlayTile = playTitle;
                action.tingTips = new List<TingTips> ();
                LitJson.JsonData jsonOpTingActionItems = junsonOpTingAction[i][1];
                for (int j = 0; j < jsonOpTingActionItems.Count; j++) {
                    int tile = jsonOpTingActionItems[j][0].ToInt32 ();
                    TingTips tips = new TingTips();
                    tips.tile = tile;
                    tips.fan = jsonOpTingActionItems[j][1].ToInt32 ();
                    tips.remainCount = jsonOpTingActionItems [j] [2].ToInt32 ();
                    if (maxFan > 0 && maxFan < tips.fan) {
                        tips.fan = maxFan;
                    }
                    action.tingTips.Add (tips);
                }
                listData.Add (action);
            }
        }
        return listData;
    }

    /// <summary>
    /// 各听牌的胡
    /// </summary>
    public static List<TingData> GetTingDatas(LitJson.JsonData result) {
        // Reads the same array as GetTingActionDatas but keeps only the first field of each inner
        // item, so each playable tile maps to the tiles it can win on. It returns null when
        // neither key is present, and an empty list for an empty array.
        LitJson.JsonData junsonTing = null;
        if (result["grabTing"] != null)
        {
            junsonTing = result["grabTing"];
        }
        else if(result["ting_action"]!=null){
            junsonTing = result["ting_action"];
        }
        
        if(junsonTing != null){
            List<TingData> listData = new List<TingData>();
            for (int i = 0; i < junsonTing.Count; i++) {
                int tTile = junsonTing[i][0].ToInt32();
                TingData data = new TingData ();
                data.tingTile = tTile;
                data.huTiles = new List<int>();
                LitJson.JsonData jsonTingItems = junsonTing[i][1];
                for (int j = 0; j < jsonTingItems.Count; j++) {
                    int huTile = jsonTingItems [j][0].ToInt32 ();
                    data.huTiles.Add(huTile);
                }
                listData.Add(data);
            }
            return listData;
        }

       return null;
    }

    /// <summary>
    /// When tingStatusData exists it is reset for the round before parsing, so a message without
    /// ting data leaves the state RoundReset sets and returns null. When tiles are found, the
    /// parsed list is stored on the shared table data and a bare ting option with no values is
    /// returned. A null tingStatusData is left untouched and gives null.
    /// </summary>
    public static OptionData HandleTingPaiOperate(LitJson.JsonData result)
    {
        GameTableProxy proxy = ApplicationFacade.Instance.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;

        if (proxy.GetGameTableData.tingStatusData != null)
        {
            proxy.GetGameTableData.tingStatusData.RoundReset();

            List<TingData> listData = GetTingDatas(result);
            if (listData != null && listData.Count > 0)
            {

                proxy.GetGameTableData.tingStatusData.IsCanTing = true;
                proxy.GetGameTableData.tingStatusData.curTingData = listData;

                OptionData optionData = new OptionData();
                optionData.optionType = "ting";
                return optionData;
            }

            return null;
        }
        return null;
    }

    /// <summary>
    /// horseResult is read by position. Element 0 holds one tile list per index, stored in
    /// userMaiMaResultDic under that index (0, 1, ...). Element 1, if present, becomes
    /// maiMaLoseRules, and element 2 becomes maiMaWinRules. Missing trailing elements leave those
    /// lists unset.
    /// </summary>
    public static MaiMaResultData GetMaiMaResultData(LitJson.JsonData result) {
        MaiMaResultData data = null;
        LitJson.JsonData halfResult = result["horseResult"];
        if(halfResult!=null && halfResult.Count > 0){
            data = new MaiMaResultData ();
            LitJson.JsonData d = halfResult [0];
            Dictionary<int, List<int>> dict = new Dictionary<int, List<int>> ();
            for (int i = 0; i < d.Count; i++) {
                List<int> listHorseTile = new List<int> ();
                for (int j = 0; j < d [i].Count; j++) {
                    listHorseTile.Add (d [i] [j].ToInt32 ());
                }
                dict.Add (i, listHorseTile);
            }
            data.userMaiMaResultDic = dict;
            if (halfResult.Count > 1) {
                LitJson.JsonData e = halfResult [1];
                List<int> loseRules = new List<int> ();
                for (int i = 0; i < e.Count; i++) {
                    loseRules.Add (e [i].ToInt32 ());
                }
                data.maiMaLoseRules = loseRules;
            }

            if (halfResult.Count > 2) {
                LitJson.JsonData f = halfResult [2];
                List<int> winRules = new List<int> ();
                for (int i = 0; i < f.Count; i++) {
                    winRules.Add (f [i].ToInt32 ());
                }
                data.maiMaWinRules = winRules;
            }
        }
        return data;
    }

    /// <summary>
    /// Orders tiles by suit priority first and rank second, returning a negative value when mj1
    /// sorts first. The table ranks suit 0, then 2, then 1, then 3, then 4. Adding 100 for the
    /// HuanSanZhang Color suit moves those tiles to the end, and subtracting 100 for laizi tiles
    /// moves them to the front. Example: 12 vs 21 gives priorities 2 and 1, so 21 sorts first.
    /// </summary>
    public static int Compare(int mj1, int mj2) {
        int[] priority = { 0, 2, 1, 3, 4 }; // 万，筒，条，风，花
        int order1 = Mathf.FloorToInt (mj1 / 10);
        int order2 = Mathf.FloorToInt (mj2 / 10);
        int val1 = Mathf.FloorToInt (mj1 % 10);
        int val2 = Mathf.FloorToInt (mj2 % 10);
        int priority1 = priority[order1];
        int priority2 = priority[order2];
		HuanSanZhangProxy hp = ApplicationFacade.Instance.RetrieveProxy (HuanSanZhangProxy.NAME) as HuanSanZhangProxy;
		// A negative Color skips the suit adjustment entirely.
		if (hp != null && hp.GetData.Color >= 0) {
			if (hp != null && hp.GetData.Color == order1) {
				priority1 += 100;
			}
			if (hp != null && hp.GetData.Color == order2) {
				priority2 += 100;
			}
		}
        List<int> laizi = (ApplicationFacade.Instance.RetrieveProxy (GameTableProxy.NAME) as GameTableProxy).GetGameTableData.Laizi;
        // Each tile is checked on its own, so when both tiles match one entry, both are adjusted.
        for (int i = 0; i < laizi.Count; i++) {

            if (mj1 == laizi[i]) {
                priority1 -= 100;
            }
            if (mj2 == laizi[i]) {
                priority2 -= 100;
            }
        }
        // Equal priorities fall back to the difference in rank, so 13 vs 17 returns -4.
        if (priority1 == priority2) {
            return val1 - val2;
        }
        return priority1 - priority2;
    }

    /// <summary>
    /// Scans the table's Laizi list for an exact value match. It returns false when the proxy, the
    /// table data or the list is null.
    /// </summary>
    public static bool IsLaiziOrBaoPai(int mjValue) {
        GameTableProxy proxy = ApplicationFacade.Instance.RetrieveProxy (GameTableProxy.NAME) as GameTableProxy;
        if (proxy == null) {
            UnityEngine.Debug.LogError ("SvrFieldUtility gameTableProxy == null");
            return false;
        }

        if (proxy.GetGameTableData != null && proxy.GetGameTableData.Laizi != null) {
            for (int i = 0; i < proxy.GetGameTableData.Laizi.Count; i++) {
                if (proxy.GetGameTableData.Laizi [i] == mjValue) {
                    return true;
                }  
            }
        }
        return false;
    }

    /// <summary>
    /// A tile counts as que when its suit (value / 10) equals the stored Color. For example, with
    /// Color 1, tile 15 matches and 25 does not.
    /// </summary>
    public static bool IsQue(int mjValue) {
        bool result = false;
        HuanSanZhangProxy proxy = ApplicationFacade.Instance.RetrieveProxy (HuanSanZhangProxy.NAME) as HuanSanZhangProxy;
        if (proxy != null && UnityEngine.Mathf.FloorToInt (mjValue / 10) == proxy.GetData.Color) {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Returns true at the first item whose mjV is in the que suit, and false for an empty list.
    /// </summary>
    public static bool IsReaminQue(List<MJItem> mjList)
    {
        for (int i = 0; i < mjList.Count; i++) {
            if (IsQue(mjList[i].mjV))
            {
                return true;
            }
        }
        return false;
    }
#region base game result

    /// <summary>
    /// Each huPattern entry is read by position as [fanName, score, multiplier flag], and only a
    /// flag of 1 sets isMultip. Shorter entries leave the later fields at their defaults. Each
    /// huSimpleDesc entry is a list of [desc, scoreDesc] pairs that becomes one
    /// SettlementMoreDetail. Null is returned only for null input.
    /// </summary>
    public static SettlementDetailData GetCommonSettlementDetail(LitJson.JsonData roundResultUIJson)
    {
        if (roundResultUIJson != null) {
            SettlementDetailData result = new SettlementDetailData();
            result.titleDesc = roundResultUIJson["huTitle"].ToString();
            result.patternDatas = new List<SettlementPatterns>();
            for (int i = 0; i < roundResultUIJson["huPattern"].Count; i++) {
                LitJson.JsonData oriData = roundResultUIJson["huPattern"][i];
                SettlementPatterns patternData = new SettlementPatterns();
                for (int j = 0; j < oriData.Count; j++) {
                    if (j == 0) {
                        patternData.fanName = oriData[j].ToString();
                    } else if (j == 1) {
                        patternData.score = oriData[j].ToInt32();
                    } else if (j == 2 && oriData[j].ToInt32() == 1) {
                        patternData.isMultip = true;
                    }
                }
                result.patternDatas.Add(patternData);
            }

            result.moreDetailDatas = new List<SettlementMoreDetail>();
            for (int i = 0; i < roundResultUIJson["huSimpleDesc"].Count; i++) {
                SettlementMoreDetail detailData = new SettlementMoreDetail();
                detailData.detailItemList = new List<MorePatterns>();
                LitJson.JsonData oriDetailData = roundResultUIJson["huSimpleDesc"][i];
                for (int j = 0; j < oriDetailData.Count; j++) {
                    MorePatterns itemData = new MorePatterns();
                    for (int m = 0; m < oriDetailData[j].Count; m++) {
                        if (m == 0) {
                            itemData.desc = oriDetailData[j][m].ToString();
                        }
                        if (m == 1) {
                            itemData.scoreDesc = oriDetailData[j][m].ToString();
                        }
                    }
                    detailData.detailItemList.Add(itemData);
                }
                result.moreDetailDatas.Add(detailData);
            }
            return result;
        }
        return null;
    }
#endregion
    /// <summary>
    /// Builds a display name from the suit (value / 10) and rank (value % 10). Suits 0–2 join a
    /// numeral and the suit word through StringUtils.GetPathString, suit 3 indexes the winds and
    /// dragons, and suit 4 indexes the flowers. For example, 35 maps to 中, and 15 joins 五 with 筒. A
    /// suit above 4, or a rank above the size of its table, returns an empty string.
    /// </summary>
    public static string GetColorNumber(int value)
    {
        string[] color = { "万", "筒", "条" };
        string[] zhongfabai = { "东", "南", "西", "北", "中", "发", "白" };
        string[] huaType = { "春", "夏", "秋", "冬", "梅", "兰", "竹", "菊" };
        string[] number = { "一", "二", "三", "四", "五", "六", "七", "八", "九" };
        int xing = Mathf.FloorToInt(value / 10);
        int dian = Mathf.FloorToInt(value % 10);
        if (xing < 3 && dian <= 9){
            return StringUtils.GetPathString(number[dian - 1], color[xing]);
        }
        else if (xing == 3 && dian <= 7){
            return zhongfabai[dian - 1];
        }
        else if (xing == 4 && dian <= 8){
            return huaType[dian - 1];
        }
        return string.Empty;
    }
}

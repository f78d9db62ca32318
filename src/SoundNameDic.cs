/*
 * Builds the static lookup tables that turn a sound id (an int cast from SoundName) into resource
 * paths, and SoundManager.PlaySound reads these tables. Init must run before any playback, because
 * every dictionary starts empty: until then PlaySound logs a missing-key error for voiced sounds
 * and does nothing for other sounds. Voiced sounds go into four per-voice tables that hold lists
 * of candidate paths, and PlaySound picks one entry from a list at random. Hall and game effects
 * go into two tables that hold one path per id. Every path is relative, because SoundManager.Play
 * puts "Sound/" in front before calling Resources.Load, so "Boy/boy_peng" resolves to
 * "Sound/Boy/boy_peng".
 */
using System;
using System.Collections.Generic;

/// <summary>
/// All state is static, so the whole program shares one set of tables, and whatever Init fills is
/// what every SoundManager call sees.
/// </summary>
public class SoundNameDic
{
    /// <summary>
    /// PlaySound uses this male table when isSex and isBoy are true and soundMode is anything other
    /// than SiChuan. Each value is a list, so one id can hold several takes.
    /// </summary>
    public static Dictionary<int, List<string>> BoyPaiSoundDic = new Dictionary<int, List<string>>();

    /// <summary>
    /// The female counterpart. PlaySound chooses it when isBoy is false, under the same soundMode
    /// rule.
    /// </summary>
    public static Dictionary<int, List<string>> GirlPaiSoundDic = new Dictionary<int, List<string>>();

    /// <summary>
    /// PlaySound uses this table only when soundMode is SiChuan and isBoy is true. It covers fewer
    /// ids than the Normal table, so an id missing here, such as angang or any chat line, makes
    /// PlaySound log "playDic don't ContainsKey" and play nothing.
    /// </summary>
    public static Dictionary<int, List<string>> SCBoyPaiSoundDic = new Dictionary<int, List<string>>();

    /// <summary>
    /// The female Sichuan table, filled with the same ids as the male one.
    /// </summary>
    public static Dictionary<int, List<string>> SCGirlPaiSoundDic = new Dictionary<int, List<string>>();

    /// <summary>
    /// Holds hall effects that are not voiced. PlaySound checks this table before GameSoundDic, so
    /// an id present in both plays from here and its clip is cached in
    /// SoundManager.ComAudioClipDictionary.
    /// </summary>
    public static Dictionary<int, string> CommondSoundDic = new Dictionary<int, string>();

    /// <summary>
    /// PlaySound consults this table only when CommondSoundDic lacks the id. Clips found through it
    /// are cached in GameAudioClipDictionary, which ClearAudios(SoundLoadMode.Game) unloads and
    /// empties.
    /// </summary>
    public static Dictionary<int, string> GameSoundDic = new Dictionary<int, string>();

    /// <summary>
    /// Init appends a tile suffix to this prefix, for example "3wan0", which gives "Boy/boy_3wan0".
    /// </summary>
    public const string BoySoundPrePath = "Boy/boy_";

    public const string GirlSoundPrePath = "Girl/girl_";

    /// <summary>
    /// The Sichuan prefixes are folder names only. Init adds "Boy_SC_" or "Girl_SC_" itself when it
    /// builds each path.
    /// </summary>
    public const string SCBoySoundPrePath = "SC_Boy/";

    public const string SCGirlSoundPrePath = "SC_Girl/";

    /// <summary>
    /// The entries in Init spell these folders out as literal strings rather than using the
    /// constants. Editing a constant therefore moves no existing path.
    /// </summary>
    public const string CommondGameSoundPrePath = "Common/Game/";

    public const string CommondHallSoundPrePath = "Common/Hall/";

    /// <summary>
    /// This is a complete path rather than a prefix. Init stores it unchanged as the try_mo entry.
    /// </summary>
    public const string BoyBuhuaSoundPrePath = "Boy/boy_buhua";

    public const string GirlBuhuaSoundPrePath = "Girl/girl_buhua";

    /// <summary>
    /// This is the same text that SoundManager.PlayRoleSound puts literally in front of role sound
    /// names.
    /// </summary>
    public const string RoleSoundPrePath = "Role/";

    /// <summary>
    /// 初始化声音名字（分男&女说话）
    /// </summary>
    public static void Init()
    {
        // Fills the suited tiles with one key layout: i for wan, i+10 for tong and i+20 for tiao,
        // with i from 1 to 9. For i=3, keys 3, 13 and 23 get "Boy/boy_3wan0", "Boy/boy_3tong0" and
        // "Boy/boy_3tiao0". This loop leaves keys 10, 20 and 30 unset. Init assigns through the
        // indexer instead of calling Add, so a second call to Init replaces each list instead of
        // throwing on a duplicate key.
        for (int i = 1; i <= 9; i++)
        {
            BoyPaiSoundDic[i] = new List<string>();
            BoyPaiSoundDic[i].Add(BoySoundPrePath + i + "wan0");
            BoyPaiSoundDic[i + 10] = new List<string>();
            BoyPaiSoundDic[i + 10].Add(BoySoundPrePath + i + "tong0");
            BoyPaiSoundDic[i + 20] = new List<string>();
            BoyPaiSoundDic[i + 20].Add(BoySoundPrePath + i + "tiao0");

            GirlPaiSoundDic[i] = new List<string>();
            GirlPaiSoundDic[i].Add(GirlSoundPrePath + i + "wan0");
            GirlPaiSoundDic[i + 10] = new List<string>();
            GirlPaiSoundDic[i + 10].Add(GirlSoundPrePath + i + "tong0");
            // Only the female 1-tong gets a second take. PlaySound then calls new
            // System.Random().Next(0, 2), so each of "Girl/girl_1tong0" and "Girl/girl_1tong1" has
            // an even chance.
            if (i == 1)
            {
                GirlPaiSoundDic[i + 10].Add(GirlSoundPrePath + i + "tong1");
            }
            GirlPaiSoundDic[i + 20] = new List<string>();
            GirlPaiSoundDic[i + 20].Add(GirlSoundPrePath + i + "tiao0");
        }

        // Keys 31 to 37 take their file names from the SoundName member names: the member whose
        // value is i+30 supplies the suffix. Renaming such a member therefore changes which file
        // loads. If no member has that value, Enum.GetName returns null, and the concatenation
        // yields only the bare prefix.
        for (int i = 1; i <= 7; i++)
        {
            string pre = Enum.GetName(typeof(SoundName), i + 30);
            BoyPaiSoundDic[i + 30] = new List<string>();
            BoyPaiSoundDic[i + 30].Add(BoySoundPrePath + pre);
            GirlPaiSoundDic[i + 30] = new List<string>();
            GirlPaiSoundDic[i + 30].Add(GirlSoundPrePath + pre);
        }

        // Action and chat ids are listed one by one because their file names follow no numeric
        // pattern. Each list holds a single path, so PlaySound's random pick is always index 0.
        BoyPaiSoundDic[(int)SoundName.peng] = new List<string>();
        BoyPaiSoundDic[(int)SoundName.peng].Add("Boy/boy_peng");
        BoyPaiSoundDic[(int)SoundName.gang] = new List<string>();
        BoyPaiSoundDic[(int)SoundName.gang].Add("Boy/boy_gang");
        BoyPaiSoundDic[(int)SoundName.angang] = new List<string>();
        BoyPaiSoundDic[(int)SoundName.angang].Add("Boy/boy_angang");
        BoyPaiSoundDic[(int)SoundName.hu] = new List<string>();
        BoyPaiSoundDic[(int)SoundName.hu].Add("Boy/boy_hu");
        BoyPaiSoundDic[(int)SoundName.ting] = new List<string>();
        BoyPaiSoundDic[(int)SoundName.ting].Add("Boy/boy_ting");
        BoyPaiSoundDic[(int)SoundName.zimo] = new List<string>();
        BoyPaiSoundDic[(int)SoundName.zimo].Add("Boy/boy_zimo");
        BoyPaiSoundDic[(int)SoundName.try_mo] = new List<string>();
        // try_mo takes the buhua path constant, so its file name does not come from its enum
        // member name.
        BoyPaiSoundDic[(int)SoundName.try_mo].Add(BoyBuhuaSoundPrePath);
        BoyPaiSoundDic[(int)SoundName.chi] = new List<string>();
        BoyPaiSoundDic[(int)SoundName.chi].Add("Boy/boy_chi");
        BoyPaiSoundDic[(int)SoundName.chat_kuaidiana] = new List<string>();
        BoyPaiSoundDic[(int)SoundName.chat_kuaidiana].Add("Boy/boy_chat_kuaidiana");
        BoyPaiSoundDic[(int)SoundName.chat_ganbugan] = new List<string>();
        BoyPaiSoundDic[(int)SoundName.chat_ganbugan].Add("Boy/boy_chat_ganbugan");
        BoyPaiSoundDic[(int)SoundName.chat_geiyige] = new List<string>();
        BoyPaiSoundDic[(int)SoundName.chat_geiyige].Add("Boy/boy_chat_geiyige");
        BoyPaiSoundDic[(int)SoundName.chat_hekoucha] = new List<string>();
        BoyPaiSoundDic[(int)SoundName.chat_hekoucha].Add("Boy/boy_chat_hekoucha");
        BoyPaiSoundDic[(int)SoundName.chat_nizheyangzi] = new List<string>();
        BoyPaiSoundDic[(int)SoundName.chat_nizheyangzi].Add("Boy/boy_chat_nizheyangzi");
        BoyPaiSoundDic[(int)SoundName.chat_laiahuxiang] = new List<string>();
        BoyPaiSoundDic[(int)SoundName.chat_laiahuxiang].Add("Boy/boy_chat_laiahuxiang");
        BoyPaiSoundDic[(int)SoundName.chat_letMeThink] = new List<string>();
        BoyPaiSoundDic[(int)SoundName.chat_letMeThink].Add("Boy/boy_chat_letMeThink");
        BoyPaiSoundDic[(int)SoundName.chat_shijian] = new List<string>();
        BoyPaiSoundDic[(int)SoundName.chat_shijian].Add("Boy/boy_chat_shijian");
        BoyPaiSoundDic[(int)SoundName.chat_yilupihu] = new List<string>();
        BoyPaiSoundDic[(int)SoundName.chat_yilupihu].Add("Boy/boy_chat_yilupihu");
        BoyPaiSoundDic[(int)SoundName.chat_shangpeng] = new List<string>();
        BoyPaiSoundDic[(int)SoundName.chat_shangpeng].Add("Boy/boy_chat_shangpeng");
        BoyPaiSoundDic[(int)SoundName.chat_haohan] = new List<string>();
        BoyPaiSoundDic[(int)SoundName.chat_haohan].Add("Boy/boy_chat_haohan");
        BoyPaiSoundDic[(int)SoundName.chat_xianhu] = new List<string>();
        BoyPaiSoundDic[(int)SoundName.chat_xianhu].Add("Boy/boy_chat_xianhu");
        BoyPaiSoundDic[(int)SoundName.chat_kakaka] = new List<string>();
        BoyPaiSoundDic[(int)SoundName.chat_kakaka].Add("Boy/boy_chat_kakaka");
        BoyPaiSoundDic[(int)SoundName.chat_hengaoxing] = new List<string>();
        BoyPaiSoundDic[(int)SoundName.chat_hengaoxing].Add("Boy/boy_chat_hengaoxing");
        BoyPaiSoundDic[(int)SoundName.chat_dacuole] = new List<string>();
        BoyPaiSoundDic[(int)SoundName.chat_dacuole].Add("Boy/boy_chat_dacuole");

        // The female block mirrors the male block id for id. Keep the two id sets matched, because
        // PlaySound picks the table from isBoy alone and logs an error for any id that table
        // lacks.
        GirlPaiSoundDic[(int)SoundName.peng] = new List<string>();
        GirlPaiSoundDic[(int)SoundName.peng].Add("Girl/girl_peng");
        GirlPaiSoundDic[(int)SoundName.gang] = new List<string>();
        GirlPaiSoundDic[(int)SoundName.gang].Add("Girl/girl_gang");
        GirlPaiSoundDic[(int)SoundName.angang] = new List<string>();
        GirlPaiSoundDic[(int)SoundName.angang].Add("Girl/girl_angang");
        GirlPaiSoundDic[(int)SoundName.hu] = new List<string>();
        GirlPaiSoundDic[(int)SoundName.hu].Add("Girl/girl_hu");
        GirlPaiSoundDic[(int)SoundName.ting] = new List<string>();
        GirlPaiSoundDic[(int)SoundName.ting].Add("Girl/girl_ting");
        GirlPaiSoundDic[(int)SoundName.zimo] = new List<string>();
        GirlPaiSoundDic[(int)SoundName.zimo].Add("Girl/girl_zimo");
        GirlPaiSoundDic[(int)SoundName.try_mo] = new List<string>();
        GirlPaiSoundDic[(int)SoundName.try_mo].Add(GirlBuhuaSoundPrePath);
        GirlPaiSoundDic[(int)SoundName.chi] = new List<string>();
        GirlPaiSoundDic[(int)SoundName.chi].Add("Girl/girl_chi");
        GirlPaiSoundDic[(int)SoundName.chat_kuaidiana] = new List<string>();
        GirlPaiSoundDic[(int)SoundName.chat_kuaidiana].Add("Girl/girl_chat_kuaidiana");
        GirlPaiSoundDic[(int)SoundName.chat_ganbugan] = new List<string>();
        GirlPaiSoundDic[(int)SoundName.chat_ganbugan].Add("Girl/girl_chat_ganbugan");
        GirlPaiSoundDic[(int)SoundName.chat_geiyige] = new List<string>();
        GirlPaiSoundDic[(int)SoundName.chat_geiyige].Add("Girl/girl_chat_geiyige");
        GirlPaiSoundDic[(int)SoundName.chat_hekoucha] = new List<string>();
        GirlPaiSoundDic[(int)SoundName.chat_hekoucha].Add("Girl/girl_chat_hekoucha");
        GirlPaiSoundDic[(int)SoundName.chat_nizheyangzi] = new List<string>();
        GirlPaiSoundDic[(int)SoundName.chat_nizheyangzi].Add("Girl/girl_chat_nizheyangzi");
        GirlPaiSoundDic[(int)SoundName.chat_laiahuxiang] = new List<string>();
        GirlPaiSoundDic[(int)SoundName.chat_laiahuxiang].Add("Girl/girl_chat_laiahuxiang");
        GirlPaiSoundDic[(int)SoundName.chat_letMeThink] = new List<string>();
        GirlPaiSoundDic[(int)SoundName.chat_letMeThink].Add("Girl/girl_chat_letMeThink");
        GirlPaiSoundDic[(int)SoundName.chat_shijian] = new List<string>();
        GirlPaiSoundDic[(int)SoundName.chat_shijian].Add("Girl/girl_chat_shijian");
        GirlPaiSoundDic[(int)SoundName.chat_yilupihu] = new List<string>();
        GirlPaiSoundDic[(int)SoundName.chat_yilupihu].Add("Girl/girl_chat_yilupihu");
        GirlPaiSoundDic[(int)SoundName.chat_shangpeng] = new List<string>();
        GirlPaiSoundDic[(int)SoundName.chat_shangpeng].Add("Girl/girl_chat_shangpeng");
        GirlPaiSoundDic[(int)SoundName.chat_haohan] = new List<string>();
        GirlPaiSoundDic[(int)SoundName.chat_haohan].Add("Girl/girl_chat_haohan");
        GirlPaiSoundDic[(int)SoundName.chat_xianhu] = new List<string>();
        GirlPaiSoundDic[(int)SoundName.chat_xianhu].Add("Girl/girl_chat_xianhu");
        GirlPaiSoundDic[(int)SoundName.chat_kakaka] = new List<string>();
        GirlPaiSoundDic[(int)SoundName.chat_kakaka].Add("Girl/girl_chat_kakaka");
        GirlPaiSoundDic[(int)SoundName.chat_hengaoxing] = new List<string>();
        GirlPaiSoundDic[(int)SoundName.chat_hengaoxing].Add("Girl/girl_chat_hengaoxing");
        GirlPaiSoundDic[(int)SoundName.chat_dacuole] = new List<string>();
        GirlPaiSoundDic[(int)SoundName.chat_dacuole].Add("Boy/boy_chat_dacuole");



        // The Sichuan tiles use the same key layout (i, i+10, i+20), but their names have no
        // trailing take digit: for i=5, key 15 gets "SC_Boy/Boy_SC_5tong". The loop adds no keys
        // 31 to 37, so those ids exist in neither Sichuan table.
        for (int i = 1; i <= 9; i++)
        {
            SCBoyPaiSoundDic[i] = new List<string>();
            SCBoyPaiSoundDic[i].Add(SCBoySoundPrePath + "Boy_SC_" + i + "wan");
            SCBoyPaiSoundDic[i + 10] = new List<string>();
            SCBoyPaiSoundDic[i + 10].Add(SCBoySoundPrePath + "Boy_SC_" + i + "tong");
            SCBoyPaiSoundDic[i + 20] = new List<string>();
            SCBoyPaiSoundDic[i + 20].Add(SCBoySoundPrePath + "Boy_SC_" + i + "tiao");

            SCGirlPaiSoundDic[i] = new List<string>();
            SCGirlPaiSoundDic[i].Add(SCGirlSoundPrePath + "Girl_SC_" + i + "wan");
            SCGirlPaiSoundDic[i + 10] = new List<string>();
            SCGirlPaiSoundDic[i + 10].Add(SCGirlSoundPrePath + "Girl_SC_" + i + "tong");
            SCGirlPaiSoundDic[i + 20] = new List<string>();
            SCGirlPaiSoundDic[i + 20].Add(SCGirlSoundPrePath + "Girl_SC_" + i + "tiao");
        }

        // The Sichuan tables get only four action ids: peng, gang, hu and zimo.
        SCBoyPaiSoundDic[(int)SoundName.peng] = new List<string>();
        SCBoyPaiSoundDic[(int)SoundName.peng].Add(SCBoySoundPrePath + "Boy_SC_" + "peng");
        SCBoyPaiSoundDic[(int)SoundName.gang] = new List<string>();
        SCBoyPaiSoundDic[(int)SoundName.gang].Add(SCBoySoundPrePath + "Boy_SC_" + "gang");
        SCBoyPaiSoundDic[(int)SoundName.hu] = new List<string>();
        SCBoyPaiSoundDic[(int)SoundName.hu].Add(SCBoySoundPrePath + "Boy_SC_" + "hu");
        // zimo maps to a file named "hu_zimo", not "zimo". This single line both creates the list
        // and adds its entry.
        SCBoyPaiSoundDic[(int)SoundName.zimo] = new List<string>(); SCBoyPaiSoundDic[(int)SoundName.zimo].Add(SCBoySoundPrePath + "Boy_SC_" + "hu_zimo");

        SCGirlPaiSoundDic[(int)SoundName.peng] = new List<string>();
        SCGirlPaiSoundDic[(int)SoundName.peng].Add(SCGirlSoundPrePath + "Girl_SC_" + "peng");
        SCGirlPaiSoundDic[(int)SoundName.gang] = new List<string>();
        SCGirlPaiSoundDic[(int)SoundName.gang].Add(SCGirlSoundPrePath + "Girl_SC_" + "gang");
        SCGirlPaiSoundDic[(int)SoundName.hu] = new List<string>();
        SCGirlPaiSoundDic[(int)SoundName.hu].Add(SCGirlSoundPrePath + "Girl_SC_" + "hu");
        SCGirlPaiSoundDic[(int)SoundName.zimo] = new List<string>();
        SCGirlPaiSoundDic[(int)SoundName.zimo].Add(SCGirlSoundPrePath + "Girl_SC_" + "hu_zimo");




        // The values are plain paths, not lists, so each id has exactly one clip. For example,
        // buttonClick resolves to "Sound/Common/Hall/common_clikc_interface", the same clip that
        // SoundManager.PlayClickInAndroid loads directly.
        CommondSoundDic[(int)SoundName.bgMusic] = "Common/Hall/bgMusic";
        CommondSoundDic[(int)SoundName.getCoin] = "Common/Hall/common_getcoinlong";
        CommondSoundDic[(int)SoundName.changeHead] = "Common/Hall/common_zhaibaoshengjihuanmaozi";
        CommondSoundDic[(int)SoundName.turnBtn] = "Common/Hall/common_zhaibaochuxian";
        CommondSoundDic[(int)SoundName.buttonClick] = "Common/Hall/common_clikc_interface";
        CommondSoundDic[(int)SoundName.popRelease] = "Common/Hall/common_close_interface";
        CommondSoundDic[(int)SoundName.popCome] = "Common/Hall/common_reward_interface";
        CommondSoundDic[(int)SoundName.listRelease] = "Common/Hall/common_jinzhuclick";
        CommondSoundDic[(int)SoundName.toggleClick] = "Common/Hall/common_jinzhudown";
        CommondSoundDic[(int)SoundName.comeNotice] = "Common/Hall/common_zajinzhu";
        CommondSoundDic[(int)SoundName.turnWheel] = "Common/Hall/common_zhuanpan";
        CommondSoundDic[(int)SoundName.vipShow] = "Common/Hall/common_vip_open";
        CommondSoundDic[(int)SoundName.vipSwitch] = "Common/Hall/common_vip_switch";

        // The game effect file names differ from their enum names, so these lookups depend
        // entirely on this table and not on any naming convention.
        GameSoundDic[(int)SoundName.chooseColor] = "Common/Game/game_selectque";
        GameSoundDic[(int)SoundName.selectedAnimation] = "Common/Game/game_queanimation";
        GameSoundDic[(int)SoundName.openLaizi] = "Common/Game/game_kailaizi";
        GameSoundDic[(int)SoundName.openPai] = "Common/Game/game_kaima";
        GameSoundDic[(int)SoundName.confirmLaizi] = "Common/Game/game_laiziqueding";
        GameSoundDic[(int)SoundName.dealCardSound] = "Common/Game/game_deal_1";
        GameSoundDic[(int)SoundName.gameStartAnimation] = "Common/Game/game_startanimation";
        GameSoundDic[(int)SoundName.rainSound] = "Common/Game/game_rain";
        GameSoundDic[(int)SoundName.windSound] = "Common/Game/game_wind";
        GameSoundDic[(int)SoundName.alarmSound] = "Common/Game/game_alarm";
        GameSoundDic[(int)SoundName.rotate_diceSound] = "Common/Game/game_rotate_dice";
        GameSoundDic[(int)SoundName.switchSound] = "Common/Game/game_switch";
        GameSoundDic[(int)SoundName.lightningSound] = "Common/Game/game_lightning";
        GameSoundDic[(int)SoundName.clickPaiWallSound] = "Common/Game/game_click_pai";
        GameSoundDic[(int)SoundName.forandbackSound] = "Common/Game/game_tuidao";
        GameSoundDic[(int)SoundName.martialSound] = "Common/Game/game_piaofen";
        GameSoundDic[(int)SoundName.zimoziyangSound] = "Common/Game/game_zimoziyang";
        GameSoundDic[(int)SoundName.menDownSound] = "Common/Game/game_putdown";
        GameSoundDic[(int)SoundName.openCardSound] = "Common/Game/game_show_result";
        GameSoundDic[(int)SoundName.winaccount] = "Common/Game/game_settle_win";
        GameSoundDic[(int)SoundName.loseaccount] = "Common/Game/game_settle_lose";
        // The expression sounds sit in the same Common/Game folder but use the "ie_" file prefix
        // instead of "game_".
        GameSoundDic[(int)SoundName.expressionBoom] = "Common/Game/ie_boom";
        GameSoundDic[(int)SoundName.expressionFlower] = "Common/Game/ie_flower";
        GameSoundDic[(int)SoundName.expressionBrick] = "Common/Game/ie_brick";
        GameSoundDic[(int)SoundName.expressionEgg] = "Common/Game/ie_egg";
        GameSoundDic[(int)SoundName.expressionDiamond] = "Common/Game/ie_diamond";
        GameSoundDic[(int)SoundName.expressionShit] = "Common/Game/ie_shit";
        GameSoundDic[(int)SoundName.expressionHeart] = "Common/Game/ie_heart";
        GameSoundDic[(int)SoundName.expressionCoin] = "Common/Game/ie_coin";
        


        // These ids map to files whose names do not match their members (GangZi loads
        // "game_shaoji"). To swap a clip, edit the path here, not the enum.
        GameSoundDic[(int)SoundName.HeFengJi] = "Common/Game/game_chongfengji";
        GameSoundDic[(int)SoundName.GangFengJi] = "Common/Game/game_zerenji";
        GameSoundDic[(int)SoundName.GangZi] = "Common/Game/game_shaoji";
        GameSoundDic[(int)SoundName.ZhaNiao] = "Common/Game/game_zhaniao";


    }
}

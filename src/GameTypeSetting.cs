/*
 * For each mahjong mode, keeps a string key, a numeric game id and a Chinese label, plus
 * teach-guide room ids for two of the modes. Game ids are not unique: five keys share 201 and two
 * share 216. Only the string key tells every mode apart, and code that looks a mode up by id alone
 * cannot separate xueliu, xuezhan, 2v2 and the two friend rooms.
 */
using UnityEngine;

public static class GameTypeSetting
{
    public const string xueliu = "xueliu";
    public const int xueliuGameId = 201;
    public const string xueliuDescName = "血流麻将";
    /// <summary>
    /// Only xueliu and xuezhan carry a teach-guide room id; no other mode has one in this class.
    /// </summary>
    public const long xueliuTeachGuideRoomId = 2012001000;


    public const string xuezhan = "xuezhan";
    public const int xuezhanGameId = 201;
    public const string xuezhanDescName = "血战麻将";
    public const long xuezhanTeachGuideRoomId = 2011001000;



    public const string jipinghu = "jipinghu";
    public const int jipinghuGameId = 202;
    public const string jipinghuDescName = "广东麻将";



    public const string erren = "erren";
    public const int errenGameId = 203;
    public const string errenDescName = "二人麻将";


    public const string jisu = "jisu";
    public const int jisuGameId = 282;
    public const string jisuDescName = "急速麻将";



    public const string dazhong = "dazhong";
    public const int dazhongGameId = 207;
    public const string dazhongDescName = "大众麻将";


    /// <summary>
    /// The key adds a _room suffix that the member name lacks, as do the two friend-room keys
    /// below, while the game id stays 201.
    /// </summary>
    public const string xueliu2v2 = "xueliu2v2_room";
    public const int xueliu2v2GameId = 201;
    public const string xueliu2v2DescName = "血流2v2";

    public const string huaibei = "huaibei";
    public const int huaibeiGameId = 208;
    public const string huaibeiDescName = "淮北麻将";

    public const string beifangtuidaohu = "beifangtuidaohu";
    public const int beifangtuidaohuGameId = 204;
    public const string beifangtuidaohuDescName = "北方推倒胡";

    /// <summary>
    /// The key is the shorter guiyang, not the member name.
    /// </summary>
    public const string guiyangzhuoji = "guiyang";
    public const int guiyangzhuojiGameId = 205;
    public const string guiyangzhuojiDescName = "贵阳捉鸡";


    public const string xueliu_friend = "xueliufriend_room";
    public const int xueliu_friendGameId = 201;
    public const string xueliu_friendDescName = "血流好友房";

    public const string xuezhan_friend = "xuezhanfriend_room";
    public const int xuezhan_friendGameId = 201;
    public const string xuezhan_friendDescName = "血战好友房";

    public const string xueliuhongzhong = "xueliuhongzhong";
    public const int xueliuhongzhongGameId = 216;
    public const string xueliuhongzhongDescName = "血流红中";

    /// <summary>
    /// Differs from xueliuhongzhong only in its key; the id 216 and the label are identical, so
    /// neither tells the two apart.
    /// </summary>
    public const string xueliuhongzhong6 = "xueliuhongzhong6";
    public const int xueliuhongzhong6GameId = 216;
    public const string xueliuhongzhong6DescName = "血流红中";
}

/*
 * Holds per-game state for the tile-exchange and missing-suit phase: three phase flags, a chosen
 * color, the exchange direction list and the missing-color list. The proxy exposes this data under
 * its NAME and forwards Reset to it.
 */
using System.Collections.Generic;

public class HuanSanZhangData
{

    private bool isHuanPaiOver = false;
    /// <summary>
    /// 是否换牌结束
    /// </summary>
    public bool IsHuanPaiOver
    {
        set { isHuanPaiOver = value; }
        get { return isHuanPaiOver; }
    }

    int color = -1;

    /// <summary>
    /// 换三张牌
    ///逆时针 0，1，2
    /// 顺时针 0，2，1
    /// 对家 1，0，2
    /// 不换 -1
    /// </summary>
    public List<int> HSZData = new List<int>();
    public void Reset()
    {
        // Puts every field back to its initial value: all flags false and color -1. Both lists are
        // emptied in place rather than replaced.
        HSZData.Clear();
        isHuanPai = false;
        isAskAbsence = false;
        isHuanPaiOver = false;
        color = -1;
        queColor.Clear();
    }

    private bool isAskAbsence;

    public bool IsAskAbsence
    {
        set { isAskAbsence = value; }
        get { return isAskAbsence; }
    }

    private bool isHuanPai;

    public bool IsHuanPai
    {
        set { isHuanPai = value; }
        get { return isHuanPai; }
    }

    public int Color
    {
        set { color = value; }
        get { return color; }
    }
    public List<int> queColor = new List<int>();
}

public class HuanSanZhangProxy : ProxyEx<LitJson.JsonData, JsonConfigReader, JsonConfigParser>
{
    public static string NAME = "HuanSanZhangProxy";
    public HuanSanZhangProxy()
    {
        ProxyName = NAME;
        Data = new HuanSanZhangData();
    }

    public HuanSanZhangData GetData
    {
        get { return Data as HuanSanZhangData; }
    }

    public void Reset()
    {
        GetData.Reset();
    }
}

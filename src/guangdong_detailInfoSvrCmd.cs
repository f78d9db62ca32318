/*
 * Adds the result's maxFanDesc to liuShuiData before the base fills in the rest of the bill data.
 */
using LitJson;

public class guangdong_detailInfoSvrCmd : detailInfoSvrCmd
{

    protected override void GetLiuShuiData()
    {
        this.liuShuiData.maxFanDesc = this.mResult["maxFanDesc"].ToString();
        base.GetLiuShuiData();
    }
}

using UnityEngine;

/// <summary>
/// Explicit values starting at 1; keep numbers stable when adding actions, because code may compare
/// or store them as ints.
/// </summary>
public enum HandActionType
{
    RollDice = 1,
    ChuPai = 2,
    TuiPai = 3,
    ChaPai = 4,
    HuPai = 5,
    GangPai = 6,
    MoPai = 7,
    EndTuiPai = 8,   ///推完牌播放动画
    HSZPut = 9,      /// 红色三张刷子打开白板
    BuGang = 10,     /// 补杠
    BuFlowers = 11,  /// 补花
    MaiMa = 12,      /// 买马选马
    HeCha = 13,      /// 黑天鹅后面的翻拍
    FenNu = 14,      /// 分怒逻辑相关
    DianZan = 15,    /// 点赞
    CuiPai = 16,     // 催牌
    PlayBirdTile = 17,
}

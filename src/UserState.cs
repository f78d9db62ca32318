/// <summary>
/// A player's badge on the table. 0-4 index the badge images in UIUserInfoPanel.UserStateName
/// order (Tingpai, Guohu, Dianpao, Zimo, Chihu); Null hides them all.
/// </summary>
public enum UserState
{
    Null = -1,
    Ting = 0,
    GuoHu = 1,
    DianPao = 2,
    Zimo = 3,
    ChiHu = 4,
}

using UnityEngine;

/// <summary>
/// Voice style: standard or Sichuan dialect.
/// </summary>
public enum SoundMode
{
    Normal,
    SiChuan,
}

public enum SoundLoadMode
{
    Common, //通用的
    Hall,   //大厅
    Game    //游戏内
}

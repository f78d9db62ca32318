/*
 * Unity entry component that creates a TYAppModuleStarter in Awake, forwards Start, Update and
 * application pause to it, and mirrors its two inspector flags into GameSetting's static fields.
 */
using UnityEngine;
using Util;

public class GameLaunch : MonoBehaviour
{
    TYAppModuleStarter tYAppModuleStarter;

    /// <summary>
    /// 关闭教学
    /// </summary>
    public bool isCloseTeach;
    /// <summary>
    /// 总是摸牌
    /// </summary>
    public bool IsAlwaysMoPai;
    
    void Awake()
    {
        tYAppModuleStarter = new TYAppModuleStarter();
        tYAppModuleStarter.Awake(this.gameObject);
    }

    // Use this for initialization
    void Start()
    {
        tYAppModuleStarter.Start(this.gameObject);
    }

    /// <summary>
    /// OnValidate is an editor callback, so the flags reach GameSetting when edited or loaded in
    /// the editor; nothing in this class sets them in a player build.
    /// </summary>
    void OnValidate()
    {
        GameSetting.isCloseTeach = isCloseTeach;
        GameSetting.IsAlwaysMoPai = IsAlwaysMoPai;
    }
    // Update is called once per frame
    void Update()
    {
        if (tYAppModuleStarter != null)
            tYAppModuleStarter.Update();
    }

    void OnApplicationPause(bool pause)
    {
        if (tYAppModuleStarter != null)
            tYAppModuleStarter.OnApplicationPause(pause);
    }
}

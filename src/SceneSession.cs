/// <summary>
/// Describes one scene change: the source and target scene, an optional payload, the panel to open
/// after entry, and the loading flags.
/// </summary>
public class SceneSession
{
    public SceneName CurrentSceneName;
    public SceneName NextSceneName;


    public object Parameter;

    /// <summary>
    /// 进入场景完成后需要跳转的Panel
    /// </summary>
    public string ToUIName = null;
    /// <summary>
    /// 是否需要显示loading:大厅进入牌桌等操作不弹打
    /// </summary>
    public bool IsNeedLoading = false;
    public bool IsNeedLoadingHide = true;
}

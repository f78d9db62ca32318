/// <summary>
/// A plain holder for two strings, CommonMaterial and IosMaterial, with no logic.
/// </summary>
public class PlatformMaterialConfig
{
    public string CommonMaterial;
    public string IosMaterial;
}

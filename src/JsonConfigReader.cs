 
/// <summary>
/// Loads the text asset at a path through ResourcesManager and returns its text.
/// </summary>
public class JsonConfigReader : IConfigReader {
    public string readConfig(string path) {
        var configTex = Singleton<ResourcesManager>.instance.LoadTextAsset(path);
        return configTex.text;
    }

}

using System;

namespace LGui
{
    /// <summary>
    /// How LGui loads its assets and texts (LGuiInit does it through the game's loader). A load
    /// calls back with the name and the loaded object, or null when it failed.
    /// </summary>
    public interface LGuiInterface
    {
        void Load(string name, string path, Action<string, object> call);
        void LoadImmediate(string name, string path, Action<string, object> call);
        string LoadText(string path);
    }
}

// Stand-in for the project's LitJson fork: reading a key that an object lacks gives null, as the
// callers' `data["key"] != null` checks expect (NuGet LitJson 0.19 throws KeyNotFoundException there).
using System.Runtime.CompilerServices;
using HarmonyLib;
using LitJson;

static class LitJsonMissingKeyPatch
{
    [ModuleInitializer]
    internal static void Apply() =>
        new Harmony("stubs.litjson").Patch(AccessTools.Method(typeof(JsonData), "get_Item", new[] { typeof(string) }),
            prefix: new HarmonyMethod(typeof(LitJsonMissingKeyPatch), nameof(Prefix)));

    static bool Prefix(JsonData __instance, string prop_name, ref JsonData __result)
    {
        if (!__instance.IsObject || __instance.ContainsKey(prop_name)) return true;
        __result = null;
        return false;
    }
}

/*
 * Carries one help entry: a type key plus four text sections, each a plain string.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using LGui;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class HelpData
{
    public string type;
    public string basicRule;
    public string basicFanXing;
    public string specialRule;
    public string jieSuan;
}

/*
 * Shows one step of the end-of-game tutorial. Create caches the text, arrow and intro nodes, hides
 * the button and makes the background clickable. Show shows the step's InfoText and, only for the
 * JuBaoPenSelect step, moves the intro box and arrow, swaps the text and plays the intro tween.
 * Three getters return named child transforms to callers.
 */
using UnityEngine;

using UnityEngine.UI;

using LGui;

public class GameEndTeachGuideModule : TeachGuideModuleBase
{
    public const string Name = "GameEndTeachGuideModule";

    private LGuiText text;
    private LGuiText text2;


    private LGuiBase Intro;
    private LGuiBase di;
    private Transform arrow;

    private CommonUITeachData teach;


    public GameEndTeachGuideModule(string moduleName, LGuiBase rootParent) : base(moduleName, rootParent) { }

    public override void Create()
    {
        base.Create();

        text = root.Get("text01") as LGuiText;
        text2 = root.Get("text02") as LGuiText;
        text2.Text = "点击屏幕继续";

        arrow = root.Get("Arrow").transform;

        di = root.Get("di");
        // SetTweenType returns the node, so Intro holds the Intro element with its pop-up tween
        // already set for Show.
        Intro = root.Get("Intro").SetTweenType(TweenType.PopUp);

        root.Get("button").gameObject.SetActive(false);

        // The background gets a click with no handler, no button animation and the click sound.
        root.Get("bg").AddOnClick(null, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
    }

    public override void Show(TeachData arg)
    {
        base.Show(arg);

        CommonUITeachData comarg = arg as CommonUITeachData;

        teach = null;
        teach = comarg;

        // For JuBaoPenSelect this text is overwritten a few lines below.
        text.Text = comarg.InfoText;

        // Only JuBaoPenSelect changes the layout; the positions it sets are not restored when a
        // later Show uses another step.
        GameEndStep s = (GameEndStep)comarg.step;

        if (s == GameEndStep.JuBaoPenSelect)
        {
            text2.Text = "";
            // Fixed anchored positions place the intro box and the arrow together, and the tap
            // prompt is cleared for this step.
            Intro.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(260, 98);
            arrow.GetComponent<RectTransform>().anchoredPosition = new Vector2(143, 204);
            text.Text = "看看收集了多少金币";
            arrow.gameObject.SetActive(true);
            arrow.localEulerAngles = new Vector3(0, 0, 0);

            Intro.PlayTween();
        }
    }

    /// <summary>
    /// Each getter looks up its child by name on every call rather than caching it.
    /// </summary>
    public Transform GetCommonParent()
    {
        return root.Get("Common").transform;
    }

    public Transform GetBottomRigthParent()
    {
        return root.Get("BottomRight").transform;
    }

    public Transform GetCenterRigthParent()
    {
        return root.Get("M_Common_room").transform;
    }

    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// Only calls Hide, so finishing the reward closes this guide.
    /// </summary>
    public void OnFinishReward()
    {
        Hide();
    }
}

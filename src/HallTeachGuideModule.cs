/*
 * Drives the shared guide popup that several guide screens reuse. Create builds per-step position
 * and parent tables and caches the popup's child elements. Show then re-parents, positions and
 * fills that popup for the given view type and step, and plays its pop-up tween. The main-screen
 * steps take their parent and position from the two dictionaries, while the room steps use fixed
 * coordinates written into each case. The arrow, second caption and button are switched per step,
 * and the Get…Parent methods expose named children of the module root to callers.
 */
using System.Collections.Generic;
using LGui;
using UnityEngine;

public class HallTeachGuideModule : TeachGuideModuleBase
{
    public const string Name = "HallTeachGuideModule";
    /// <summary>
    /// Set from each Show argument; it selects which branch of Show places the popup.
    /// </summary>
    private TeachGuideViewType teachGuideViewType;
    private LGuiText text;

    private LGuiBase Intro;
    private LGuiBase di;
    private Transform arrow;
    private LGuiText text2;

    private Vector2[] mainTeachPosiList = new[]
    {
        new Vector2(184, -212),
        new Vector2(-693, -9f),
        new Vector2(-312, -121.29f),
        new Vector2(170, -152),
    };


    private LGuiBase button;

    public HallTeachGuideModule(string moduleName, LGuiBase rootParent) : base(moduleName, rootParent)
    {
    }

    private CommonUITeachData teach;

    /// <summary>
    /// Holds the popup's anchored position for each main-screen step type. It is filled in Create
    /// and read in Show, and a step type missing here throws KeyNotFoundException in the MainUI
    /// branch.
    /// </summary>
    private Dictionary<TeachStepType, Vector2> posiDic = new Dictionary<TeachStepType, Vector2>();
    /// <summary>
    /// Parent transform per main step.
    /// </summary>
    private Dictionary<MainStep, Transform> InfoParentDic = new Dictionary<MainStep, Transform>();

    public override void Create()
    {
        // Must run first, because base.Create assigns root and every root.Get lookup below depends
        // on it. With an empty module name root stays null and these lookups throw.
        base.Create();

        posiDic.Add(TeachStepType.mainStart, new Vector2(184, -212));
        posiDic.Add(TeachStepType.mainChoose, new Vector2(-630, -254));
        posiDic.Add(TeachStepType.mainMore, new Vector2(-98, -173));
        posiDic.Add(TeachStepType.mainQuickStart, new Vector2(-123, -162));
        posiDic.Add(TeachStepType.mainEnd, new Vector2(170, -152));


        // Choose, QuickStart and More attach the popup under the "Right" child, so their posiDic
        // positions are relative to that node rather than to root.
        InfoParentDic.Add(MainStep.Start, root.transform);
        InfoParentDic.Add(MainStep.Choose, root.Get("Right").transform);
        InfoParentDic.Add(MainStep.QuickStart, root.Get("Right").transform);
        InfoParentDic.Add(MainStep.More, root.Get("Right").transform);
        InfoParentDic.Add(MainStep.PopReward, root.transform);
        InfoParentDic.Add(MainStep.End, root.transform);

        text = root.Get("text01") as LGuiText;
        text2 = root.Get("text02") as LGuiText;
        button = root.Get("button");

        // Fixed caption for the secondary text. It is shown on most steps and hidden by Choose.
        text2.Text = "点击屏幕继续";
        arrow = root.Get("Arrow").transform;
        di = root.Get("di");
        // SetTweenType returns the element itself, so Intro holds the popup already set up for the
        // pop-up tween that each step later plays with PlayTween.
        Intro = root.Get("Intro").SetTweenType(TweenType.PopUp);
    }

    public override void Show(TeachData arg)
    {
        base.Show(arg);
        var data = arg as CommonUITeachData;
        // Both are made visible again on every call because the Choose step hides them; without
        // this they would stay hidden for later steps.
        text2.gameObject.SetActive(true);
        button.gameObject.SetActive(true);
        teachGuideViewType = data.viewType;
        teach = null;
        teach = data;
        // Default caption from the data. The Room2v2UI and RoomXueliuhongzhong branches overwrite
        // it with fixed text per step.
        text.Text = data.InfoText;

        if (teachGuideViewType == TeachGuideViewType.MainUI)
        {
            (root.Get("text01") as LGuiText).FontSize = 30;

            // data.step is an int read as MainStep, and both lookups need the step and its
            // teachStepType to have been registered in Create. Example: step Choose with
            // teachStepType mainChoose parents the popup under Right at (-630, -254).
            Intro.transform.SetParent(InfoParentDic[(MainStep) data.step]);
            Intro.transform.GetComponent<RectTransform>().anchoredPosition = posiDic[data.teachStepType];
            switch ((MainStep) data.step)
            {
                case MainStep.Start :

                    arrow.gameObject.SetActive(false);
                    Intro.PlayTween();
                    // Points the guide hand at the di element. Start and End hide the arrow, so
                    // the hand is their only pointer.
                    MonoSingleton<UIHandManager>.Instance.TweenHand2Target(di, "TeachGuide",
                        UIHandManager.HandPriority.Top, 804);
                    break;
                // PopReward only gets the parent and position set above. No tween is played, and
                // the arrow keeps whatever state the previous step left.
                case MainStep.PopReward:

                    break;
                case MainStep.Choose:
                    text2.gameObject.SetActive(false);
                    button.gameObject.SetActive(false);
                    (root.Get("text01") as LGuiText).FontSize = 40;
                    arrow.gameObject.SetActive(true);
                    Intro.PlayTween();

                    break;
                // More has no statements, so it falls through into QuickStart and shares its arrow
                // handling.
                case MainStep.More:

                case MainStep.QuickStart  :

                    arrow.gameObject.SetActive(true);
                    // The arrow offset depends on teachStepType rather than on the step. Any other
                    // type keeps the arrow's previous anchored position, but the rotation below is
                    // still applied.
                    if (data.teachStepType == TeachStepType.mainMore)
                    {
                        arrow.GetComponent<RectTransform>().anchoredPosition = new Vector2(-88, 65);
                    }
                    else if (data.teachStepType == TeachStepType.mainQuickStart)
                    {
                        arrow.GetComponent<RectTransform>().anchoredPosition = new Vector2(-21.5f, 83.7f);
                    }
                    arrow.localEulerAngles = new Vector3(0, 0, -90);

                    Intro.PlayTween();

                    break;
                case MainStep.End:

                    arrow.gameObject.SetActive(false);

                    Intro.PlayTween();
                    MonoSingleton<UIHandManager>.Instance.TweenHand2Target(di, "TeachGuide",
                        UIHandManager.HandPriority.Top, 804);
                    break;
            }
        }
        else if (teachGuideViewType == TeachGuideViewType.Room2v2UI)
        {
            // Room steps use fixed positions and captions per case instead of the lookup tables. A
            // step value with no matching case leaves the popup where the previous call put it,
            // with the caption from InfoText.
            switch ((Room2v2Step) data.step)
            {
                case Room2v2Step.Choose:
                    Intro.transform.SetParent(root.Get("Left").transform);
                    Intro.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(1039, -160);
                    text.Text = "队长可选择对战场次";
                    arrow.gameObject.SetActive(true);
                    arrow.GetComponent<RectTransform>().anchoredPosition = new Vector2(-523, 172.8996f);
                    // Unlike the other steps, the arrow is mirrored by a 180-degree Y rotation
                    // instead of a Z rotation.
                    arrow.localEulerAngles = new Vector3(0, 180, 0);
                    Intro.PlayTween();
                    break;
                case Room2v2Step.QuickStart:
                    Intro.transform.SetParent(root.transform);
                    Intro.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(477, -251);
                    text.Text = "直接点击可和游戏玩家随机组队";
                    arrow.gameObject.SetActive(true);
                    arrow.GetComponent<RectTransform>().anchoredPosition = new Vector2(-282, 45);
                    arrow.localEulerAngles = new Vector3(0, 0, -90);
                    Intro.PlayTween();
                    break;    
                case Room2v2Step.Invite:
                    Intro.transform.SetParent(root.transform);
                    Intro.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(193, -129);
                    text.Text = "点击可以邀请微信好友共同对局";
                    arrow.gameObject.SetActive(true);
                    arrow.GetComponent<RectTransform>().anchoredPosition = new Vector2(143, 165);
                    arrow.localEulerAngles = new Vector3(0, 0, 0);
                    Intro.PlayTween();
                    break;
                case Room2v2Step.Zhaoji:
                    Intro.transform.SetParent(root.transform);
                    Intro.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(477, -251);
                    text.Text = "点击可以召集在线玩家共同对局";
                    arrow.gameObject.SetActive(true);
                    arrow.GetComponent<RectTransform>().anchoredPosition = new Vector2(11, 45);
                    arrow.localEulerAngles = new Vector3(0, 0, -90);
                    Intro.PlayTween();
                    // Among the Room2v2 steps, only this one also points the guide hand at di.
                    MonoSingleton<UIHandManager>.Instance.TweenHand2Target(di, "TeachGuide",
                        UIHandManager.HandPriority.Top, 804);
                    break;
            }
        }
        else if (teachGuideViewType == TeachGuideViewType.RoomXueliuhongzhong)
        {
            switch ((XueliuhongzhongStep)data.step)
            {
                case XueliuhongzhongStep.ClickLaizi:
                    Intro.transform.SetParent(root.transform);
                    Intro.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(200, -200);
                    text.Text = "点击后开局必有一个红中癞子";
                    arrow.gameObject.SetActive(true);
                    arrow.GetComponent<RectTransform>().anchoredPosition = new Vector2(-175, 70);
                    arrow.localEulerAngles = new Vector3(0, 0, -90);
                    Intro.PlayTween();
                    break;
                case XueliuhongzhongStep.QuickStart:
                    Intro.transform.SetParent(root.transform);
                    Intro.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(470, -250);
                    text.Text = "直接点击开始玩血流红中吧";
                    arrow.gameObject.SetActive(true);
                    arrow.GetComponent<RectTransform>().anchoredPosition = new Vector2(25, 68);
                    arrow.localEulerAngles = new Vector3(0, 0, -90);
                    Intro.PlayTween();
                    break;
            }
        }
        else if (teachGuideViewType == TeachGuideViewType.RoomUI)
        {
            // RoomUI ignores the step value: the arrow is hidden and the popup goes under root at
            // one fixed position.
            arrow.gameObject.SetActive(false);
            Intro.transform.SetParent(root.transform);
            Intro.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(184, -258);
            Intro.PlayTween();
        }
    }

    public Transform GetCommonParent()
    {
        // Returns the "Common" child of the module root. It throws if Create has not run, since
        // root is still null then.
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

    public void OnFinishReward()
    {
        // Finishing the reward only hides the popup; the module and its root stay for later Show
        // calls.
        Hide();
    }
}

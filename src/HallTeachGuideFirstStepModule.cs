/*
 * Shows the first hall tutorial panel with the new-user rewards. Create collects two reward slots,
 * hides them and the special-item panel, and wires the pulsing claim button. Show walks the reward
 * list: two special item types turn on the shared special panel with their own icons, and the
 * first two other configured items fill the slots in order. Clicking hides the panel, then calls
 * OnBtnClickCall.
 */
using LGui;
using System;
using System.Collections.Generic;
using UnityEngine;

public class HallTeachGuideFirstStepModule : TeachGuideModuleBase
{
    public Action OnBtnClickCall;

    /// <summary>
    /// Index 0 is M_xinshoukuang02_2 and index 1 is M_xinshoukuang02_1; Show indexes this list by
    /// its count of ordinary rewards.
    /// </summary>
    List<LGuiBase> rewardUI = new List<LGuiBase>(); 

    public HallTeachGuideFirstStepModule(string moduleName, LGuiBase rootParent) : base(moduleName, rootParent) { }

    public override void Create()
    {
        base.Create();
        rewardUI.Add(root.Get("M_xinshoukuang02_2"));
        rewardUI.Add(root.Get("M_xinshoukuang02_1"));

        foreach (var item in rewardUI)
        {
            item.gameObject.SetActive(false);
        }

        root.Get("M_xinshoukuang01").gameObject.SetActive(false);

        root.Get("btn_Get").AddOnClick(OnBtnClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        root.Get("btn_Get").SetTweenType(TweenType.ScaleLoop).PlayTween();
    }

    public override void Show(TeachData arg)
    {
        base.Show(arg);

        var newUserRewardDatas = (arg as HallFirstUITeachData).newUserRewardDatas;

        var index = 0;

        foreach (var data in newUserRewardDatas)
        {
            ItemConfig itemConfig;

            // A reward type missing from itemConfig is skipped entirely and does not advance
            // index.
            if (GameConstDataMgr.itemConfig.TryGetValue(data.type, out itemConfig))
            {
                // Both special types turn on the same M_xinshoukuang01 panel, set different icons
                // and take no reward slot.
                if (data.type.Equals("item:4515"))
                {
                    root.Get("M_xinshoukuang01").gameObject.SetActive(true);
                    (root.Get("icon_1") as LGuiImage).ImageName = "ShopAtlas_baopei";
                }
                else if (data.type.Equals("item:4513"))
                {
                    root.Get("M_xinshoukuang01").gameObject.SetActive(true);
                    (root.Get("icon2") as LGuiImage).ImageName = "ShopAtlas_shuangbei";
                }
                else
                {
                    // Only index 0 and 1 are shown; later ordinary rewards match no case and only
                    // raise index. For types [A, item:4513, B, C], A fills slot 0, B fills slot 1
                    // and C is not shown.
                    switch (index)
                    {
                        case 0:
                            (root.Get("icon_3") as LGuiImage).ImageName = itemConfig.picUrl;
                            (root.Get("text_3") as LGuiText).Text = data.num + itemConfig.itemName + itemConfig.unit;
                            rewardUI[index].gameObject.SetActive(true);
                            break;
                        case 1:
                            (root.Get("icon_2") as LGuiImage).ImageName = itemConfig.picUrl;
                            (root.Get("text_2") as LGuiText).Text = itemConfig.itemName + data.num + itemConfig.unit;
                            rewardUI[index].gameObject.SetActive(true);
                            break;
                    }

                    index++;
                }
            }
        }
    }

    private void OnBtnClick(LGuiBase ReceiveObj, System.Object Arguments, System.Object backArg)
    {
        // The panel is hidden before the owner's callback runs.
        Hide();
        OnBtnClickCall?.Invoke();
    }
}

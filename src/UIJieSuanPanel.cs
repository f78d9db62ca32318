/*
 * Settlement panel whose only setup step registers its mediator under UIJieSuanMediatorName. Its
 * other init hooks do nothing.
 */
using UnityEngine;

/// <summary>
/// 结算
/// </summary>
public class UIJieSuanPanel : Panel
{
    public const string UIJieSuanMediatorName = "UIJieSuanMediatorName";

    protected override void InitPanel()
    {

    }

    protected override void InitDataAndSetComponentState()
    {
    }

    protected override void RegisterComponent()
    {

    }

    protected override void RegisterMediator()
    {
        AddMediator(new UIJieSuanMediator(UIJieSuanMediatorName, this));
    }
}

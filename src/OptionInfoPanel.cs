/*
 * Text panel that shows the room's option type and base score in two TextMesh children, filled by
 * OptionInfoMediator on ShowOptionInfo.
 */
using UnityEngine;
using PureMVC.Patterns;

public class OptionInfoPanel : Panel
{

    public const string OptionInfoPanelMediatorName = "OptionInfoMediatorName";

    public TextMesh type;

    public TextMesh baseScore;

    protected override void InitPanel()
    {
        // Children named type and baseScore must exist; both start empty until the first
        // notification arrives.
        type = transform.Find("type").GetComponent<TextMesh>();
        baseScore = transform.Find("baseScore").GetComponent<TextMesh>();
        type.text = "";
        baseScore.text = "";
    }

    protected override void InitDataAndSetComponentState()
    {

    }

    public void ShowOptionInfo(OptionInfoData optionInfoData)
    {
        type.text = optionInfoData.type;
        baseScore.text = optionInfoData.baseScore;
    }

    protected override void RegisterComponent()
    {

    }

    protected override void RegisterMediator()
    {
        AddMediator(new OptionInfoMediator(OptionInfoPanel.OptionInfoPanelMediatorName, this));
    }
}

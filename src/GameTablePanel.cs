/*
 * Sets up the 3D mahjong table view. It applies a table material to three table meshes and creates
 * the child panels, each tied to a fixed child object in the scene. It also runs the completion
 * callbacks carried by CommonDelayData. GameTablePanelMediator calls LoadTable and then InitModule
 * when it is registered. DelayNotify differs from InstantlyNotify in that it also reports
 * "CommonDelayNotify" as completed to TransMgr, either at once or after a timer.
 */
using DG.Tweening;
using LGui;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameTablePanel : Panel
{
	public const string GameTablePanelMediatorName = "GameTablePanelMediator";

	/// <summary>
	/// Material name that needs no asset load; LoadTable compares the requested name against it.
	/// </summary>
	private string defalutMaterial = "Table";

	protected override void InitPanel()
	{
	}

	public void LoadTable(string materialName)
	{
		// All three meshes always get the default material first, so the table has a material
		// while a custom one loads and when the requested name is the default.
		transform.Find("ScenesObject/Table/new_zhuozi_01/Desk_new _2/Table/MahjongTable").GetComponent<MeshRenderer>().material = Singleton<MJResMgr>.instance.GetDefaultTableMat();
		transform.Find("ScenesObject/Table/MahjongTable_Move/MahjongTable_Lift_LR").GetComponent<MeshRenderer>().material = Singleton<MJResMgr>.instance.GetDefaultTableMat();
		transform.Find("ScenesObject/Table/MahjongTable_Move/MahjongTable_Lift_TB").GetComponent<MeshRenderer>().material = Singleton<MJResMgr>.instance.GetDefaultTableMat();
		if (materialName != defalutMaterial)
		{
			// Only names other than "Table" are loaded, from "TalnotiaTable/Materials/" plus the
			// name; the callback then overwrites the same three meshes with the loaded asset.
			LGuiGlobal.Tool.LoadImmediate(materialName, "TalnotiaTable/Materials/" + materialName, delegate(string name, object obj)
			{
				Material material = obj as Material;
				transform.Find("ScenesObject/Table/new_zhuozi_01/Desk_new _2/Table/MahjongTable").GetComponent<MeshRenderer>().material = material;
				transform.Find("ScenesObject/Table/MahjongTable_Move/MahjongTable_Lift_LR").GetComponent<MeshRenderer>().material = material;
				transform.Find("ScenesObject/Table/MahjongTable_Move/MahjongTable_Lift_TB").GetComponent<MeshRenderer>().material = material;
			});
		}
	}

	public void InitModule(string gameMode)
	{
		// Each later call pairs a mediator name with the scene object it drives; three of them
		// share OwnMahjongController.
		GameTableMgr.CreatePanel(this);
		GameTableMgr.CreatePanel("FXPanelMediatorName", transform.Find("ScenesObject/Table/FX").gameObject);
		GameTableMgr.CreatePanel("ChiPengGangPanelMediator", transform.Find("ScenesObject/Table/OwnMahjongController").gameObject.gameObject);
		GameTableMgr.CreatePanel("HuPanelMediator", transform.Find("ScenesObject/Table/OwnMahjongController").gameObject);
		GameTableMgr.CreatePanel("OwnMJPanelMediator", transform.Find("ScenesObject/Table/OwnMahjongController").gameObject);
		GameTableMgr.CreatePanel("DicePanelMediator", transform.Find("ScenesObject/DiceController").gameObject);
		GameTableMgr.CreatePanel("CountDownPanelMediator", transform.Find("ScenesObject/count_time").gameObject);
		GameTableMgr.CreatePanel("OptionInfoMediatorName", transform.Find("ScenesObject/optionInfo").gameObject);
		GameTableMgr.CreatePanel("DirectionPanelMediator", transform.Find("ScenesObject/Table/direction").gameObject);
		GameTableMgr.CreatePanel("OpenlyPanelMediator", transform.Find("ScenesObject/Table/Table/OpenlyMahjongController").gameObject);
		GameTableMgr.CreatePanel("HandPanelMediatorName", transform.Find("ScenesObject/Table/Table/PlayerAnimController").gameObject);
		GameTableMgr.CreatePanel("WallPanelMediatorName", transform.Find("ScenesObject").gameObject);
		GameTableMgr.CreatePanel("CameraMgrPanelMediator", transform.Find("ScenesObject/Table/new_zhuozi_01/xiangji_position").gameObject);
		// The Exchange child panel is created only for these four mode names; every other mode
		// skips it.
		if (gameMode == "xueliu" || gameMode == "xuezhan" || gameMode == "xueliuhongzhong" || gameMode == "xueliuhongzhong6")
		{
			GameTableMgr.CreatePanel("HuanSanZhangPanelMediator", transform.Find("ScenesObject/Table/Exchange").gameObject);
		}
	}

	/// <summary>
	/// Runs the callback without reporting to TransMgr, and does nothing when data or its callback
	/// is null.
	/// </summary>
	public void InstantlyNotify(CommonDelayData data)
	{
		if (data != null && data.onComplete != null)
		{
			data.onComplete();
		}
	}

	/// <summary>
	/// Null data or a zero delay completes immediately, and otherwise a timer is registered through
	/// AddTimer; either way TransCompleted("CommonDelayNotify") follows the callback, even when
	/// data is null. For example, delayTime 1.5 runs both after 1.5 units of Timer time.
	/// </summary>
	public void DelayNotify(CommonDelayData data)
	{
		if (data == null || data.delayTime == 0f)
		{
			if (data != null && data.onComplete != null)
			{
				data.onComplete();
			}
			TransMgr.Instance.TransCompleted("CommonDelayNotify");
		}
		else
		{
			AddTimer(Timer.Register(data.delayTime, delegate
			{
				if (data.onComplete != null)
				{
					data.onComplete();
				}
				TransMgr.Instance.TransCompleted("CommonDelayNotify");
			}));
		}
	}

	protected override void InitDataAndSetComponentState()
	{
	}

	protected override void RegisterComponent()
	{
	}

	/// <summary>
	/// The mediator's OnRegister calls back into LoadTable and InitModule, so that table setup
	/// happens here.
	/// </summary>
	protected override void RegisterMediator()
	{
		AddMediator(new GameTablePanelMediator(GameTablePanelMediatorName, this));
	}
}

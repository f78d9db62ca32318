/*
 * Fills one roulette slot from a lottery entry and makes its light blink in turn with the other
 * slots. InitLuckUI must run before RefreshLight, because InitLuckUI is where m_light is looked
 * up.
 */
using LGui;
using UnityEngine;

public class UILuckPanelHandler:MonoBehaviour
{
	public LGuiText txRoulette;
	public LGuiBase lable;
	public LGuiImage m_light;

	public void InitLuckUI(LotteryDetail lotteryDetail,LGuiRootMgr luckMgr,bool isSuperLottery)
	{
		txRoulette =  (LGuiText)luckMgr.Get("Tx_Roulette");
		txRoulette.Text = lotteryDetail.desc;
		lable = luckMgr.Get("Lable");
		bool isShow = false;
		// The label is shown only when the item's tag is non-zero.
		if (lotteryDetail.item.tag!=0) {
			isShow = true;
		}
		lable.gameObject.SetActive(isShow);
		LGuiImage imageRoulette = (LGuiImage)luckMgr.Get("Icon_Roulette");
		imageRoulette.ImageName = lotteryDetail.item.picName;


		m_light = (LGuiImage)luckMgr.Get("Light");
		if (isSuperLottery) {
			m_light.ImageName = "Luck_UI_14";
		} else {
			m_light.ImageName = "Luck_UI_13";
		}
	}


	public void RefreshLight(int index)
	{
		// Slots at even sibling positions light when index is 0, and odd ones when index is 1. For
		// example, sibling 3 gives 3 % 2 = 1, so it lights only for index 1.
		if (transform.GetSiblingIndex()%2 == index)
		{//每次只显示一个气泡灯光	单双个气泡切换
			m_light.gameObject.SetActive(true);
		}
		else
		{
			m_light.gameObject.SetActive(false);
		}
	}
}

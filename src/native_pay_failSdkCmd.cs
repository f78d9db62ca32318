/*
 * Handles a failed native payment: it reads code and responseMsg from a JsonData body, shows a
 * matching message or panel, then always calls ChargeCmd.ChargeFail.
 */
using UnityEngine;
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;
using LitJson;

public class native_pay_failSdkCmd : SimpleCommand
{
	public override void Execute(PureMVC.Interfaces.INotification notification)
	{
		JsonData jsonData = notification.Body as JsonData;
		int code = jsonData["code"].ToInt32();
		string responseMsg = jsonData["responseMsg"].ToString();
		// A real-name verification failure opens UISurveyAwardPanel instead of the system tips
		// panel.
		if (code == (int)ChargeCmd.ChargeErrorCode.ERROR_RECOGNITION_VERIFICATION )
		{
			responseMsg = "未实名认证";
			ApplicationFacade.Instance.CreateUIHandle("UISurveyAwardPanel",null,UIManager.UIOpenAction.DestorySameLayer);
		}
		else
		{
			// Known limit codes replace the server message with fixed local text; any other code
			// shows responseMsg as received.
			if (code == (int)ChargeCmd.ChargeErrorCode.ERROR_AGE_LESS_THAN_EIGHT)
			{
				responseMsg = "小于8岁不允许充值";
			}
			else if (code == (int)ChargeCmd.ChargeErrorCode.ERROR_OUT_OF_SINGLE_RECHANGE_LIMIT)
			{
				responseMsg = "充值金额超过单笔充值限额";
			}
			else if (code == (int)ChargeCmd.ChargeErrorCode.ERROR_OUT_OF_MONTH_RECHARGE_LIMIT)
			{
				responseMsg = "充值金额超过当月充值限额";
			}
			ApplicationFacade.Instance.CreateUIHandle("UITipsSystemPanel", new ShowTipsData()
			{
				text = responseMsg
			}, UIManager.UIOpenAction.DestorySameLayer);
		}
		ChargeCmd.ChargeFail();
	}
}

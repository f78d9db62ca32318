/*
 * Extends the lose command for the local player. In SetData, a draw (isLiuJu) copies winMode from
 * the result and sets winNum to 0. SetData also stores the parsed hu and gang pattern rows on the
 * table's win data. After the base steps run, ShowLiuJuAnim is queued only when the loss is the
 * player's own and the round is a draw.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using PureMVC.Patterns;

public class Gyzj_LoseSvrCmd : loseSvrCmd {

	protected override void ExecuteStep()
	{
		base.ExecuteStep ();
		ShowLiuJuAnim ();
	}

	protected override void SetData() {
		base.SetData ();
		if(isSelf){
			if(isLiuJu){
				mGameTableProxy.GetGameTableData.tableWinData.winMode = mResult ["winMode"].ToInt32 ();
				mGameTableProxy.GetGameTableData.tableWinData.winNum = 0;
			}
			MoreUserDetailInfo moreDetails = ParseWinData ();
			mGameTableProxy.GetGameTableData.tableWinData.moreUserDetials = moreDetails;
		}
	}

	protected void ShowLiuJuAnim(){
		if(isSelf && isLiuJu){
			AddTransNotify ("ShowLiuJuAnim");
		}
	}
	/// <summary>
	/// Reads detail.patterns and gangPatterns as arrays of rows. In each row, element 0 becomes
	/// desc and element 1 becomes scoreDesc; any further elements are ignored. A missing array
	/// leaves its list null rather than empty.
	/// </summary>
	private MoreUserDetailInfo ParseWinData(){
		MoreUserDetailInfo moreDetails = new MoreUserDetailInfo ();
		//----------------------获取胡的详细信息
		JsonData detailData = mResult ["detail"];
		if (detailData != null) {
			JsonData huDesc = detailData ["patterns"];
			if (huDesc!= null) {
				moreDetails.huInfos = new List<MorePatterns> ();
				for (int i = 0; i < huDesc.Count; i++) {
					JsonData huInfo= huDesc[i];
					MorePatterns morePatterns = new MorePatterns();
					for (int j = 0; j < huInfo.Count; j++) {
						if (j == 0) {
							morePatterns.desc = huInfo [j].ToString ();
						}
						if (j == 1) {
							// Hu scores are read as integers and turned back to text, while gang
							// scores below are stored as given.
							morePatterns.scoreDesc= huInfo [j].ToInt32().ToString();
						}  
					}
					moreDetails.huInfos.Add (morePatterns);
				}
			}
		}
		//----------------------获取杠的详细信息
		JsonData gangDesc = mResult["gangPatterns"];
		if (gangDesc != null) {
			moreDetails.gangInfos = new List<MorePatterns> ();
			for (int i = 0; i < gangDesc.Count; i++) {
				JsonData gangInfo= gangDesc[i];
				MorePatterns morePatterns = new MorePatterns();
				for (int j = 0; j < gangInfo.Count; j++) {
					if (j == 0) {
						morePatterns.desc =gangInfo [j].ToString ();
					}
					if (j == 1) {
						morePatterns.scoreDesc= gangInfo [j].ToString ();
					}  
				}
				moreDetails.gangInfos.Add (morePatterns);
			}
		}
		return moreDetails;
	}
}

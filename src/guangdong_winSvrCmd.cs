/*
 * Builds win settlement data from the win result and stores it as the table's tableWinData. It
 * then marks players' avatars with ChiHu, DianPao or Zimo. SetData replaces the table's WinData
 * with a freshly parsed one but carries over moreUserDetials and maResultData already stored, so
 * details parsed earlier survive. For the local player, maResultData is then replaced by the horse
 * result from SvrFieldUtility. ExecuteStep runs the base steps before the avatar states.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using PureMVC.Patterns;
public class guangdong_winSvrCmd : winSvrCmd
{
	/// <summary>
	/// The current command's parsed result; ClearData resets it, and RefreshUserState skips all
	/// work while it is null.
	/// </summary>
	protected WinData mWinData;

	protected override void ClearData()
	{
		base.ClearData ();

		mWinData = null;
	}

	protected override void ExecuteStep()
	{
		// Avatar state notifications are queued behind everything the base steps add.
		base.ExecuteStep ();

		RefreshUserState ();
	}

	protected override void SetData()
	{
		base.SetData();

		//设置结算面板数据
		mWinData = ParseWinData();
		if(mWinData != null){
			MoreUserDetailInfo moreUserDetails=null;
			// Earlier details are saved before the assignment below overwrites tableWinData. They
			// are restored only when the new data has none; for example, a non-local win, which
			// never gets moreUserDetials, keeps details parsed earlier.
			if(mGameTableProxy.GetGameTableData.tableWinData!=null && mGameTableProxy.GetGameTableData.tableWinData.moreUserDetials!=null){
				moreUserDetails = mGameTableProxy.GetGameTableData.tableWinData.moreUserDetials;
			}
			MaiMaResultData maiMaResultData=null;
			if(mGameTableProxy.GetGameTableData.tableWinData!=null && mGameTableProxy.GetGameTableData.tableWinData.maResultData!=null){
				maiMaResultData = mGameTableProxy.GetGameTableData.tableWinData.maResultData;
			}
			mGameTableProxy.GetGameTableData.tableWinData = mWinData;
			if(moreUserDetails!=null && mGameTableProxy.GetGameTableData.tableWinData.moreUserDetials==null){
				mGameTableProxy.GetGameTableData.tableWinData.moreUserDetials = moreUserDetails;
			}
			// ParseWinData never sets maResultData, so any saved horse result is restored
			// unconditionally.
			if(maiMaResultData!=null){
				mGameTableProxy.GetGameTableData.tableWinData.maResultData = maiMaResultData; 
			}
		}
		// For the local player, the horse result parsed now replaces whatever was restored, even
		// when it is null. tableWinData is created first if it is absent.
		if(mIsSelf){
			MaiMaResultData resultData = ParseHorseResultData();
			if(mGameTableProxy.GetGameTableData.tableWinData==null){
				mGameTableProxy.GetGameTableData.tableWinData = new WinData();
			}
			mGameTableProxy.GetGameTableData.tableWinData.maResultData = resultData;
		}
	}
	//翻马牌动画
	protected void FanHorseMJs(){
		// Builds a map from view seat to horse tiles out of userMaiMaResultDic, skipping null
		// lists. Dictionary.Add rejects duplicate keys, so two server seats must map to distinct
		// view seats.
		if(mIsSelf){
			MaiMaResultData resultData = mGameTableProxy.GetGameTableData.tableWinData.maResultData;
			if(resultData!=null){
				Dictionary<int,List<int>> dir=new Dictionary<int, List<int>>();
				foreach(KeyValuePair<int,List<int>> kvp in resultData.userMaiMaResultDic){
					int localSeatId = mGameTableProxy.GetViewPos(kvp.Key);
					List<int> maiMaTiles = kvp.Value;
					if(maiMaTiles!=null){
						dir.Add(localSeatId,maiMaTiles);
					}
				}
				AddTransNotify ("FanHorseMJs", dir, null);
			}
		}
	}
	//刷新玩家头像上的表情状态
	protected virtual void RefreshUserState(){
		if(mWinData != null) {

			// Modes 1, 3, 13 and -1 mark winners ChiHu and losers DianPao, and every other mode
			// marks only winners Zimo. For example, winMode 2 with winSeats [0] shows Zimo at seat
			// 0's view position.
			if( mWinMode == 1|| mWinMode==3||mWinMode==13||mWinMode==-1)
			{
				//点炮，胡
				for ( int j = 0; j < mWinData.winSeats.Count; j ++ )
				{
					SetUserGameState( mGameTableProxy.GetViewPos( mWinData.winSeats[j] ), UserState.ChiHu );
				}

				for ( int j = 0; j < mWinData.loseSeats.Count; j ++ )
				{
					SetUserGameState( mGameTableProxy.GetViewPos( mWinData.loseSeats[j] ), UserState.DianPao );
				}
			}
			else
			{
				//自摸，胡
				for ( int j = 0; j < mWinData.winSeats.Count; j ++ )
				{
					SetUserGameState( mGameTableProxy.GetViewPos( mWinData.winSeats[j] ), UserState.Zimo );
				}
			}
		}
	}

	private void SetUserGameState( int localSeatId, UserState state )
	{
		UserStateData stateData = new UserStateData();
		stateData.localSeatId = localSeatId;
		stateData.state = state;

		AddTransNotify( "ShowUserGameState", stateData );
	}

	/// <summary>
	/// Parses the win data.
	/// </summary>
	private WinData ParseWinData()
	{
		// Each call builds a new WinData. win_seatIds, loose_seatIds and newFanPattern are read
		// without presence checks. tilesInfo is optional, but when it is present, tiles, gang,
		// chi, peng and win_tiles are all read.
		WinData winData = new WinData();

		winData.seatId = mResult["seatId"].ToInt32();
		winData.winMode = mResult["winMode"].ToInt32();
		winData.userId = mResult["userId"].ToInt32();

		winData.winSeats = new List<int>();
		for ( int i = 0; i < mResult["win_seatIds"].Count; i ++ )
		{
			winData.winSeats.Add( mResult["win_seatIds"][i].ToInt32() );
		}

		winData.loseSeats = new List<int>();
		for ( int i = 0; i < mResult["loose_seatIds"].Count; i ++ )
		{
			winData.loseSeats.Add( mResult["loose_seatIds"][i].ToInt32() );
		}

		winData.tilesInfoData = new TilesInfoData();
		JsonData tilesInfo = mResult[ "tilesInfo" ];
		if ( tilesInfo != null )
		{
			List<int> tileList = new List<int> ();
			for ( int i = 0; i < tilesInfo[ "tiles" ].Count; i ++ )
			{
				tileList.Add( tilesInfo["tiles" ][i].ToInt32() );
			}
			// Only the hand tiles are sorted, with SvrFieldUtility.Compare; meld and win tile
			// lists keep server order.
			tileList.Sort( SvrFieldUtility.Compare );

			winData.tilesInfoData.tiles = tileList;

			winData.tilesInfoData.gang = new List<GangData>();
			GangData gangData = null;
			for ( int i = 0; i < tilesInfo[ "gang" ].Count; i ++ )
			{
				gangData = new GangData();

				gangData.pattern = new List<int>();
				for ( int j = 0; j < tilesInfo[ "gang" ][i]["pattern"].Count; j ++ )
				{
					gangData.pattern.Add( tilesInfo[ "gang" ][i]["pattern"][j].ToInt32() );
				}

				gangData.style = tilesInfo[ "gang" ][i]["style"].ToInt32();

				winData.tilesInfoData.gang.Add( gangData );
			}

			winData.tilesInfoData.chi = new List<ChiData>();
			ChiData chiData = null;
			for ( int i = 0; i < tilesInfo[ "chi" ].Count; i ++ )
			{
				chiData = new ChiData();

				chiData.chiTiles = new List<int>();
				for ( int j = 0; j < tilesInfo[ "chi" ][i].Count; j ++ )
				{
					chiData.chiTiles.Add( tilesInfo[ "chi" ][i][j].ToInt32() );
				}

				winData.tilesInfoData.chi.Add( chiData );
			}

			winData.tilesInfoData.peng = new List<PengData>();
			PengData pengData = null;
			for ( int i = 0; i < tilesInfo[ "peng" ].Count; i ++ )
			{
				pengData = new PengData();

				pengData.pengTiles = new List<int>();
				for ( int j = 0; j < tilesInfo[ "peng" ][i].Count; j ++ )
				{
					pengData.pengTiles.Add( tilesInfo[ "peng" ][i][j].ToInt32() );
				}

				winData.tilesInfoData.peng.Add( pengData );
			}

			List<int> winTiles = new List<int>();
			for ( int i = 0; i < tilesInfo[ "win_tiles" ].Count; i ++ )
			{
				winTiles.Add( tilesInfo["win_tiles" ][i].ToInt32() );
			}
			winData.tilesInfoData.winTiles = winTiles;
		}

		winData.detail = new Detail();
		winData.detail.fanPatterns = new List <Patterns>();
		JsonData fanPatterns = mResult[ "newFanPattern" ];
		for ( int i = 0; i < fanPatterns.Count; i ++ )
		{
			JsonData fanPattern = fanPatterns[i];
			Patterns patterns = new Patterns();

			// Each newFanPattern row is positional: 0 is the name, 1 the score, and 2 a flag where
			// only 1 sets isMultip. For example, ["name", 8, 1] gives score 8 with isMultip true.
			for ( int j = 0; j < fanPattern.Count; j ++ )
			{
				if ( j == 0 )
				{
					patterns.fan = fanPattern[j].ToString();
				}
				else if ( j == 1 )
				{
					patterns.score = fanPattern[j].ToInt32();
				}
				else if ( j == 2 )
				{
					if ( fanPattern[j].ToInt32() == 1 )
					{
						patterns.isMultip = true;
					}
				}
				
			}
			winData.detail.fanPatterns.Add( patterns );
		}



		//当前用户的详细结算数据
		if (mIsSelf){
			MoreUserDetailInfo moreDetails = new MoreUserDetailInfo ();
			//----------------------获取胡的详细信息
			JsonData huDesc = mResult ["huSimpleDesc"];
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
							morePatterns.scoreDesc= huInfo [j].ToString ();
						}  
					}
					moreDetails.huInfos.Add (morePatterns);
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
			//----------------------获取马牌详细信息
			JsonData maResultDesc = mResult["horseDetailDescList"];
			if (maResultDesc != null) {
				moreDetails.horseResultInfos = new List<MorePatterns> ();
				for (int i = 0; i < maResultDesc.Count; i++) {
					JsonData maInfo= maResultDesc[i];
					MorePatterns morePatterns = new MorePatterns();
					// Horse rows use elements 0, 1, 4, 5 and 6 as desc, scoreDesc, horseScore, the
					// seats array and mjValue; elements 2 and 3 are not read.
					for (int j = 0; j < maInfo.Count; j++) {
						if (j == 0) {
							morePatterns.desc =maInfo [j].ToString ();
						}
						if (j == 1) {
							morePatterns.scoreDesc= maInfo [j].ToString ();
						}
						if(j==4){
							morePatterns.horseScore= maInfo [j].ToInt32 ();
						}
						if(j==5){
							morePatterns.seats=new List<int>();
							for(int k=0;k<maInfo [j].Count;k++){
								morePatterns.seats.Add(maInfo [j][k].ToInt32());
							}
						}
						if (j == 6) {
							morePatterns.mjValue= maInfo [j].ToInt32 ();
						} 
					}
					moreDetails.horseResultInfos.Add (morePatterns);
				}
			}
			winData.moreUserDetials = moreDetails;
		}
		return winData;
	}
	//选马数据
	protected virtual MaiMaResultData ParseHorseResultData(){
		return SvrFieldUtility.GetMaiMaResultData (mResult);
	}
}

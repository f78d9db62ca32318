/*
 * Holds one 2v2 team member's profile, balances, avatar items and ready or captain state, with
 * display strings for the balances.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;

public class Room2v2GroupUserData
{
	public int code;
	public long userId;
	public string authorCode;
	public string userName;
	public int sex;
	public long diamond;
	public long chip;
	public long coupon;
	public int isNewUser;
	public string purl;
	public WearingAvatarData wearingAvatarData;
	public List<BagDetail> avatar;

	public enum ReadyState { Unready = 0, Ready = 1 }
	public int readyState = 0;  //  0 不准备   1 准备
	public bool isCaptain;      // 是否是队长
	/// <summary>
	/// Each balance string comes from GameUtility.GetMoneyTxt with 4 as its second argument.
	/// </summary>
	public string GetChipTx 
	{
		get
		{
			return GameUtility.GetMoneyTxt (chip, 4);
		}
	}

	public string GetDiamondTx
	{
		get
		{
			return GameUtility.GetMoneyTxt (diamond, 4);
		}
	}

	public string GetCouponTx
	{
		get
		{
			return GameUtility.GetMoneyTxt (coupon, 4);
		}
	}

	/// <summary>
	/// True only when sex is 0; any other value reads as false.
	/// </summary>
	public bool isBoy
	{
		get
		{ 
			if (sex == 0) {
				return true;
			}
			return false;
		}
	}
}

/*
 * Static helpers that join and format strings through a presized StringBuilder, read one query
 * parameter from a link, look up localized text, and print a byte count in groups of 1024.
 */
using System;
using System.Text;
using UnityEngine;

public class StringUtils
{
	// 定义路径字符串最大长度，默认为256
	public static int iStringPathMaxLength = 256;

	public static string GetString(int iStringLength, params string[] args)
	{
		// Zero length or no arguments returns ""; null or empty parts are skipped, so ("a", null,
		// "b") gives "ab".
		if (iStringLength == 0 || args.Length == 0)
			return "";
		StringBuilder stringBuilder = new StringBuilder(iStringLength);
		for (int i = 0; i < args.Length; i++)
		{
			if (!string.IsNullOrEmpty(args[i]))
			{
				stringBuilder.Append(args[i]);
			}
		}
		return stringBuilder.ToString();
	}

	public static string GetPathString(params string[] args)
	{
		return GetString(iStringPathMaxLength,args);
	}

	public static string GetStringFormat(int iStringLength,string format, params object[] args)
	{
		if (iStringLength == 0 || args.Length == 0)
			return "";
		StringBuilder sb = new StringBuilder(iStringLength);
		sb.AppendFormat (format, args);
		return sb.ToString();
	}

	public static string GetPathStringFormat(string format,params object[] args){
		return GetStringFormat(iStringPathMaxLength,format,args);
	}

	//通用连接里获取参数
	public static string getUniversalLinkParam(string iosUniversalLink,string reqParam){
		 // Only the text after the first '?' and before any second one is searched.
		 string[] aryArray = iosUniversalLink.Split('?');
		if(aryArray.Length >= 2){
			string param = reqParam;
			return getQueryVariable(aryArray[1], param);
		}
		return string.Empty;
	}

	//获取查询变量
	public static string getQueryVariable(string source, string param)
	{
		string[] kvStrings = source.Split('&');
		foreach (var kvstring in kvStrings)
		{
			// The first pair whose key matches wins: source "a=1&b=2" with param "b" gives "2". If
			// no key matches, the result is an empty string.
			string[] kv = kvstring.Split('=');
			if (kv.Length >= 2 && kv[0] == param)
			{
				return kv[1];
			}
		}
		return string.Empty;
	}

	public static string GetLocalText(string key)
	{
		return Singleton<LocalizationManager>.instance.GetLocalizationText(key);
	}

	//将内存大小显示为K,M,G
	public static string Memory2Str(long memory)
	{
		string s;
		// Splits the count into three base-1024 groups: 5000 gives l = 904, c = 4, h = 0, so the
		// result is "4.904".
		int l = (int)(memory % (1024));
		memory = memory >> 10;
		int c = (int)(memory % (1024));
		int h = (int)(memory >> 10);
		if (h != 0)
		{
			s = h.ToString() + "," + c + "." + l;
		}
		else if (c != 0)
		{
			s = c.ToString() + "." + l;
		}
		else
		{
			s = "0." + l;
		}
		return s;
	}
}

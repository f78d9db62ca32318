/*
 * Turns numbers, Unix timestamps and text into display strings for a Unity UI. Money goes either
 * through the private MoneyFormatFull digit loop or through K/M/B/T suffix scaling, where
 * Keep2Decimal cuts the fraction to two digits. Time helpers build the Unix epoch in the local
 * time zone with TimeZoneInfo.ConvertTime and add seconds to it, or split a second count with
 * integer division. Text helpers measure a Text component with Unity's TextGenerator to shorten
 * its string, and SetMsgFormat wraps words at a column width. The class has no fields, so no state
 * is kept between calls, and several string joins go through StringUtils.GetPathString.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 格式化类
/// </summary>
public static class FormatUtil
{
    #region 钱转换
    #region 钱格式化

    /// <summary> 返回完整模式，每隔三位逗号;
    /// param: count=>123456789;
    /// res: 123,456,789;
    /// </summary>
    public static string MoneyFormatFull(long moneyCount)
    {
        // Passes symbol as false, so no '$' is prefixed and the output matches
        // MoneyFormatFullWithoutSymbol.
        return MoneyFormatFull(moneyCount, false);
    }

    /// <summary> 返回完整模式，每隔三位逗号;
    /// param: count=>123456789;
    /// res: 123,456,789;
    /// </summary>
    public static string MoneyFormatFullWithoutSymbol(long moneyCount)
    {
        return MoneyFormatFull(moneyCount, false);
    }


    /// <summary> 返回完整模式，每隔三位逗号;
    /// param:  count=>123456789;
    /// res: 123,456,789;
    /// </summary>
    public static string MoneyFormatFullWithoutSymbol(string parameter)
    {
        // Input that is not a whole number fits no long, so TryParse fails and the method logs a
        // warning and returns "0"; this covers null, decimals and out-of-range values.
        if (!long.TryParse(parameter, out long moneyCount))
        {
            Debug.LogWarning("FormatUtil.MoneyFormatFullWithoutSymbol:string转long失败。");
            return "0";
        }
        return MoneyFormatFull(moneyCount, false);
    }

    /// <summary>
    /// Builds the digits right to left: each pass takes the last digit with % 10, prepends it and
    /// divides by 10, and a comma is prepended before every fourth digit. Trace 1234567: 7, 6, 5,
    /// then the comma, then 4, 3, 2, then a comma and 1, giving "1,234,567". Only positive values
    /// enter the loop.
    /// </summary>
    private static string MoneyFormatFull(long moneyCount, bool symbol)
    {
        var result = new StringBuilder();
        var columnNum = 0;
        while (moneyCount > 0)
        {
            columnNum += 1;
            // columnNum counts the digits in the current group. Reaching 4 means three digits are
            // already placed, so a separator goes in and the counter restarts at 1 for the digit
            // about to be inserted.
            if (columnNum == 4)
            {
                result.Insert(0, ",");
                columnNum = 1;
            }
            var num = moneyCount % 10;
            result.Insert(0, num);
            moneyCount = moneyCount / 10;
        }

        // The builder is empty only when the input was zero or negative, so both come out as "0".
        if (result.Length == 0)
        {
            return "0";
        }
        if (symbol)
        {
            result.Insert(0, '$');
        }
        return result.ToString();
    }

    /// <summary>
    /// 格式化数值(转换成1000=K，1,000,000= M)
    /// </summary>
    /// <param name="countStr">数值</param>
    /// <returns></returns>
    public static string GetFormatCount(string countStr)
    {
        // float.Parse throws on non-numeric input. The value is always divided by 1000 first, so
        // "500" gives "0.5K". Math.Abs makes negatives pick the same suffix as their magnitude.
        // Trace "2500000": subInK 2500, subInM 2.5 is not below 1, subInB 0.0025 is below 1, so
        // the result is "2.5M".
        var subInK = float.Parse(countStr) / 1000;
        var subInM = subInK / 1000;
        if (Math.Abs(subInM) < 1)
        {
            return Math.Round(subInK,2) + "K";
        }
        var subInB = subInM / 1000;
        if (Math.Abs(subInB) < 1)
        {
            return Math.Round(subInM,2) + "M";
        }
        var subInT = subInB / 1000;
        if (Math.Abs(subInT) < 1)
        {
            return Math.Round(subInB, 2) + "B";
        }
        return Math.Round(subInT,2) + "T";
    }

    /// <summary>
    /// 转换成(1000=K，3333=3.33K,1,000,000= M2.33M)保留两位小数模式
    /// </summary>
    /// <param name="countStr">小写的数字(精确到角)</param>
    /// <returns></returns>
    public static string GetFormatKeep2Decimal(string countStr)
    {
        // If parsing fails, count stays 0, so the original string is returned unchanged. There is
        // no Math.Abs here, so negative values also take the early return. Trace "3333000": subInK
        // 3333, subInM 3.333, which Keep2Decimal cuts to "3.33", giving "3.33M".
        float.TryParse(countStr,out float count);
        var subInK = count/ 1000;
        // Values below 10,000 are returned exactly as given, with no suffix and no rounding.
        if (subInK < 10)
        {
            return countStr;
        }
        var result = new StringBuilder();
        var subInM = subInK / 1000;
        if (subInM < 1)
        {
            result.Append(Keep2Decimal(subInK.ToString()));
            result.Append("K");
            return result.ToString();
        }
        var subInB = subInM / 1000;
        if (subInB < 1)
        {
            result.Append(Keep2Decimal(subInM.ToString()));
            result.Append("M");
            return result.ToString();
        }
        var subInT = subInB / 1000;
        if (subInT < 1)
        {
            result.Append(Keep2Decimal(subInB.ToString()));
            result.Append("B");
            return result.ToString();
        }
        result.Append(Keep2Decimal(subInT.ToString()));
        result.Append("T");
        return result.ToString();
    }

    /// <summary>
    /// 保留两位小数
    /// </summary>
    /// <param name="num">待处理的数值</param>
    private static string Keep2Decimal(string num)
    {
        // Truncates rather than rounds: "3.339" becomes "3.33", a single digit such as "3.3" gets
        // a "0" added, and text with no '.' gets "." and "00" added through GetPathString.
        var format = num.Split('.');
        if (format.Length < 2)
        {
            num = StringUtils.GetPathString(num, ".", "00");
            return num;
        }
        var tempStr = format[1];
        if (tempStr.Length > 2)
        {
            tempStr = tempStr.Remove(2, tempStr.Length - 2);
        }
        else if (tempStr.Length == 1)
        {
            tempStr = StringUtils.GetPathString(tempStr, "0");
        }
        // tempStr is empty only when the text ends in '.', and then "00" is used as the fraction.
        if (string.IsNullOrEmpty(tempStr))
        {
            num = StringUtils.GetPathString(format[0], ".", "00");
        }
        else
        {
            num = StringUtils.GetPathString(format[0], ".", tempStr);
        }
        return num;
    }

    /// <summary>
    /// Cuts the fraction to two digits, then drops trailing zeros, so "5.10" becomes "5.1", "5.004"
    /// becomes "5", and text with no '.' is returned as is.
    /// </summary>
    private static string _omitDecimalPart(string num)
    {
        var format = num.Split('.');
        if (format.Length < 2)
        {
            return num;
        }
        var tempStr = format[1];
        if (tempStr.Length > 2)
        {
            tempStr = tempStr.Remove(2, tempStr.Length - 2);
        }
        // Walks back from the last fraction digit, removing zeros, and stops at the first non-zero
        // digit.
        for (var i = tempStr.Length - 1; i >= 0; i--)
        {
            if (!tempStr[i].Equals('0'))
            {
                break;
            }
            tempStr = tempStr.Remove(i, 1);
        }
        if (string.IsNullOrEmpty(tempStr))
        {
            num = format[0];
        }
        else
        {
            num = StringUtils.GetPathString(format[0], ".", tempStr);
        }
        return num;
    }

    /// <summary>
    /// 格式化货币（简暑化）
    /// </summary>
    /// <param name="moneyCount">货币数值</param>
    /// <param name="shortFilter">进位值</param>
    /// <param name="placeCount">最大位数</param>
    internal static string GetShortInPlace(long moneyCount, long shortFilter, int placeCount)
    {
        // The integer part is moneyCount / shortFilter. placeCount minus one, minus the integer
        // digits, is how many fraction digits fit, and if none fit only the integer part is
        // returned. Trace 1234567 with shortFilter 1000000 and placeCount 5: integer "1",
        // afterPointLen 3, remainder 234567, pointLongFilter 1000.
        var moneyLong = moneyCount / shortFilter;
        var moneyStr = moneyLong.ToString();
        var afterPointLen = placeCount - 1 - moneyStr.Length;
        if (afterPointLen <= 0)
        {
            return moneyStr;
        }
        var pointLong = moneyCount % shortFilter;
        var pointLongFilter = shortFilter;
        for (int i = 0; i < afterPointLen; i++)
        {
            pointLongFilter /= 10;
        }
        // Adding shortFilter puts a leading 1 in front of the remainder, so its leading zeros
        // survive ToString. Trace: 234567 + 1000000 = 1234567, divided by 1000 gives 1234. A
        // remainder of 5000 gives 1005, which keeps "005". The division truncates, so the last
        // digits are dropped without rounding.
        pointLong = pointLong + shortFilter;
        pointLong = pointLong / pointLongFilter;
        var pointStr = pointLong.ToString();
        // Trailing zeros are stripped. A remainder of 0 gives 1000, which becomes "1", and after
        // the marker is removed nothing is left, so no point is added.
        while (pointStr.Length > 0 && pointStr[pointStr.Length - 1] == '0')
        {
            pointStr = pointStr.Remove(pointStr.Length - 1);
        }
        if (pointStr.Length > 0)
        {
            // Removes the leading 1 marker added above. "1234" becomes "234", and the final result
            // is "1.234".
            pointStr = pointStr.Remove(0, 1);
        }
        if (pointStr.Length > 0)
        {
            moneyStr += "." + pointStr;
        }
        return moneyStr;
    }
    #endregion
    #endregion

    #region 时间格式化
    /// <summary>
    /// 将当前DataTime(本地时间--China8) 转换成 1970年1月1日以来的秒数(世界时间间--World08)
    /// </summary>
    public static int DateTimeToUTC(DateTime time)
    {
        //获取本地Local时区1970年1月1日的当前时间
        DateTime LocalTime0 = TimeZoneInfo.ConvertTime(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc), TimeZoneInfo.Local);
        // 使用TimeSpan对象(不用处理闰年)
        TimeSpan ts = time-LocalTime0 ;
        // DateTime subtraction compares ticks and ignores Kind, so time is treated as local
        // wall-clock time. The int cast drops fractional seconds.
        return (int)ts.TotalSeconds;
    }

    /// <summary>
    /// 是否超过一天（大于一天)
    /// </summary>
    /// <param name="timeStamp"></param>
    /// <returns></returns>
    public static bool IsTimeMoreThanADay(int timeStamp)
    {
        // Days is the whole number of days the timestamp lies ahead of now, truncated toward zero.
        // A timestamp 90000 s ahead gives 1 and returns true, 86399 s ahead gives 0 and returns
        // false, and past times never return true.
        DateTime time = TimeZoneInfo.ConvertTime(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc), TimeZoneInfo.Local).AddSeconds(timeStamp);
        TimeSpan tmpInterval = time - DateTime.Now;
        if (tmpInterval.Days > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 秒数是否超过一天（大于等于一天)
    /// </summary>
    /// <param name="pSecs"></param>
    /// <returns></returns>
    public static bool IsSecMoreThanADay(int pSecs)
    {
        // Uses integer division: 86400 gives 24 and returns true, 86399 gives 23 and returns
        // false, and negative values return false.
        return pSecs / 3600 >= 24;
    }

    /// <summary>
    /// 秒数转化为天数
    /// </summary>
    /// <param name="pSecs"></param>
    /// <returns></returns>
    public static string SecondsToTotalDays(int pSecs)
    {
        // Truncates toward zero, so 172799 s becomes "1".
        return (pSecs / 3600 / 24).ToString();
    }

    /// <summary>
    /// 秒数(时间戳)转化为日期
    /// </summary>
    /// <param name="timeStamp"></param>
    /// <returns></returns>
    public static string FormatTimestampToTotalDays(int timeStamp)
    {
        DateTime time = TimeZoneInfo.ConvertTime(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc), TimeZoneInfo.Local).AddSeconds(timeStamp);
        TimeSpan tmpInterval = time - DateTime.Now;

        // The result is the whole days left until the timestamp, truncated toward zero, so past
        // timestamps give "0" or a negative number.
        return (tmpInterval.Days).ToString();
    }

    /// <summary>
    /// 获取当前 时间戳
    /// </summary>
    /// <returns></returns>
    public static int GetUTCTimestamp()
    {
        // Routes local now through DateTimeToUTC, unlike GetTimeStamp, which subtracts from
        // DateTime.UtcNow.
        return FormatUtil.DateTimeToUTC(DateTime.Now);
    }

    /// <summary>
    /// 名字缩略
    /// </summary>
    /// <returns></returns>
    public static string AbbrName(string pName, int pMaxNameLength)
    {
        // Null or empty names and names within the limit are returned unchanged. Longer names are
        // cut to pMaxNameLength characters, then combined with "..." through GetPathString.
        if (string.IsNullOrEmpty(pName) == false && pName.Length > pMaxNameLength)
        {
            string name = pName.Substring(0, pMaxNameLength);
            return StringUtils.GetPathString(name, "...");
        }
        return pName;
    }

    /// <summary>
    /// 时间戳格式化成年月日时分.考虑替换为DateTime格式化返回
    /// </summary>
    /// <returns></returns>
    public static string FormatTimestampToYMDHM(int timeStamp)
    {
        var sd = TimeZoneInfo.ConvertTime(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc), TimeZoneInfo.Local);
        // HH is the 24-hour clock. In .NET custom formats, '/' and ':' are replaced by the current
        // culture's date and time separators.
        return sd.AddSeconds(timeStamp).ToString("yyyy/MM/dd HH:mm");
    }

    /// <summary>
    /// 时间戳格式化成日期.考虑替换为DateTime格式化返回
    /// </summary>
    /// <returns></returns>
    public static string FormatTimestampToYMD(int timeStamp)
    {
        var sd = TimeZoneInfo.ConvertTime(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc), TimeZoneInfo.Local);
        return sd.AddSeconds(timeStamp).ToString("yyyy/MM/dd");
    }

    /// <summary>
    /// 时间戳格式化成月日时分
    /// </summary>
    /// <returns></returns>
    public static string FormatTimestampToMDHM(string timeStamp)
    {
        int num = 0;
        // A null or empty argument means the current time. Unparseable text leaves num at 0, which
        // formats as the epoch in local time.
        if (string.IsNullOrEmpty(timeStamp))
        {
            num = GetUTCTimestamp();
        }
        else
        {
            int.TryParse(timeStamp, out num);
        }
        //获取本地Local时区1970年1月1日的当前时间
        DateTime LocalTime0 = TimeZoneInfo.ConvertTime(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc), TimeZoneInfo.Local);
        return LocalTime0.AddSeconds(num).ToString("MM/dd HH:mm");
    }
    /// <summary>
    /// 格式化成月日
    /// </summary>
    /// <param name="timeStamp"></param>
    /// <returns></returns>
    public static string FormatTimestampToMD(string timeStamp)
    {
        // Uses the same parse rule as FormatTimestampToMDHM: empty means now, and unparseable text
        // means the epoch.
        int num = 0;
        if (string.IsNullOrEmpty(timeStamp))
        {
            num = GetUTCTimestamp();
        }
        else
        {
            int.TryParse(timeStamp, out num);
        }
        //获取本地Local时区1970年1月1日的当前时间
        DateTime LocalTime0 = TimeZoneInfo.ConvertTime(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc), TimeZoneInfo.Local);
        return LocalTime0.AddSeconds(num).ToString("MM/dd");
    }

    /// <summary>
    /// 时间戳格式化成时分秒.考虑替换为DateTime格式化返回
    /// </summary>
    /// <returns></returns>
    public static string FormatTimestampToHMS(int timeStamp)
    {
        var LocalTime0 = TimeZoneInfo.ConvertTime(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc), TimeZoneInfo.Local);
        return LocalTime0.AddSeconds(timeStamp).ToString("HH:mm:ss");
    }

    /// <summary>
    /// 秒数转天数与小时
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static string SecondsToDH_WithUnit(int time,string dUnit,string hUnit)
    {
        // Gives whole days plus the leftover hours, and drops minutes. Trace 90061: d 1, hours 1,
        // so the output is "1" + dUnit + " 1" + hUnit.
        int d = time / (24 * 3600);
        int hours = time % (24 * 3600) / 3600;
        return StringUtils.GetPathStringFormat("{0}{1} {2}{3}", d, dUnit, hours, hUnit);
    }

    public static string SecondsToHM_WithUnit(int time,string hUnit,string mUnit)
    {
        // Hours are not capped at 24, so 90061 gives 25 hours and 1 minute.
        int hours = time / 3600;
        int minute = time % 3600 / 60;
        return StringUtils.GetPathStringFormat("{0}{1} {2}{3}", hours, hUnit, minute, mUnit);
    }

    public static string SecondsToMS_WithUnit(int time, string mUnit, string sUnit)
    {
        // Whole hours are discarded first, so 3725 gives 2 minutes and 5 seconds, and 3600 gives 0
        // and 0.
        int minute = time % 3600 / 60;
        int second = time % 3600 % 60;
        return StringUtils.GetPathStringFormat("{0}{1} {2}{3}", minute, mUnit, second, sUnit);
    }

    /// <summary>
    /// 时间戳格式化成时分秒（1小时59:59:59）
    /// </summary>
    /// <param name="timeStamp"></param>
    /// <returns></returns>
    public static string GetSecondTimesToHMSMinusNow(int timeStamp)
    {
        DateTime time = TimeZoneInfo.ConvertTime(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc), TimeZoneInfo.Local).AddSeconds(timeStamp);
        TimeSpan tmpInterval = time - DateTime.Now;
        // The seconds left until the timestamp, truncated; past times pass a negative count on to
        // SecondTimesToHMS.
        int tempSeconds = (int)tmpInterval.TotalSeconds;
        return SecondTimesToHMS(tempSeconds);
    }

    /// <summary>
    /// 转换为时分秒(01:02:03)
    /// </summary>
    /// <param name="secondTimes"></param>
    /// <returns></returns>
    public static string SecondTimesToHMS(int secondTimes)
    {
        // Hours are not capped and D2 pads each part to at least two digits, so 90061 gives
        // "25:01:01". Negative input gives parts with a minus sign.
        int hours = secondTimes / 3600;
        int minute = secondTimes % 3600 / 60;
        int second = secondTimes % 3600 % 60;

        return string.Format("{0:D2}:{1:D2}:{2:D2}", hours, minute, second);
    }

    /// <summary>
    /// 转换为时分(01:02)
    /// </summary>
    /// <param name="secondTimes"></param>
    /// <returns></returns>
    public static string SecondTimesToHM(int secondTimes)
    {
        int hours = secondTimes / 3600;
        int minute = secondTimes % 3600 / 60;
        return string.Format("{0:D2}:{1:D2}", hours, minute);
    }

    /// <summary>
    /// 转换为分秒(01:02)
    /// </summary>
    /// <param name="secondTimes"></param>
    /// <returns></returns>
    public static string SecondTimesToMS(int secondTimes)
    {
        // Minutes are not capped at 60, so 3725 gives "62:05".
        int minute = secondTimes / 60;
        int second = secondTimes % 60;
        return string.Format("{0:D2}:{1:D2}", minute, second);
    }

    /// <summary>
    /// 时间戳格式化成时间
    /// </summary>
    /// <param name="timeStamp"></param>
    /// <returns></returns>
    public static DateTime FormatTimestampToTime(string timeStamp)
    {
        int num = 0;
        if (string.IsNullOrEmpty(timeStamp))
        {
            num = GetUTCTimestamp();
        }
        else
        {
            int.TryParse(timeStamp, out num);
        }

        // Uses the same empty and unparseable rule as the string formatters, but returns the local
        // DateTime itself instead of text.
        return TimeZoneInfo.ConvertTime(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc), TimeZoneInfo.Local).AddSeconds(num);
    }

    /// <summary>
    /// 获取服务器当前时间戳
    /// </summary>
    /// <returns></returns>
    public static int GetTimeStamp()
    {
        // The epoch is built without a Kind. The subtraction uses ticks, so this counts seconds
        // since the UTC epoch. Convert.ToInt32 rounds to the nearest integer, with ties going to
        // even, and throws OverflowException once the count exceeds int.MaxValue.
        return System.Convert.ToInt32(
       (System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
    }

    /// <summary>
    /// 获取毫秒时间戳
    /// </summary>
    /// <returns></returns>
    public static long GetTimeStampMilliseconds()
    {
        // Counts milliseconds the same way, rounded into a long.
        return System.Convert.ToInt64(
        (System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds);
    }
    #endregion

    #region 文本处理相关.
    /// <summary>
    /// text文本适应 返回 bool
    /// </summary>
    /// <param name="text">Text.</param>
    /// <param name="content">内容.</param>
    public static bool SetTextAdjust(Text text, string content)
    {
        // A null component returns false without setting anything. Otherwise the ellipsis
        // extension sets the text, and the method returns true.
        if (text == null)
        {
            return false;
        }
        text.SetTextWithEllipsis(content);
        return true;
    }


    //设置Text文本，当文本长度超过认可长度后以..结束
    static void SetTextWithEllipsis(this Text textComponent, string value)
    {
        // Lays out the full string with the component's own settings at its rect size. If the
        // string is longer than the character count the generator reports, it keeps that count
        // minus one characters and adds "..". Trace: a 20-character string with 12 reported gives
        // the first 11 characters plus "..". A count of 0 or 1 leaves the text untouched.
        var gen = new TextGenerator();
        var rectTransform = textComponent.GetComponent<RectTransform>();
        var settings = textComponent.GetGenerationSettings(rectTransform.rect.size);
        gen.Populate(value, settings);

        var characterCountVisible = gen.characterCount;

        var updatedText = value;
        if (value.Length > characterCountVisible && characterCountVisible > 1)
        {
            updatedText = value.Substring(0, characterCountVisible - 1);
            updatedText += "..";
        }

        textComponent.text = updatedText;
    }

    /// <summary>
    /// 文本字符串字段累加换行.
    /// </summary>
    /// <param name="origin">要截取的字符串.</param>
    /// <param name="interval">默认截取的字符串长度.</param>
    /// <param name="value">内容.</param>
    /// <param name="flag">若flag为真则换行符已存在，双换行符可将其置为假</param>
    public static string SetMsgFormat(string origin, int interval, string value = "\n", bool flag = false)
    {
        // With flag true, value is inserted every interval characters, and i also steps past the
        // one inserted character. Trace "abcdefg" with 3 and " ": inserts at 3, then at 7, giving
        // "abc def g".
        if (flag)
        {
            for (int i = interval; i < origin.Length; origin = origin.Insert(i, value), i += interval + 1) ;
            return origin;
        }
        else
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder res = new StringBuilder();

            // With flag false, the text is split on spaces, and sb holds the current line with a
            // trailing space. A word that would push the line past interval flushes the line with
            // value appended. Trace "aa bb cc" with 5: "aa bb " stays together because 3 + 2 is
            // not over 5, then "cc" starts a new line, giving "aa bb", value, "cc".
            string[] sp = origin.Split(' ');
            for (int i = 0, len = sp.Length; i < len; ++i)
            {
                if (sp[i].Length > interval)
                {
                    // A word longer than interval is joined to the pending line, chopped into
                    // interval-sized pieces separated by spaces, and wrapped again recursively
                    // with "\n".
                    string tmpStr = SetMsgFormat(SetMsgFormat(sb + sp[i], interval, " ", true), interval, "\n", false);
                    res.Append(tmpStr);
                    res.Append(" ");
                    sb.Remove(0, sb.Length);
                }
                else if (sb.Length + sp[i].Length > interval)
                {
                    // Trims the line's trailing space before appending the separator.
                    res.Append(sb.ToString().Trim(' ') + value);
                    sb.Remove(0, sb.Length);
                    sb.Append(sp[i]);
                    sb.Append(" ");
                }
                else
                {
                    sb.Append(sp[i]);
                    sb.Append(" ");
                }
            }

            res.Append(sb);
            // Appends the last partial line and trims the trailing space it carries.
            return res.ToString().Trim(' ');
        }
    }
    #endregion
}

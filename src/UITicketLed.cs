/*
 * Holds one marquee entry and formats it as time, user, the fixed verb and description, joined by
 * single spaces. For example, time "t", user "u" and description "d" give "t u 兑换了 d".
 */
using UnityEngine;
using UnityEngine.UI;

public class UITicketLed
{
    string getTime;
    string getUser;
    string getDes;
    string constStr = "兑换了";
    char splitChar = ' ';
    public UITicketLed(string aTime, string aUser, string aDes)
    {
        getTime = aTime;
        getUser = aUser;
        getDes = aDes;
    }
    public string GetString()
    {
        return getTime + splitChar + getUser + splitChar + constStr + splitChar + getDes;
    }
}

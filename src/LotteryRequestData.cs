/*
 * Request body read by lotteryCliCmd, which copies its action into the sent params.
 */
using UnityEngine;

public class LotteryRequestData
{
    public string action;
}

/*
 * Request body for happyBagCliCmd; taskId, kindId and isDouble are sent only for reward actions.
 */
using UnityEngine;

public class TaskGetRewardData
{
    public int taskId;
    public int kindId;
    public string action;
    public int isDouble;
}

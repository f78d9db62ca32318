using LitJson;
using UnityEngine;

/// <summary>
/// Body for item5CliCmd; set itemId to -1 to leave it out of the request.
/// </summary>
public class BagRequestData
{
    /// <summary>Request actions, sent by name.</summary>
    public enum BagRequestType
    {
        list,
        wear,
    }

    public string action;
    public int itemId;
}

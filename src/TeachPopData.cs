using System;
using UnityEngine;

/// <summary>
/// Holds public fields only, with no logic, defaults or checks of its own.
/// </summary>
public class TeachPopData
{
    /// <summary>
    /// Stays null until a caller assigns it; nothing here invokes it.
    /// </summary>
    public Action nextDelegate;
    public MainStep mainStep;
    public RoomStep roomStep;
    public Transform parent;
    public Transform bottomRight;
    public Transform centerRightParent;
}

/*
 * Lobby steps numbered 0 to 6 in declaration order, ending with None.
 */
using UnityEngine;

public enum MainStep
{
    Start,
    Choose,
    QuickStart,
    More,
    PopReward,
    End,
    None
}

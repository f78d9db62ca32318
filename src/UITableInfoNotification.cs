/*
 * Holds one notification name constant, XueZhanWin, whose value is its own name.
 */
using LGui;

public class UITableInfoNotification
{
    public const string XueZhanWin = "XueZhanWin";
}

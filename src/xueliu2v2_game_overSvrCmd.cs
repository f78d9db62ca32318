/*
 * Switches the view at 2v2 game over. It queues the win camera, hides the tiles and team-score
 * panels, and resets the teammate's hand tiles, in that order.
 */
using UnityEngine;
using PureMVC.Interfaces;
using LitJson;
using PureMVC.Patterns;

public class xueliu2v2_game_overSvrCmd : game_overSvrCmd {
    protected override void ChangeOwnCameraView()
    {
        AddTransNotify(TransNamesDefine.HuOwnCamera);
        AddTransNotify(TransNamesDefine.HideUITilesPanel);
        AddTransNotify(TransNamesDefine.HideUIDuiWuFen);
        AddTransNotify(TransNamesDefine.NotifyResetFriendHandlerTiles);
    }
}

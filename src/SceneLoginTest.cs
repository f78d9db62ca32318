/*
 * A login-scene variant that reports the same Login name and LoginScene resource as SceneLogin,
 * but adds nothing to the base class's enter and exit behaviour.
 */
using UnityEngine;
using PureMVC;
using UnityEngine.Events;
using PureMVC.Patterns.Proxy;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneLoginTest : SceneBase
{
    public override SceneName Name
    {
        get { return SceneName.Login; }
    }

    public override string ResName
    {
        get { return "LoginScene"; }
    }


    public override void EnterScene(SceneSession session)
    {
        base.EnterScene(session);
    }

    public override void ExitScene(SceneSession session)
    {
        base.ExitScene(session);
    }
}

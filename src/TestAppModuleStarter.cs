/*
 * Overrides Start with an empty body that skips base.Start, so none of the base start steps run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TestAppModuleStarter : BaseAppModuleStarter
{
    public override void Start(GameObject obj)
    {

    }
}

/*
 * The initial start scene: it does nothing on entry and forces a garbage collection when left.
 */
using UnityEngine;

public class SceneStart : SceneBase
{
	public override SceneName Name
	{
		get { return SceneName.Start; }
	}

	public override string ResName
	{
		get { return "StartScene"; }
	}

    public override void EnterScene(SceneSession session)
    {

    }

    public override void ExitScene(SceneSession session)
    {
        System.GC.Collect();
    }

}

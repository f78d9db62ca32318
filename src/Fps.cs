using UnityEngine;

/// <summary>
/// 帧率显示
/// </summary>
public class Fps : MonoBehaviour
{
	// It calculates frames/second over each updateInterval,
	// so the display does not keep changing wildly.

	private double lastInterval;
	private int frames = 0;
	private double fps;
	/// <summary>
	/// A 0.5 s window: e.g. 30 frames over 0.5 s shows 60.00.
	/// </summary>
	private double updateInterval = 0.5f;
	private GUIStyle fontStyle = new GUIStyle();

	// Use this for initialization
	void Start()
	{
		// realtimeSinceStartup ignores Time.timeScale, so the rate stays right while the game is
		// paused or slowed.
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
		fontStyle.normal.background = null;    //set the background clear  
		fontStyle.normal.textColor = new Color(1.0f, 0.0f, 0.0f);    //set the text color
		fontStyle.fontSize = 40;
	}

	void OnGUI()
	{
		GUILayout.Label("      " + fps.ToString("f2"), fontStyle);
	}

	// Update is called once per frame  
	void Update()
	{
		++frames;
		float timeNow = Time.realtimeSinceStartup;
		// Until the first window ends, fps keeps its default 0.
		if (timeNow > lastInterval + updateInterval)
		{
			// Divides by the real elapsed time, which can run past updateInterval by up to one
			// frame.
			fps = (double)frames / (timeNow - lastInterval);
			frames = 0;
			lastInterval = timeNow;
		}
	}
}

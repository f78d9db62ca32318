/*
 * Scales the attached camera for screens taller than 16:9 and leaves 16:9 or wider screens alone.
 * Awake captures the camera's authored field of view and orthographic size, replaces width and
 * height with the real screen size, then calls Init. If m_isOwn is set, Init enlarges the
 * orthographic size and raises the camera. Otherwise it sets the field of view from a quadratic in
 * the height/width ratio.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class AdjustCamera : MonoBehaviour {

	public float m_fieldOfView;
	public float m_orthographicSize;
	private Camera m_camera;
	public bool m_isOwn;
	//target width and height
	public float width = 1280f;
	public float height = 720f;
	void Awake()
	{
		m_camera = GetComponent<Camera>();
		m_fieldOfView = m_camera.fieldOfView;
		m_orthographicSize = m_camera.orthographicSize;
		// The inspector values of width and height are overwritten here, so only the live screen
		// size ever feeds Init.
		width = Screen.width;
		height = Screen.height;
		Init();
	}

	void Init()
	{
		float rt = height / width;
		float albumRt = 9f/16f;
		// Worked example: at 1024x768, rt = 0.75 and delt = 0.1875. The orthographic size is
		// multiplied by 1.24375 and y becomes 0.048; otherwise the field of view is about 41.94.
		// At 1280x720, delt is 0 and nothing changes.
		float delt = rt - albumRt;
		if (delt <= 0)
		{
			return;
		}
		if (m_isOwn)
		{
			m_camera.orthographicSize = m_orthographicSize * (1 + delt * 1.3f);
			transform.localPosition = new Vector3(0, delt * 0.256f, 0);
		}
		else
		{
			m_camera.fieldOfView = CalfieldOfView(rt);
		}
	}
	float CalfieldOfView(float rat)
	{
		return 81.5f * rat * rat - 53.6f * rat + 36.3f;
	}
}

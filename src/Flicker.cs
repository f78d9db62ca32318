/*
 * Adds a Flicker component to a transform, or reuses one that is already there, and switches a
 * "_Swtich" float on the mesh's material. Do enables the component and sets the float to 1. Stop
 * disables it and sets the float to 0. Awake requires a MeshRenderer on the same object, and its
 * material property gives this renderer its own material instance.
 */
using UnityEngine;

public class Flicker : MonoBehaviour
{
	//闪烁周期
	private const float Period = 1f;

	//最终光的强度
	private const float Dest = 0.2f;

	private Material m_Material;

	//从最大变化为最小
	private bool m_Start;

	private float m_Timer;
	private int m_Sign;

	public static Flicker AddComponent(Transform trans)
	{
		Flicker flick = trans.GetComponent<Flicker>();
		if (flick == null)
		{
			flick = trans.gameObject.AddComponent<Flicker>();
		}
		return flick;
	}

	void Awake()
	{
		m_Material = transform.GetComponent<MeshRenderer>().material;
	}

	public void Do()
	{
		enabled = true;
		m_Material.SetFloat("_Swtich", 1);
		// Resets the timer and sign on every Do, so each call restarts from the same state.
		m_Timer = 0;
		m_Sign = 1;
	}

	public void SetFloat(float blendValue)
	{
	}

	public void Stop()
	{
		enabled = false;
		m_Material.SetFloat("_Swtich", 0);
	}
}

/*
 * Carries a Vector3 origin position together with a long chip count.
 */
using UnityEngine;

public class TeachFxData
{
	public Vector3 originPosi;
	public long chipNum;
}

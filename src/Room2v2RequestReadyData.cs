/*
 * Holds a ready state, captain flag and room id for a ready request.
 */
using UnityEngine;
using LitJson;

public class Room2v2RequestReadyData
{
	public int readyState;
	public bool isCaptain;
	public long roomID;
}

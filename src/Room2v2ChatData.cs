/*
 * Holds one 2v2 room chat message together with its speaker details.
 */
using UnityEngine;
using LitJson;

public class Room2v2ChatData
{
	public int contentType;
	public string chat;
	public float chatAudioLen;
	public AudioClip audioClip;

	public long speakerUid;
	public int localSeatId;
	public string speakerName;
}

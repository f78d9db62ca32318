/*
 * Holds the 2v2 room chat messages that ChatAction appends and a leave reply clears.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class Room2v2LocalChatHistory {
	public List<Room2v2ChatData> chatList;
}

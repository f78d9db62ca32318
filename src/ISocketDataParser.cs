/*
 * Contract for rebuilding a protocol object from received raw bytes.
 */
using System.Net.Sockets;
using UnityEngine;

/// <summary>
/// 描述：协议的前端表示，实现反序列化的接口
/// </summary>
public interface ISocketDataParser
{
	void Deserialize(byte[] data);
}

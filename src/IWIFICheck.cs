/*
 * Contract for reading the current Wi-Fi information as a string.
 */
using UnityEngine;

public interface IWIFICheck
{
    string ObtainWifiInfo();
}

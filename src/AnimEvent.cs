/*
 * Forwards animation events as an OnPlayAnim message on this GameObject, sending "finish" or the
 * given state name.
 */
using UnityEngine;

public class AnimEvent : MonoBehaviour
{
    void OnFinish()
    {
        gameObject.SendMessage("OnPlayAnim", "finish", SendMessageOptions.DontRequireReceiver);
    }

    void OnPlay(string state)
    {
        gameObject.SendMessage("OnPlayAnim", state, SendMessageOptions.DontRequireReceiver);
    }
}

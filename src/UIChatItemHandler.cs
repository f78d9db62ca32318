/*
 * Keeps the LGui root manager given to Init in a private field.
 */
using LGui;
using UnityEngine;
using UnityEngine.UI;

public class UIChatItemHandler : MonoBehaviour
{
    LGuiRootMgr mgr;

    public void Init(LGuiRootMgr rootMgr)
    {
        mgr = rootMgr;        
    }
}

using UnityEngine;
/// <summary>
/// 回归有礼任务Handler
/// </summary>
public class UIComBackTaskHandler : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

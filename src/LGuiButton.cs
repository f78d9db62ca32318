using UnityEngine;
using LGui;
using UnityEngine.UI;

/// <summary>
/// Holds no state, and its Start and Update run no logic.
/// </summary>
public class LGuiButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

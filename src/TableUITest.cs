/*
 * MonoBehaviour whose single static method has an empty body.
 */
using UnityEngine;
using UnityEngine.SceneManagement;




public class TableUITest : MonoBehaviour
{

    public static void TestDongShanUI()
    {
    }

}

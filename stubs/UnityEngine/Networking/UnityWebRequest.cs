// Stand-in for Unity's UnityEngine.Networking namespace: src imports it but calls none of its members.
namespace UnityEngine.Networking
{
    public class UnityWebRequest { }
}

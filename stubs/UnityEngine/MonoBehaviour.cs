// Stands in for the Unity engine's MonoBehaviour: a script component that GameObject.AddComponent wakes and starts.
namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
    }
}

using UnityEngine;

namespace Common
{
    /// <summary>
    /// A script there is one of: the engine's Awake makes it the Instance.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        public static T Instance { get; private set; }

        protected virtual void Awake()
        {
            Instance = (T)this;
        }
    }
}

// Stands in for the Unity engine's Object: only the members this project calls.
namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// A new object of the same type, its fields copied from the original.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)((Object)original).MemberwiseClone();
        }
    }
}

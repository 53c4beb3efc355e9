using System.Collections.Generic;

namespace Common {
    /// <summary>
    /// A lite implementation of dependency injection. An object can register itself under its type and then be found by any other game objects or scripts
    /// This is basically a weak singleton. Unregister removes the entry again
    /// </summary>
    public static class Dependencies {
        /// <summary>
        /// Keyed by the static type argument, so an item registered as a base type is found only
        /// through that base type.
        /// </summary>
        private static Dictionary<System.Type, object> items = new Dictionary<System.Type, object>();

        public static void Register<T>(T item) {
            // Add throws if the type already has an entry.
            items.Add(typeof(T), item);
        }

        public static void Unregister<T>(T item) {
            items.Remove(typeof(T));
        }

        public static T Get<T>() {
            // Throws if nothing is registered under T.
            return (T)items[typeof(T)];
        }
    }
}

/*
 * Keeps named integer counters in a shared dictionary, locking on that dictionary, and reads the
 * managed heap size through a native Mono call.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Common {
    public static class DevStatistics {
        public static readonly Dictionary<string, int> counters = new Dictionary<string, int>();

        /// <summary>
        /// Copies the entries under the lock, so callers get a snapshot that later increments don't
        /// change.
        /// </summary>
        public static KeyValuePair<string, int>[] GetCounters() {
            lock (counters) {
                if (counters.Count == 0) {
                    return new KeyValuePair<string, int>[] { };
                }
                var array = new KeyValuePair<string, int>[counters.Count];
                var i = 0;
                foreach (var x in counters) {
                    array[i++] = x;
                }
                return array;
            }
        }

        public static void IncrementCounter(string counterName, int increment = 1) {
            lock (counters) {
                // A new name starts at the increment itself: a first call with 3 stores 3, and a
                // later default call makes 4.
                if (!counters.TryGetValue(counterName, out int value)) {
                    counters[counterName] = increment;
                    return;
                }
                counters[counterName] = value + increment;
            }
        }

        [DllImport("__Internal")]
        private static extern long mono_gc_get_heap_size();
        public static long GetHeapSize() => mono_gc_get_heap_size();
    }
}

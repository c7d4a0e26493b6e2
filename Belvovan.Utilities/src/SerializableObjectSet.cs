/*
 * Collects key and object pairs in the order they are added.
 */
using System.Collections.Generic;

namespace Belvovan.Utilities
{
    public class SerializableObjectSet
    {
        private readonly List<KeyValuePair<string, object>> _data;

        public SerializableObjectSet() {
            _data = new List<KeyValuePair<string, object>>();
        }

        public void Add(string key, object value) {
            // Appends without checking keys, so duplicate and null keys are kept as separate
            // entries.
            _data.Add(new KeyValuePair<string, object>(key, value));
        }
    }
}

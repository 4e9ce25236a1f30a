/*
 * Keeps an element's properties in an in-memory map of string keys and string values, filled by
 * JSON reading and by callers.
 */
using System.Collections.Generic;

namespace Neo4jConnect
{
    public abstract class PropertyContainer : IPropertyContainer
    {
        private Dictionary<string, string> properties;

        public PropertyContainer()
        {
            this.properties = new Dictionary<string, string>();
        }

        public bool HasProperty(string key)
        {
            return this.properties.ContainsKey(key);
        }

        public string GetProperty(string key)
        {
            // A missing key throws KeyNotFoundException; check HasProperty first.
            return this.properties[key];
        }

        public IEnumerable<KeyValuePair<string, string>> GetProperties()
        {
            // Yields over the live dictionary, so changing properties while enumerating throws.
            foreach (var property in this.properties)
            {
                yield return property;
            }
        }

        public void SetProperty(string key, string value)
        {
            // Adds a new key or overwrites an existing one; a null key throws.
            this.properties[key] = value;
        }

        public string RemoveProperty(string key)
        {
            string removed;

            // Returns the removed value, or null when the key was absent.
            if (this.properties.TryGetValue(key, out removed))
            {
                this.properties.Remove(key);

                return removed;
            }

            return null;
        }
    }
}

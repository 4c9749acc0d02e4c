// Stand-in for Prism (Prism.Common): ParametersBase, the key/value store of dialog and navigation parameters.
using System.Collections;

namespace Prism.Common
{
    public abstract class ParametersBase : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly Dictionary<string, object> _entries = new();

        protected ParametersBase()
        {
        }

        /// <summary>
        /// Reads a query such as "&amp;Title=Save&amp;Message=Done": each key=value pair, unescaped.
        /// </summary>
        protected ParametersBase(string query)
        {
            foreach (var pair in query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = pair.Split('=', 2);
                Add(Uri.UnescapeDataString(parts[0]), parts.Length > 1 ? Uri.UnescapeDataString(parts[1]) : string.Empty);
            }
        }

        public void Add(string key, object value) => _entries[key] = value;

        public bool ContainsKey(string key) => _entries.ContainsKey(key);

        public object this[string key] => _entries.TryGetValue(key, out var value) ? value : null;

        /// <summary>
        /// The value converted to T (enums parsed from text); default when the key is missing.
        /// </summary>
        public T GetValue<T>(string key)
        {
            if (!_entries.TryGetValue(key, out var value) || value == null) return default;
            if (value is T typed) return typed;
            if (typeof(T).IsEnum) return (T)Enum.Parse(typeof(T), value.ToString());
            return (T)Convert.ChangeType(value, typeof(T));
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

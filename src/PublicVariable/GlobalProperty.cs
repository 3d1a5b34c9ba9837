/*
 * Keeps one lazily created, process-wide store of objects by name, which the host fills at start
 * (for example USERNAME) and callers read back by key.
 */
using System.Collections.Generic;

namespace PublicVariable
{
    /// <summary>
    /// 进程内的全局属性,登录时由宿主填写,作为单件不需要扩展.
    /// </summary>
    public class GlobalProperty
    {
        private static GlobalProperty vGlobalProperty;
        /// <summary>
        /// The default string comparer makes keys case-sensitive, and a null key makes these
        /// dictionary calls throw.
        /// </summary>
        private Dictionary<string, object> vPropertyDictionary = new Dictionary<string, object>();

        private GlobalProperty()
        {
        }

        public static GlobalProperty GetInstance()
        {
            if (vGlobalProperty == null)
            {
                vGlobalProperty = new GlobalProperty();
            }
            return vGlobalProperty;
        }

        public ICollection<string> GetKeys()
        {
            // Returns the live key view, so changing the store while enumerating it throws.
            return vPropertyDictionary.Keys;
        }

        /// <summary>
        /// Returns null when the key is absent.
        /// </summary>
        public object GetPropertyValue(string key)
        {
            object vValue;
            // A miss leaves vValue null, so a stored null reads the same as an absent key.
            // KeyIsExists tells them apart.
            vPropertyDictionary.TryGetValue(key, out vValue);
            return vValue;
        }

        public bool KeyIsExists(string key)
        {
            return vPropertyDictionary.ContainsKey(key);
        }

        /// <summary>
        /// A key that is already set gets the new value.
        /// </summary>
        public void AddGlobalProperty(string key, object value)
        {
            vPropertyDictionary[key] = value;
        }

        public void RemoveGlobalProperty(string key)
        {
            // Removing an absent key does nothing.
            vPropertyDictionary.Remove(key);
        }
    }
}

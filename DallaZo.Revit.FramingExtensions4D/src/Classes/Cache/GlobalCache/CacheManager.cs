using System;
using System.Collections.Generic;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Cache.GlobalCache
{
    /// <summary>
    /// Objects kept for the session, one for each kind and key.
    /// </summary>
    public static class CacheManager
    {
        private static readonly Dictionary<(Type, string), object> Cache = new Dictionary<(Type, string), object>();

        /// <summary>
        /// Gets the object kept under the key, made by create the first time.
        /// </summary>
        public static T Get<T>(string key, Func<T> create)
        {
            if (!Cache.TryGetValue((typeof(T), key), out object value))
            {
                value = create();
                Cache[(typeof(T), key)] = value;
            }
            return (T)value;
        }
    }
}

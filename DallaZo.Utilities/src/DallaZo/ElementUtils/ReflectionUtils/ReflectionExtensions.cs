using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DallaZo.ElementUtils.ReflectionUtils
{
    public static class ReflectionExtensions
    {
        /// <summary>
        /// The values of type T the object holds, for the missing framing types report: in its
        /// properties, in the lists they hold, and in the tools' own objects they hold, at any depth.
        /// </summary>
        public static List<T> FindPropertiesOfTypeFramingMissingTypesReport<T>(this object obj) where T : class
        {
            var found = new List<T>();
            Collect(obj, found, new List<object>());
            return found;
        }

        private static void Collect<T>(object obj, List<T> found, List<object> seen) where T : class
        {
            if (obj == null || obj is string || seen.Any(o => ReferenceEquals(o, obj)))
            {
                return;
            }
            seen.Add(obj);
            if (obj is T value)
            {
                found.Add(value);
                return;
            }
            if (obj is IEnumerable items)
            {
                foreach (object item in items)
                {
                    Collect(item, found, seen);
                }
                return;
            }
            if (obj.GetType().Namespace?.StartsWith("DallaZo") != true)
            {
                return;
            }
            foreach (PropertyInfo property in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                Collect(property.GetValue(obj), found, seen);
            }
        }
    }
}

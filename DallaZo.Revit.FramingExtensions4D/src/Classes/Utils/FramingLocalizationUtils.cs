using Ac.Mui;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Utils
{
    /// <summary>
    /// Looks up the framing tools' texts.
    /// </summary>
    public static class FramingLocalizationUtils
    {
        /// <summary>
        /// The text of a key; without one, the default, and without a default, the key.
        /// </summary>
        public static string GetString(string key, string defaultValue = null)
        {
            return Localization.GetString(key, defaultValue);
        }
    }
}

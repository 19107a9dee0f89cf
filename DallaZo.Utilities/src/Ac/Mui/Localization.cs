namespace Ac.Mui
{
    /// <summary>
    /// Looks up the localized texts of the tools. No string table ships with the tools, so a
    /// lookup gives the default where one is given, else the key itself.
    /// </summary>
    public static class Localization
    {
        /// <summary>
        /// The two-letter code of the language the texts are shown in.
        /// </summary>
        public static string Language { get; set; } = "en";

        /// <summary>
        /// Gets the text of a key.
        /// </summary>
        public static string GetString(string key)
        {
            return GetString(key, key);
        }

        /// <summary>
        /// Gets the text of a key, or the default value when the key has no text.
        /// </summary>
        public static string GetString(string key, string defaultValue)
        {
            return defaultValue ?? key;
        }
    }
}

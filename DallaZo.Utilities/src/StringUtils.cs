using System.IO;
using System.Linq;

namespace DallaZo.Utilities
{
    /// <summary>
    /// String helpers.
    /// </summary>
    public static class StringUtils
    {
        /// <summary>
        /// Trims a file name and drops the characters no path may hold. Folder separators stay,
        /// so a name may still name sub folders.
        /// </summary>
        public static string PrepareFileName(string fileName)
        {
            char[] invalid = Path.GetInvalidPathChars();
            return new string(fileName.Trim().Where(c => !invalid.Contains(c)).ToArray());
        }
    }
}

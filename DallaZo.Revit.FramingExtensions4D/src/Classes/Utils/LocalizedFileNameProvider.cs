using System.IO;
using Ac.Mui;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Utils
{
    /// <summary>
    /// Names the language variant of a picture.
    /// </summary>
    public static class LocalizedFileNameProvider
    {
        /// <summary>
        /// A file name whose stem ends with "_X" stands for one picture per language: the X is
        /// replaced by the language the tools run in, e.g. "Tab1_2D_X.png" gives "Tab1_2D_en.png".
        /// Other names are returned as they are.
        /// </summary>
        public static string GetLocalizedFileName(string fileName)
        {
            string extension = Path.GetExtension(fileName);
            string stem = fileName.Substring(0, fileName.Length - extension.Length);
            if (!stem.EndsWith("_X"))
            {
                return fileName;
            }
            return stem.Substring(0, stem.Length - 1) + Localization.Language + extension;
        }
    }
}

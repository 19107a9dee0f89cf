using System.IO;

namespace DallaZo.Utilities
{
    /// <summary>
    /// File and folder helpers.
    /// </summary>
    public static class InputOutputUtilities
    {
        public static bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>
        /// Creates the folder with every missing parent folder.
        /// </summary>
        public static void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Copies the files of the pattern from the folder and its subfolders into the same
        /// folders under the destination; existing files are replaced only with overwrite.
        /// </summary>
        public static void CopyDirectoryAndSubDirectories(string source, string destination, bool overwrite, string searchPattern)
        {
            foreach (string file in Directory.GetFiles(source, searchPattern, SearchOption.AllDirectories))
            {
                string target = Path.Combine(destination, file.Substring(source.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                if (overwrite || !File.Exists(target))
                {
                    File.Copy(file, target, overwrite);
                }
            }
        }

        /// <summary>
        /// Deletes the file when it exists.
        /// </summary>
        public static void DeleteFile(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
    }
}

using System.Collections.Generic;
using System.IO;
using System.Linq;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartAssemblies
{
    /// <summary>
    /// The old-style choice of configuration folder: the folders the user keeps, the personal one
    /// first and then the company ones, and which of them is chosen. Kept as an XML file.
    /// </summary>
    public class ConfigurationPathConfig
    {
        public List<string> Paths { get; set; } = new List<string>();

        /// <summary>
        /// The index of the chosen folder in Paths; -1 when none is chosen.
        /// </summary>
        public int SelectedIndex { get; set; } = -1;

        /// <summary>
        /// The tool's settings, as the framing tools read them.
        /// </summary>
        public static ConfigurationPathConfig GetSettings()
        {
            return FramingConfigurationPathConfigUtils.GetPathSettingsOld();
        }

        /// <summary>
        /// The chosen folder, or null when none is chosen or it is blank.
        /// </summary>
        public string GetPath()
        {
            if (SelectedIndex < 0 || SelectedIndex >= Paths.Count || string.IsNullOrWhiteSpace(Paths[SelectedIndex]))
            {
                return null;
            }
            return Paths[SelectedIndex];
        }

        public List<string> GetAllNotEmptyPaths()
        {
            return Paths.Where(p => !string.IsNullOrWhiteSpace(p)).ToList();
        }

        /// <summary>
        /// Creates the chosen folder when it is missing.
        /// </summary>
        public void CreateIfNotExists()
        {
            string path = GetPath();
            if (path != null && !Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }
    }
}

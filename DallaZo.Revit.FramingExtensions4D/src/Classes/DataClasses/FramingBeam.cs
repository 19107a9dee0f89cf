using System.Collections.Generic;
using DallaZo.ElementExtentions.StorageClasses.CNC;

namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>
    /// A member of a frame, known by its element's unique id, with the settings kept for it.
    /// </summary>
    public class FramingBeam
    {
        private readonly Dictionary<CncConnectionInverse, bool> _settings = new Dictionary<CncConnectionInverse, bool>();

        public string Uid { get; set; }

        public void SetSetting(CncConnectionInverse key, bool value)
        {
            _settings[key] = value;
        }

        /// <summary>
        /// False when the setting was never set.
        /// </summary>
        public bool GetSetting(CncConnectionInverse key, out bool value)
        {
            return _settings.TryGetValue(key, out value);
        }
    }
}

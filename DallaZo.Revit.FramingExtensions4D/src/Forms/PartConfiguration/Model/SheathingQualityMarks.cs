using DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.View;
using System.Collections.Generic;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.Model
{
    /// <summary>
    /// Individual panel markings for this sheathing part.
    /// </summary>
    public class SheathingQualityMarks : UiGroupCaption
    {
        /// <summary>
        /// Panel internal quality, mark as FM_CLT_Visual Q_Int
        /// </summary>
        public string VisualInternalQuality
        { get; set; } = string.Empty;

        /// <summary>
        /// Exteral Surface Quality, mark as FM_CLT_Visual Q_Ext
        /// </summary>
        public string VisualExternalQuality
        { get; set; } = string.Empty;

        /// <summary>
        /// The grain direction, mark as FM_CLT_Grain Dir
        /// </summary>
        public string GrainDirection
        { get; set; } = string.Empty;

        /// <summary>
        /// Create a sheathing quality marks.
        /// </summary>
        public SheathingQualityMarks()
        {
        }

        /// <summary>
        /// Get parameter name and values for these marks.
        /// </summary>
        public Dictionary<string, string> GetParameterNameAndValues()
        {
            // A new dictionary is built on each call, so callers may change it without touching
            // the marks. Keys are the fixed model parameter names, and every key is always
            // present. A mark left unset gives an empty string rather than null. A mark set to
            // null by a caller is passed through as a null value.
            return new Dictionary<string, string>
            {
                { "FM_CLT_Visual Q_Int", VisualInternalQuality },
                { "FM_CLT_Visual Q_Ext", VisualExternalQuality },
                { "FM_CLT_Grain Dir", GrainDirection },
            };
        }
    }
}

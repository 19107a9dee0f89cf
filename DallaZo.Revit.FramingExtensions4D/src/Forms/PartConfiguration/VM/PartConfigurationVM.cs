using DallaZo.Repository.Configuration;
using DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.Model;
using DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.View;
using DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.SheetingDimensions;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM
{
    /// <summary>
    /// The configuration of a single-layer part (not a sheathing), kept as an XML file and edited
    /// in the part configuration tree.
    /// </summary>
    public class PartConfigurationVM : IXmlConfiguration, IXmlConfigurationWithPersistance<PartConfigurationVM>
    {
        public SheatingDimensions SheatingDimensionSettings { get; set; } = new SheatingDimensions();
        public UiGroupCaption SheatingLayoutSettings { get; set; } = new UiGroupCaption();
        public PartSplitSettings SplitSettings { get; set; } = new PartSplitSettings();
        public SheathingQualityMarks SheatingMarkSettings { get; set; } = new SheathingQualityMarks();
        public UiGroupCaption AdditionalOpeningOffsets { get; set; } = new UiGroupCaption();
        public PartCornersConnectionSettings LConnectionSettings { get; set; } = new PartCornersConnectionSettings();
        public PartCornersConnectionSettings VConnectionSettings { get; set; } = new PartCornersConnectionSettings();
        public PartFreeEndConnectionSettings FreeEndConnectionSettings { get; set; } = new PartFreeEndConnectionSettings();
        public PartConnectionSettings TConnectionSettings { get; set; } = new PartConnectionSettings();
        public UiGroupCaption CncNailingSettings { get; set; } = new UiGroupCaption();

        /// <summary>
        /// Sets the captions the tabs show; a part's sheet dimensions take the short captions.
        /// </summary>
        public void InitDisplayAttributes()
        {
            this.SheatingDimensionSettings.InitDisplayAttributes(true);
        }
    }

    /// <summary>
    /// The connection settings of a part at the outer and the inner corner.
    /// </summary>
    public class PartCornersConnectionSettings
    {
        public PartConnectionSettings OuterCorner { get; set; } = new PartConnectionSettings();
        public PartConnectionSettings InnerCorner { get; set; } = new PartConnectionSettings();
    }

    /// <summary>
    /// The connection settings of a part at a start-end connection and at a free start and end.
    /// </summary>
    public class PartFreeEndConnectionSettings
    {
        public PartConnectionSettings StartEndConnectionSheatingSettings { get; set; } = new PartConnectionSettings();
        public PartConnectionSettings FreeEndConnectionSheatingSettings { get; set; } = new PartConnectionSettings();
        public PartConnectionSettings FreeEndEndConnectionSheatingSettings { get; set; } = new PartConnectionSettings();
    }

    /// <summary>
    /// The special split layout of a part; none until the split tab needs one.
    /// </summary>
    public class PartSplitSettings
    {
        public SplitExtentions.SplitSettings SplitS { get; set; }
    }
}

/*
 * Holds the editable sheathing configuration as nested settings groups. Most groups come in pairs,
 * one for the inner and one for the outer sheathing. Corner and free-end connections go one level
 * deeper: each entry is a CornerConnectionSettings with a first-layer and a second-layer
 * PartConnectionSettings. Captions are set from the outside in. Each InitDisplayAttributes passes
 * down to the groups it owns, until CornerConnectionSettings writes the localized names and the
 * picture suffixes on the two layers.
 */
using Ac.Mui;
using DallaZo.Repository.Configuration;
using DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.Model;
using DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.View;
using DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.SheetingDimensions;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM
{
    /// <summary>
    /// The configuration of a wall's inner and outer sheathing, kept as an XML file and edited in
    /// the sheathing configuration tree.
    /// </summary>
    public class SheathingConfigurationVM : IXmlConfiguration, IXmlConfigurationWithPersistance<SheathingConfigurationVM>
    {
        /// <summary>
        /// The sheet dimensions are one group shared by both sheathings, while the layout, marks
        /// and offsets below keep one group per sheathing.
        /// </summary>
        public SheatingDimensions SheatingDimensionSettings { get; set; } = new SheatingDimensions();
        public SheathingLayersSettings<UiGroupCaption> SheatingLayoutSettings { get; set; } = new SheathingLayersSettings<UiGroupCaption>();
        public SheathingLayersSettings<SheathingQualityMarks> SheatingMarkSettings { get; set; } = new SheathingLayersSettings<SheathingQualityMarks>();
        public SheathingLayersSettings<UiGroupCaption> AdditionalOpeningOffsets { get; set; } = new SheathingLayersSettings<UiGroupCaption>();
        /// <summary>
        /// This has the same type as VConnectionSettings. The only thing that tells the L captions
        /// from the V ones is the flag passed to their InitDisplayAttributes.
        /// </summary>
        public SheathingCornersConnectionSettings LConnectionSettings { get; set; } = new SheathingCornersConnectionSettings();
        public SheathingCornersConnectionSettings VConnectionSettings { get; set; } = new SheathingCornersConnectionSettings();
        public SheathingFreeEndConnectionSettings FreeEndConnectionSettings { get; set; } = new SheathingFreeEndConnectionSettings();
        public TConnectionSet TConnectionSettings { get; set; } = new TConnectionSet();
        public UiGroupCaption CncNailingSettings { get; set; } = new UiGroupCaption();
    }

    /// <summary>
    /// Settings kept once for the inner and once for the outer sheathing.
    /// </summary>
    public class SheathingLayersSettings<T> where T : UiGroupCaption, new()
    {
        /// <summary>
        /// The new() constraint lets both sides start with a default-built group, so neither is
        /// null after construction.
        /// </summary>
        public T InnerSheathing { get; set; } = new T();
        public T OuterSheathing { get; set; } = new T();

        /// <summary>
        /// Sets only each side's DisplayName, read from the localized inner and outer sheathing
        /// captions; nothing else on the groups changes.
        /// </summary>
        public void InitDisplayAttributes()
        {
            this.InnerSheathing.DisplayName = Localization.GetString("globalCaptionInnerSheating");
            this.OuterSheathing.DisplayName = Localization.GetString("globalCaptionOuterSheating");
        }
    }

    /// <summary>
    /// The connection settings of the inner and the outer sheathing at the outer and the inner
    /// corner.
    /// </summary>
    public class SheathingCornersConnectionSettings
    {
        public CornerConnectionSettings OuterCornerInnerSheatingSettings { get; set; } = new CornerConnectionSettings();
        public CornerConnectionSettings OuterCornerOuterSheatingSettings { get; set; } = new CornerConnectionSettings();
        public CornerConnectionSettings InnerCornerOuterSheatingSettings { get; set; } = new CornerConnectionSettings();
        public CornerConnectionSettings InnerCornerInnerSheatingSettings { get; set; } = new CornerConnectionSettings();

        /// <summary>
        /// Passes the same flag to all four corner entries. For example, true gives every entry the
        /// layer captions from globalCaptionVConnectedWall and
        /// globalCaptionVConnectedWallSecondLayer, with pictures V1 and V2.
        /// </summary>
        public void InitDisplayAttributes(bool isVConnection)
        {
            this.OuterCornerInnerSheatingSettings.InitDisplayAttributes(isVConnection);
            this.OuterCornerOuterSheatingSettings.InitDisplayAttributes(isVConnection);
            this.InnerCornerOuterSheatingSettings.InitDisplayAttributes(isVConnection);
            this.InnerCornerInnerSheatingSettings.InitDisplayAttributes(isVConnection);
        }
    }

    /// <summary>
    /// The connection settings of the sheathing at a start-end connection (inner and outer) and at
    /// a free start and end.
    /// </summary>
    public class SheathingFreeEndConnectionSettings
    {
        public CornerConnectionSettings StartEndConnectionInnerSheatingSettings { get; set; } = new CornerConnectionSettings();
        public CornerConnectionSettings StartEndConnectionOuterSheatingSettings { get; set; } = new CornerConnectionSettings();
        public CornerConnectionSettings FreeEndConnectionSheatingSettings { get; set; } = new CornerConnectionSettings();
        public CornerConnectionSettings FreeEndEndConnectionSheatingSettings { get; set; } = new CornerConnectionSettings();

        /// <summary>
        /// Always passes false, so every free-end and start-end entry gets the L captions and the
        /// L1 and L2 pictures.
        /// </summary>
        public void InitDisplayAttributes()
        {
            this.StartEndConnectionInnerSheatingSettings.InitDisplayAttributes(false);
            this.StartEndConnectionOuterSheatingSettings.InitDisplayAttributes(false);
            this.FreeEndConnectionSheatingSettings.InitDisplayAttributes(false);
            this.FreeEndEndConnectionSheatingSettings.InitDisplayAttributes(false);
        }
    }
}

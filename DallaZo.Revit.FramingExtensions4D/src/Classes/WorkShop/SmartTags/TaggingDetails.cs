using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using DallaZo.Revit.Extentions.Common.Enums;
using DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums;

namespace DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags
{
    /// <summary>
    /// How a tagging rule tags its elements in the views of one type: where the tag goes and with
    /// which tag type.
    /// </summary>
    public class TaggingDetails
    {
        public ElementViewType ViewType { get; set; }
        public TaggingPreferredPosition PreferredPosition { get; set; } = new TaggingPreferredPosition();
        public TaggingTemplate TaggingTemplate { get; set; } = new TaggingTemplate();
    }

    public class TaggingPreferredPosition
    {
        public TagginRulePositionHorizontal TagginRulePositionHorizontal { get; set; } = TagginRulePositionHorizontal.Center;
        public TagginRulePositionVertical TagginRulePositionVertical { get; set; } = TagginRulePositionVertical.Middle;
        public bool AvoidTagOverlap { get; set; } = true;

        /// <summary>
        /// The positions offered in the settings, with their texts.
        /// </summary>
        [XmlIgnore]
        public Dictionary<TagginRulePositionHorizontal, string> TagginRulePositionHorizontalValues { get; set; }
        [XmlIgnore]
        public Dictionary<TagginRulePositionVertical, string> TagginRulePositionVerticalValues { get; set; }
    }

    /// <summary>
    /// The tag type chosen (by its unique id; "-1" is none) among the document's tag types.
    /// </summary>
    public class TaggingTemplate
    {
        public GuidAndName TaggingGUID { get; set; } = new GuidAndName("-1", "");

        [XmlIgnore]
        public List<GuidAndName> AllTemplates { get; set; } = new List<GuidAndName>();

        /// <summary>
        /// Sets the chosen tag type to the document's one of the same id, else to the one of the same
        /// name (a settings file written in another project), else to none. True when the id was not
        /// found.
        /// </summary>
        public bool SetAndCheckIfTagFamilyIdMismatchOnDocument()
        {
            GuidAndName found = AllTemplates.FirstOrDefault(t => t.GUID == TaggingGUID.GUID);
            if (found != null)
            {
                TaggingGUID = found;
                return false;
            }
            TaggingGUID = AllTemplates.FirstOrDefault(t => t.Name == TaggingGUID.Name && t.GUID != "-1")
                ?? AllTemplates.FirstOrDefault(t => t.GUID == "-1")
                ?? new GuidAndName("-1", "");
            return true;
        }
    }

    public class GuidAndName
    {
        public GuidAndName()
        {
        }

        public GuidAndName(string guid, string name)
        {
            GUID = guid;
            Name = name;
        }

        public string GUID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// The settings a tagging rule keeps for all view types.
    /// </summary>
    public class CommonSettings
    {
        public CommonSettings()
        {
        }

        public CommonSettings(int category)
        {
            Category = category;
        }

        public int Category { get; set; }
    }

    /// <summary>
    /// Which way, and how far, a tag is searched a free place.
    /// </summary>
    public class PositionCorrection
    {
        public TagginRulePositionCorrection TagginPositionCorrectionDirection { get; set; }
        public double PositionCorrectionSearchDistance { get; set; }
    }
}

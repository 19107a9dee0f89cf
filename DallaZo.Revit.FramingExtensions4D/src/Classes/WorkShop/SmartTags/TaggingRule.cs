/*
 * Holds one smart-tagging rule: a category or group of elements, one TaggingDetails entry per
 * element view type, common settings, and static tables that map element categories to tag
 * categories. The main constructor creates the details and stores category and group. Initialize
 * then assigns a new ID, builds CommonSettings from Category and fills each detail's
 * preferred-position choices. PositionByHost is kept only for groups 1, 2 and 3. SetTagTypes loads
 * the tag types each detail can pick from. Both Name and SetTagTypes look at Category first and
 * use GroupId only when Category is -1.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic; 
using System.Linq; 
using Ac.Mui; 
using System.Runtime.CompilerServices;
using DallaZo.CollectionExtensions;
using DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.VM; 
using DallaZo.Revit.Extentions.Common.Enums;
using DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums;
using DallaZo.Revit.FramingDimensioning.BusinessLogic.Model.Rule;

namespace DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags
{
    public class TaggingRule : IRuleTaggingMeasure
    {

        /// <summary>
        /// Backing field; the property setter fills the position choices only when this goes from
        /// null to non-null.
        /// </summary>
        private TaggingDetails[] _taggingDetails;

        /// <summary>
        /// Initialize overwrites this value, so every constructor call ends with an ID created
        /// there.
        /// </summary>
        public Guid ID { get; set; } = Guid.NewGuid();
        /// <summary>
        /// -1 means the rule is defined by GroupId rather than by a category.
        /// </summary>
        public int Category { get; set; } = -1;

        public TaggingRule(ElementViewType[] elementViewTypes, int category = -1, int groupId = -1)
        {
            // Assigning TaggingDetails here runs InitComboboxPreferredPstValues while GroupId is
            // still 0, which strips PositionByHost. Initialize below runs it again after GroupId
            // is set and replaces those dictionaries, and this order is what gives group 1–3 rules
            // the PositionByHost choice.
            TaggingDetails = elementViewTypes.Select(v => new TaggingDetails { ViewType = v }).ToArray();
            this.Category = category;
            this.GroupId = groupId;
            Initialize();
        }


        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A known Category picks its caption directly; only -1 consults GroupId, and any
                // group number without a case gives the undefined caption.
                switch (Category)
                {
                    case -2001320: return Localization.GetString("globalCaptionStructuralFraming");
                    case -2000011: return Localization.GetString("globalCaptionWalls");
                    case -2000269: return Localization.GetString("globalCaptionParts");
                    case -2000014: return Localization.GetString("globalCaptionWindows");
                    case -2000023: return Localization.GetString("globalCaptionDoors");
                    case -2008000: return Localization.GetString("globalCaptionDucts");
                    case -2008044: return Localization.GetString("globalCaptionPipeCurves");
                    case -2008130: return Localization.GetString("globalCaptionCableTrays");
                    case -2008132: return Localization.GetString("globalCaptionConduits");
                    case -2008010: return Localization.GetString("globalCaptionDuctFittings");
                    case -2008049: return Localization.GetString("globalCaptionPipeFittings");
                    case -2008128: return Localization.GetString("globalCaptionConduitFittings");
                    case -2008126: return Localization.GetString("globalCaptionCableTrayFittings");
                    case -2001300: return Localization.GetString("globalCaptionStructuralFoundations");
                    case -2000032: return Localization.GetString("globalCaptionFloors");
                    case -2000160: return Localization.GetString("globalCaptionRooms");
                    case -2000267: return Localization.GetString("globalCaptionAssemblies");
                    case -2000120: return Localization.GetString("globalCaptionStairs");
                    case -2009000: return Localization.GetString("globalCaptionRebar");
                    case -2001060: return Localization.GetString("globalCaptionElectricalFixtures");
                    case -2001140: return Localization.GetString("globalCaptionMechanicalEquipment");
                    case -2001350: return Localization.GetString("globalCaptionSpecialityEquipment");
                    case -1:
                        switch (GroupId)
                        {
                            case 1: return Localization.GetString("globalCaptionPointFaceBasedDetails");
                            case 2: return Localization.GetString("globalPointBasedElements");
                            case 3: return Localization.GetString("globalCaptionHostedPointBasedDetails");
                            case 4: return Localization.GetString("globalCaptionColumns");
                            case 6: return Localization.GetString("globalCaptionLineBasedElements");
                            default: return Localization.GetString("globalCaptionUndefined");
                        }

                    default: return Localization.GetString("globalCaptionUndefined");
                }
            }
        }

        public int GroupId { get; set; }

        public bool IsPointBased { get; set; }
        /// <summary>
        /// True for GroupId 1, 11 or 3.
        /// </summary>
        public bool IsPointBaseDetails()
        {
            return IsPointFaceBasedRule() || GroupId == 3;
        }

        public CommonSettings CommonSettings { get; set; }


        public TaggingDetails[] TaggingDetails
        {
            get
            {
                return this._taggingDetails;
            }
            set
            {
                // Only the first assignment of a non-null array fills the position choices. Later
                // assignments keep whatever choices the new entries already carry and do not
                // refill them.
                if (this._taggingDetails == null && value != null)
                {
                    this._taggingDetails = value;
                    InitComboboxPreferredPstValues();
                }
                else
                    this._taggingDetails = value;
            }
        }

        /// <summary>
        /// Enumerable.Count throws on null, so this needs TaggingDetails to be set; the
        /// parameterless constructor leaves it null.
        /// </summary>
        public int DetailsCount => TaggingDetails.Count();

        public TaggingRule()
        {
            // TaggingDetails is still null here, so no position choices are filled; that happens
            // when the property is first set. CommonSettings is built with Category -1.
            Initialize();
        }


        public bool HasAnyTagFamilySet()
        {
            // "-1" is the GUID of the None entry that SetTagTypes inserts, so this is true once
            // any detail has chosen a real tag type.
            return TaggingDetails.Any(x => x.TaggingTemplate.TaggingGUID.GUID != "-1");
        }
        public void SetTagTypes()
        {
            List<GuidAndName> tagTypes = null;
            // Category takes precedence; the GroupId branches are reached only when Category is
            // -1.
            if (this.Category != -1)
            {
                tagTypes = TaggingRepository.GetTagTypes(this.Category);
            }
            else if (this.GroupId == 4)//columns
            {
                tagTypes = TaggingRepository.GetTagTypes((int)BuiltInCategory.OST_StructuralColumns);
            }
            else if (this.GroupId == 1)
            {
                // Category is -1 in this branch, so the first lookup is made for -1 and the
                // framing tag types are appended after it.
                tagTypes = TaggingRepository.GetTagTypes(this.Category);
                tagTypes.AddRange(TaggingRepository.GetTagTypes((int)BuiltInCategory.OST_StructuralFraming));
            }
            else if (this.GroupId == 6)
            {

                tagTypes = TaggingRepository.GetTagTypes((int)BuiltInCategory.OST_StructuralFraming);
                tagTypes.AddRange(TaggingRepository.GetTagTypes((int)BuiltInCategory.OST_GenericModel));
                tagTypes.AddRange(TaggingRepository.GetTagTypes(-2009030));
            }
            else
            {
                tagTypes = TaggingRepository.GetTagTypes(this.Category);
            }
            // The None entry always comes first. The same list instance is then given to every
            // detail, so changing one detail's list changes all of them.
            tagTypes.Insert(0, new GuidAndName("-1", Localization.GetString("cNone")));
            this.TaggingDetails.ForEachExt(x => x.TaggingTemplate.AllTemplates = tagTypes);
            // Runs only after every detail holds the new template list.
            this.TaggingDetails.ForEachExt(x => x.TaggingTemplate.SetAndCheckIfTagFamilyIdMismatchOnDocument());
        }

        private void Initialize()
        {
            // Replaces the property initializer's ID, so each call to Initialize yields a fresh
            // ID.
            ID = Guid.NewGuid();
            // Uses Category as set at this point: the constructor argument, or -1 for the
            // parameterless constructor.
            this.CommonSettings = new CommonSettings(this.Category);
            InitComboboxPreferredPstValues();
        }

        private void InitComboboxPreferredPstValues()
        {
            // Does nothing until TaggingDetails is set; the setter calls this again on its first
            // non-null value.
            if (this.TaggingDetails != null)
            {
                Dictionary<DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums.TagginRulePositionHorizontal, string> listHorValues;
                Dictionary<DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums.TagginRulePositionVertical, string> listVertValues;
                // Builds enum value to localized description maps for both position axes.
                listHorValues = Enum.GetValues(typeof(DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums.TagginRulePositionHorizontal)).Cast<DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums.TagginRulePositionHorizontal>().ToDictionary<DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums.TagginRulePositionHorizontal, DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums.TagginRulePositionHorizontal, string>(t => t, t => t.GetLocalizationKeyDescription());
                listVertValues = Enum.GetValues(typeof(DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums.TagginRulePositionVertical)).Cast<DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums.TagginRulePositionVertical>().ToDictionary<DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums.TagginRulePositionVertical, DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums.TagginRulePositionVertical, string>(t => t, t => t.GetLocalizationKeyDescription());
                // PositionByHost is offered only to groups 1, 2 and 3. Every other group,
                // including 0 before GroupId is assigned, loses it on both axes.
                if (this.GroupId != 1 && this.GroupId != 2 && this.GroupId != 3)
                {
                    listHorValues.Remove(DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums.TagginRulePositionHorizontal.PositionByHost);
                    listVertValues.Remove(DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums.TagginRulePositionVertical.PositionByHost);
                }
                // The same two dictionary instances are shared by every detail.
                this.TaggingDetails.ForEachExt(x => x.PreferredPosition.TagginRulePositionHorizontalValues = listHorValues);
                this.TaggingDetails.ForEachExt(x => x.PreferredPosition.TagginRulePositionVerticalValues = listVertValues);
            }
        }

        /// <summary>
        /// Maps an element category number to the tag categories used to tag it. Unlisted
        /// categories get a two-entry default array, so the result is never null.
        /// </summary>
        public static BuiltInCategory[] GetCategoryTagFromCategory(int category)
        {
            BuiltInCategory[] cts = null;
            switch ((BuiltInCategory)category)
            {
                case (BuiltInCategory)(-2008000): cts = new BuiltInCategory[] { (BuiltInCategory)(-2008003) }; break;
                case (BuiltInCategory)(-2001320): cts = new BuiltInCategory[] { (BuiltInCategory)(-2005015) }; break;
                case (BuiltInCategory)(-2000011): cts = new BuiltInCategory[] { (BuiltInCategory)(-2005011) }; break;
                case (BuiltInCategory)(-2000269): cts = new BuiltInCategory[] { (BuiltInCategory)(-2000270) }; break;
                case (BuiltInCategory)(-2000014): cts = new BuiltInCategory[] { (BuiltInCategory)(-2000450) }; break;
                case (BuiltInCategory)(-2000023): cts = new BuiltInCategory[] { (BuiltInCategory)(-2000460) }; break;
                case (BuiltInCategory)(-2001330): cts = new BuiltInCategory[] { (BuiltInCategory)(-2005018) }; break;
                case (BuiltInCategory)(-2008044): cts = new BuiltInCategory[] { (BuiltInCategory)(-2008047) }; break;
                case (BuiltInCategory)(-2008130): cts = new BuiltInCategory[] { (BuiltInCategory)(-2008131) }; break;
                case (BuiltInCategory)(-2008132): cts = new BuiltInCategory[] { (BuiltInCategory)(-2008133) }; break;
                case (BuiltInCategory)(-2008010): cts = new BuiltInCategory[] { (BuiltInCategory)(-2008061) }; break;
                case (BuiltInCategory)(-2008049): cts = new BuiltInCategory[] { (BuiltInCategory)(-2008060) }; break;
                case (BuiltInCategory)(-2008128): cts = new BuiltInCategory[] { (BuiltInCategory)(-2008129) }; break;
                case (BuiltInCategory)(-2008126): cts = new BuiltInCategory[] { (BuiltInCategory)(-2008127) }; break;
                case (BuiltInCategory)(-2001300): cts = new BuiltInCategory[] { (BuiltInCategory)(-2005019) }; break;
                case (BuiltInCategory)(-2000032): cts = new BuiltInCategory[] { (BuiltInCategory)(-2005026) }; break;
                case (BuiltInCategory)(-2000160): cts = new BuiltInCategory[] { (BuiltInCategory)(-2000480) }; break;
                case (BuiltInCategory)(-2000267): cts = new BuiltInCategory[] { (BuiltInCategory)(-2000268) }; break;
                case (BuiltInCategory)(-2000120): cts = new BuiltInCategory[] { (BuiltInCategory)(-2005023) }; break;
                case (BuiltInCategory)(-2009000): cts = new BuiltInCategory[] { (BuiltInCategory)(-2009020) }; break;
                case (BuiltInCategory)(-2000151): cts = new BuiltInCategory[] { (BuiltInCategory)(-2005013) }; break;
                case (BuiltInCategory)(-2001060): cts = new BuiltInCategory[] { (BuiltInCategory)(-2005004) }; break;
                case (BuiltInCategory)(-2001140): cts = new BuiltInCategory[] { (BuiltInCategory)(-2005009) }; break;
                case (BuiltInCategory)(-2001350): cts = new BuiltInCategory[] { (BuiltInCategory)(-2005014) }; break;
                default: cts = new BuiltInCategory[] { (BuiltInCategory)(-2009040), (BuiltInCategory)(-2005013) }; break;
            }
            return cts;
        }

        public bool IsPointFaceBasedRule()
        {
            // Group 11 counts as point/face based here even though Name has no caption case for
            // it.
            return this.GroupId == 1 || this.GroupId == 11;
        }

        /// <summary>
        /// Public static list of tag categories in the same numeric form as
        /// GetCategoryTagFromCategory's results. It covers the default pair and most of the mapped
        /// tag categories.
        /// </summary>
        public static List<BuiltInCategory> SmartTagsSupportedCategories = new List<BuiltInCategory>()
        {
            (BuiltInCategory)(-2008003),
            (BuiltInCategory)(-2005015),
            (BuiltInCategory)(-2005011),
            (BuiltInCategory)(-2000270),
            (BuiltInCategory)(-2000450),
            (BuiltInCategory)(-2000460),
            (BuiltInCategory)(-2005018),
            (BuiltInCategory)(-2008047),
            (BuiltInCategory)(-2008131),
            (BuiltInCategory)(-2008133),
            (BuiltInCategory)(-2008061),
            (BuiltInCategory)(-2008060),
            (BuiltInCategory)(-2008129),
            (BuiltInCategory)(-2008127),
            (BuiltInCategory)(-2005019),
            (BuiltInCategory)(-2005026),
            (BuiltInCategory)(-2000480),
            (BuiltInCategory)(-2000268),
            (BuiltInCategory)(-2005023),
            (BuiltInCategory)(-2009020),
            (BuiltInCategory)(-2005013),
            (BuiltInCategory)(-2009040),
            (BuiltInCategory)(-2005013)
        };


    }
}

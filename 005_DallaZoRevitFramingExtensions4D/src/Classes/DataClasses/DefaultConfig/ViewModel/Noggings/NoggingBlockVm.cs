using System.Collections.Generic;
using Autodesk.Revit.DB;
using DallaZo.CommonControls.Filtering.Implementations.Persistance;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement;
using DallaZo.Revit.FramingExtensions4D.Classes.Mark;
using DallaZo.Revit.FramingExtensions4D.Config;
using Prism.Events;

namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings
{
    /// <summary>
    /// A tab of a block of noggings. Blocks of one kind are told apart by their number.
    /// </summary>
    public class NoggingBlockVm : IRuleParameterExtendedProvider
    {
        public NoggingBlockVm()
        {
        }

        /// <summary>
        /// A block of the settings given: its element is as wide as the stud type says; an oblique
        /// block is based on the base settings, and a block made again takes over from the old one.
        /// </summary>
        public NoggingBlockVm(List<double> _distributionItems, double? _basePoint, NoggingBlock block, bool extendEnabled, StudType elementWidth,
            ConfigurationType configurationType, bool mask, TypesFilter typesFilter, Document doc, TypeOfNogging typeOfNogging,
            IEventAggregator eventAggregator, NoggingBlock oblicBaseSettings, HorAdditionalElementVM adElement, NoggingBlockVm oldNoggingBlock)
        {
            DistributionItems = _distributionItems;
            BasePoint = _basePoint;
            Block = block;
            ExtendEnabled = extendEnabled;
            StudsType = elementWidth;
            ConfigurationType = configurationType;
            Mask = mask;
            TypesFilter = typesFilter;
            Document = doc;
            TypeOfNogging = typeOfNogging;
            EventAggregator = eventAggregator;
            OblicBaseSettings = oblicBaseSettings;
            AdElement = adElement;
            OldNoggingBlock = oldNoggingBlock;
        }

        /// <summary>
        /// Where the block's noggings are, from the base point.
        /// </summary>
        public List<double> DistributionItems { get; }
        public double? BasePoint { get; }
        public NoggingBlock Block { get; }
        public bool ExtendEnabled { get; }
        public ConfigurationType ConfigurationType { get; }
        public bool Mask { get; }
        public TypesFilter TypesFilter { get; }
        public Document Document { get; }
        public TypeOfNogging TypeOfNogging { get; }
        public IEventAggregator EventAggregator { get; }
        public NoggingBlock OblicBaseSettings { get; }
        public HorAdditionalElementVM AdElement { get; }
        public NoggingBlockVm OldNoggingBlock { get; }

        public string TAG { get; set; }
        public string GroupName { get; set; }
        public string DisplayName { get; set; }
        public bool IsVisible { get; set; } = true;
        public StudType StudsType { get; set; }

        /// <summary>
        /// The block's place among the blocks of its kind, from 0.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// The suffix of a block's caption: index 0 gives " 1".
        /// </summary>
        public string GetIndexString()
        {
            return " " + (Index + 1);
        }
    }
}

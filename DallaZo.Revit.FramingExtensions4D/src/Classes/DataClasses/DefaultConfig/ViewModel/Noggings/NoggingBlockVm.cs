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
        /// A block of the settings given, its element as wide as the stud type says.
        /// </summary>
        public NoggingBlockVm(List<double> _distributionItems, double? _basePoint, NoggingBlock block, bool extendEnabled, StudType elementWidth,
            ConfigurationType configurationType, bool mask, TypesFilter typesFilter, Document doc, TypeOfNogging typeOfNogging,
            IEventAggregator eventAggregator, NoggingBlock oblicBaseSettings, HorAdditionalElementVM adElement, NoggingBlockVm oldNoggingBlock)
        {
            Block = block;
            ExtendEnabled = extendEnabled;
            StudsType = elementWidth;
            ConfigurationType = configurationType;
            TypeOfNogging = typeOfNogging;
            AdElement = adElement;
        }

        public NoggingBlock Block { get; }
        public bool ExtendEnabled { get; }
        public ConfigurationType ConfigurationType { get; }
        public TypeOfNogging TypeOfNogging { get; }
        public HorAdditionalElementVM AdElement { get; }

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

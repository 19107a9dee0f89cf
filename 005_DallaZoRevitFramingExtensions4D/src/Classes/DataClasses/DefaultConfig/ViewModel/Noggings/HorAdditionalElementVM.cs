using DallaZo.CommonControls.Filtering.Implementations.Persistance;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using DallaZo.Revit.FramingExtensions4D.Config;

namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings
{
    /// <summary>
    /// The settings of an additional horizontal element, as its tab edits them.
    /// </summary>
    public class HorAdditionalElementVM
    {
        public FormShowReason showReason;

        public HorAdditionalElementVM(AdditionalElementCreateData configurationData, TypesFilter typesFilter, bool formulaFromWoodEnable,
            ConfigurationType configurationType, TotalFrame frame)
        {
            ConfigurationData = configurationData;
            TypesFilter = typesFilter;
            FormulaFromWoodEnable = formulaFromWoodEnable;
            ConfigurationType = configurationType;
            Frame = frame;
        }

        public AdditionalElementCreateData ConfigurationData { get; }
        public TypesFilter TypesFilter { get; }
        public bool FormulaFromWoodEnable { get; }
        public ConfigurationType ConfigurationType { get; }
        public TotalFrame Frame { get; }
    }

    public enum TypeOfNogging
    {
        Standard,
        Oblique
    }
}

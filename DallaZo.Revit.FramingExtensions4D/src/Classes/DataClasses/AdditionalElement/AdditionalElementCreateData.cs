using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;

namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement
{
    /// <summary>
    /// The settings an additional horizontal element (a lag, a nailer row) is made from.
    /// </summary>
    public class AdditionalElementCreateData
    {
        public AdditionalNoggingSettings NoggingSettings { get; set; } = new AdditionalNoggingSettings();
    }

    public class AdditionalNoggingSettings
    {
        public NoggingBlock Block { get; set; } = new NoggingBlock();
    }

    /// <summary>
    /// A block of noggings: their framing type.
    /// </summary>
    public class NoggingBlock
    {
        public CommonTypeInfoBase Type { get; set; } = new CommonTypeInfoBase();
    }
}

namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes
{
    /// <summary>
    /// A framing type of a layer of an opening configuration, as its XML keeps it.
    /// </summary>
    public class SerializedType : CommonTypeInfoBase
    {
    }
}

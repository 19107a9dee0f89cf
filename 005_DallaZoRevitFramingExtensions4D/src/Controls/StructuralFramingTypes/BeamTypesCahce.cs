using DallaZo.CommonControls.Filtering.Implementations.Persistance;

namespace DallaZo.Revit.FramingExtensions4D.Controls.StructuralFramingTypes
{
    /// <summary>
    /// The framing types listed for the user, with the filter they were last listed by.
    /// </summary>
    public class BeamTypesCahce
    {
        public TypesFilter LastSeenTypesFilter { get; set; }
    }
}

using System.Linq;
using Autodesk.Revit.DB;
using DallaZo.CommonControls.Filtering.Implementations.Persistance;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;

namespace DallaZo.Revit.FramingExtensions4D.Controls.StructuralFramingTypes
{
    /// <summary>
    /// The framing types listed for the user, with the filter they were last listed by.
    /// </summary>
    public class BeamTypesCahce
    {
        public TypesFilter LastSeenTypesFilter { get; set; }

        /// <summary>
        /// The project's type a configuration names: the one of its unique id, else the one of its
        /// family and type names; null when the project (the document given, else the tool's) has
        /// neither. Looked up each time, so types loaded or built meanwhile are found.
        /// </summary>
        public FamilySymbol Find(CommonTypeInfoBase type, Document doc)
        {
            var symbols = new FilteredElementCollector(doc ?? GLOBAL_SETTINGS.DocumentStatic).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>().ToList();
            return symbols.FirstOrDefault(s => s.UniqueId == type.TypeUID)
                ?? symbols.FirstOrDefault(s => s.FamilyName == type.TypeFamilyName && s.Name == type.TypeName);
        }
    }
}

using System.Linq;
using DallaZo.CommonControls.Filtering.Implementations.Persistance;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.ViewModel
{
    /// <summary>
    /// Finds the types a configuration names among the project's types the filter lets through
    /// (all of them without a filter).
    /// </summary>
    public class TypesChecker
    {
        private readonly TypesFilter _typesFilter;

        public TypesChecker(TypesFilter typesFilter)
        {
            _typesFilter = typesFilter;
        }

        public FamilySymbol FindById(Document doc, CommonTypeInfoBase type)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .FirstOrDefault(s => s.UniqueId == type.TypeUID && (_typesFilter == null || _typesFilter.IsFamilyAllowed(s.FamilyName)));
        }
    }

    /// <summary>
    /// Until the joins keep their types by id alone: gives each group of a join read from a file
    /// the names its type has now in the project, found by its id.
    /// </summary>
    public static class TemporalyFindTypesByIdCustomConnectionHelper
    {
        public static void CheckTypes(CustomJoinVm join, TypesChecker typesChecker)
        {
            foreach (var item in join.Definition.Items)
            {
                var symbol = typesChecker.FindById(GLOBAL_SETTINGS.DocumentStatic, item.TypeDefinition);
                if (symbol != null)
                {
                    item.TypeDefinition.TypeName = symbol.Name;
                    item.TypeDefinition.TypeFamilyName = symbol.FamilyName;
                }
            }
        }
    }
}

// Stand-in for the Revit API (Document.Create, Autodesk.Revit.Creation.Document,
// Structure.StructuralType, Document.Regenerate): placing family instances.
namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        private Creation.Document _create;

        public Creation.Document Create => _create ?? (_create = new Creation.Document(this));

        /// <summary>
        /// Stand-in: nothing is derived from the model here, so there is nothing to bring up to date.
        /// </summary>
        public void Regenerate()
        {
        }

        public Element GetElement(string uniqueId) =>
            System.Linq.Enumerable.FirstOrDefault(Elements, e => e.UniqueId == uniqueId);
    }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType
    {
        NonStructural = 0,
        Beam = 1,
        Brace = 2,
        Column = 3,
        Footing = 4,
        UnknownFraming = 5
    }
}

namespace Autodesk.Revit.Creation
{
    public class Document
    {
        private readonly DB.Document _document;

        internal Document(DB.Document document) { _document = document; }

        /// <summary>
        /// A line-based instance of the type along the curve, in the type's category.
        /// </summary>
        public DB.FamilyInstance NewFamilyInstance(DB.Curve curve, DB.FamilySymbol symbol, DB.Level level, DB.Structure.StructuralType structuralType)
        {
            if (!_document.IsModifiable)
            {
                throw new Exceptions.ModificationOutsideTransactionException("The document is not in a transaction.");
            }
            return new DB.FamilyInstance(_document)
            {
                Symbol = symbol,
                Category = symbol.Category,
                Location = new DB.LocationCurve(curve),
                LevelId = level?.Id ?? DB.ElementId.InvalidElementId,
                StructuralType = structuralType,
            };
        }
    }
}

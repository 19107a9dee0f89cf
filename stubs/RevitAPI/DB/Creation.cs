// Stand-in for the Revit API (Autodesk.Revit.Creation.Document, Dimension, Structure.StructuralType):
// dimensions are made in a view through the references, as elements the view owns; line-based
// family instances are placed along their curve.
namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        public Creation.Document Create => new Creation.Document(this);
    }

    public class Dimension : Element
    {
        internal Dimension(Document document) : base(document)
        {
            Category = Category.GetCategory(document, BuiltInCategory.OST_Dimensions);
        }

        public ReferenceArray References { get; internal set; }
    }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType
    {
        NonStructural = 0,
        Beam = 1
    }
}

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        private readonly DB.Document _document;

        internal Document(DB.Document document) { _document = document; }

        public DB.Dimension NewDimension(DB.View view, DB.Line line, DB.ReferenceArray references)
        {
            if (references.Size < 2)
            {
                throw new System.ArgumentException("A dimension needs two references or more.");
            }
            var copy = new DB.ReferenceArray();
            foreach (DB.Reference reference in references)
            {
                copy.Append(reference);
            }
            return new DB.Dimension(_document) { OwnerViewId = view.Id, References = copy };
        }

        /// <summary>
        /// A line-based instance of the type along the curve, in the type's category.
        /// </summary>
        public DB.FamilyInstance NewFamilyInstance(DB.Curve curve, DB.FamilySymbol symbol, DB.Level level, DB.Structure.StructuralType structuralType)
        {
            if (!_document.IsModifiable)
            {
                throw new System.InvalidOperationException("The document is not in a transaction.");
            }
            return new DB.FamilyInstance(_document)
            {
                Symbol = symbol,
                Category = symbol.Category,
                Location = new DB.LocationCurve(curve),
            };
        }
    }
}

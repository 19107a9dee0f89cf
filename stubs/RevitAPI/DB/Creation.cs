// Stand-in for the Revit API (Autodesk.Revit.Creation.Document, Dimension): dimensions are made in a
// view along a line through the references, as elements the view owns.
using System.Collections.Generic;
using System.Linq;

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

        public Curve Curve { get; internal set; }
        public ReferenceArray References { get; internal set; }
        public View View => (View)Document.GetElement(OwnerViewId);
    }
}

namespace Autodesk.Revit.Creation
{
    public class Document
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
            return new DB.Dimension(_document) { OwnerViewId = view.Id, Curve = line, References = copy };
        }
    }
}

// Stand-in for the Revit API (Autodesk.Revit.UI.Selection: Selection, ISelectionFilter,
// ObjectType; Autodesk.Revit.Exceptions.OperationCanceledException): the elements selected in the
// document's window. A test or the example sets the selection; there is no user to pick in the
// model, so every pick ends as when the user presses Esc.
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType
    {
        Nothing,
        Element,
        PointOnElement,
        Edge,
        Face,
        LinkedElement,
        Subelement
    }

    public interface ISelectionFilter
    {
        bool AllowElement(Element elem);

        bool AllowReference(Reference reference, XYZ position);
    }

    public class Selection
    {
        private List<ElementId> _ids = new List<ElementId>();

        public ICollection<ElementId> GetElementIds() => new List<ElementId>(_ids);

        public void SetElementIds(ICollection<ElementId> elementIds) => _ids = new List<ElementId>(elementIds);

        public Reference PickObject(ObjectType objectType) => throw Cancelled();

        public Reference PickObject(ObjectType objectType, string statusPrompt) => throw Cancelled();

        public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt) => throw Cancelled();

        public IList<Reference> PickObjects(ObjectType objectType) => throw Cancelled();

        public IList<Reference> PickObjects(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt) => throw Cancelled();

        public IList<Element> PickElementsByRectangle() => throw Cancelled();

        private static Exceptions.OperationCanceledException Cancelled() =>
            new Exceptions.OperationCanceledException("The user cancelled the pick.");
    }
}

namespace Autodesk.Revit.Exceptions
{
    public class OperationCanceledException : System.OperationCanceledException
    {
        public OperationCanceledException(string message) : base(message) { }
    }
}

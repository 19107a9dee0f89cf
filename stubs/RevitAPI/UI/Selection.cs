// Stand-in for the Revit API (Autodesk.Revit.UI.Selection: Selection, ISelectionFilter, ObjectType;
// Autodesk.Revit.Exceptions.OperationCanceledException): what the user has selected.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType
    {
        Nothing = 0,
        Element = 1,
        PointOnElement = 2,
        Edge = 3,
        Face = 4,
        LinkedElement = 5,
        Subelement = 6
    }

    public interface ISelectionFilter
    {
        bool AllowElement(Element elem);
        bool AllowReference(Reference reference, XYZ position);
    }

    public class Selection
    {
        private List<ElementId> _ids = new List<ElementId>();

        /// <summary>
        /// The elements selected (a test or the example selects them).
        /// </summary>
        public ICollection<ElementId> GetElementIds() => _ids.ToList();

        public void SetElementIds(ICollection<ElementId> elementIds) => _ids = elementIds.ToList();

        /// <summary>
        /// Stand-in: nobody is at the screen to pick, so the picking is cancelled as when the user
        /// presses Esc.
        /// </summary>
        public IList<Reference> PickObjects(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt) =>
            throw new Exceptions.OperationCanceledException("The user cancelled the picking.");

        public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt) =>
            throw new Exceptions.OperationCanceledException("The user cancelled the picking.");
    }
}

namespace Autodesk.Revit.Exceptions
{
    public class OperationCanceledException : System.OperationCanceledException
    {
        public OperationCanceledException(string message) : base(message) { }
    }
}

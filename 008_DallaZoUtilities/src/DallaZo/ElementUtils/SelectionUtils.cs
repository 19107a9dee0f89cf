using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Collections.Generic;
using System.Linq;

namespace DallaZo.ElementUtils
{
    /// <summary>
    /// The user's selection in a document.
    /// </summary>
    public static class SelectionUtils
    {
        public static void ClearSelection(UIDocument uiDoc)
        {
            uiDoc.Selection.SetElementIds(new List<ElementId>());
        }

        public static List<Element> GetSelectionElements(UIDocument uiDoc)
        {
            return uiDoc.Document.GetElements(uiDoc.Selection.GetElementIds());
        }

        /// <summary>
        /// The selected elements the filter allows; when none, those the user picks, or none when
        /// the user cancels.
        /// </summary>
        public static List<Element> GetSelectedElementsOrPrompt(this UIDocument uiDoc, ISelectionFilter filter, string message)
        {
            var elements = GetSelectionElements(uiDoc).Where(filter.AllowElement).ToList();
            if (elements.Any())
            {
                return elements;
            }
            try
            {
                return uiDoc.Selection.PickObjects(ObjectType.Element, filter, message)
                    .Select(x => uiDoc.Document.GetElement(x.ElementId))
                    .ToList();
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return new List<Element>();
            }
        }
    }
}

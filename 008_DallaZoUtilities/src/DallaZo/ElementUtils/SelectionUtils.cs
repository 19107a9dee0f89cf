using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Collections.Generic;
using System.Linq;

namespace DallaZo.ElementUtils
{
    /// <summary>
    /// The elements selected in a document's window, and prompts to pick them in the model. A
    /// pick the user cancels gives nothing.
    /// </summary>
    public static class SelectionUtils
    {
        public static List<Element> GetSelectionElements(UIDocument uiDoc)
        {
            return uiDoc.Selection.GetElementIds()
                .Select(id => uiDoc.Document.GetElement(id))
                .Where(e => e != null)
                .ToList();
        }

        public static List<Element> GetElementsFromSelection(this UIDocument uiDoc)
        {
            return GetSelectionElements(uiDoc);
        }

        /// <summary>
        /// The selected elements the filter allows.
        /// </summary>
        public static List<Element> GetElementsFromSelection(this UIDocument uiDoc, ISelectionFilter filter)
        {
            return GetSelectionElements(uiDoc).Where(filter.AllowElement).ToList();
        }

        /// <summary>
        /// The selected elements of the categories, given by their integer ids.
        /// </summary>
        public static List<Element> GetElementsFromSelection(this UIDocument uiDoc, List<int> categoryIds)
        {
            return GetSelectionElements(uiDoc).Where(e => e.Category != null && categoryIds.Contains(e.Category.Id.IntegerValue)).ToList();
        }

        /// <summary>
        /// The selected elements the filter allows; when there are none, the user picks elements
        /// through the filter, the message shown meanwhile.
        /// </summary>
        public static List<Element> GetSelectedElementsOrPrompt(this UIDocument uiDoc, ISelectionFilter filter, string message)
        {
            List<Element> elements = GetElementsFromSelection(uiDoc, filter);
            if (elements.Count == 0)
            {
                try
                {
                    elements = uiDoc.Selection.PickObjects(ObjectType.Element, filter, message)
                        .Select(r => uiDoc.Document.GetElement(r.ElementId))
                        .Where(e => e != null)
                        .ToList();
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                }
            }
            return elements;
        }

        /// <summary>
        /// The element the user picks through the filter, or null.
        /// </summary>
        public static Element PromptUserToSelectInModel(this UIDocument uiDoc, ObjectType objectType, ISelectionFilter filter, string message)
        {
            try
            {
                return uiDoc.Document.GetElement(uiDoc.Selection.PickObject(objectType, filter, message).ElementId);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return null;
            }
        }

        /// <summary>
        /// The element the user picks, or null.
        /// </summary>
        public static Element PromptUserToSelectInModel(this UIDocument uiDoc, ObjectType objectType, string message)
        {
            try
            {
                return uiDoc.Document.GetElement(uiDoc.Selection.PickObject(objectType, message).ElementId);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return null;
            }
        }

        /// <summary>
        /// Makes the element the whole selection.
        /// </summary>
        public static void SelectElement(this UIDocument uiDoc, Element element)
        {
            uiDoc.Selection.SetElementIds(new List<ElementId> { element.Id });
        }

        public static void ClearSelection(this UIDocument uiDoc)
        {
            uiDoc.Selection.SetElementIds(new List<ElementId>());
        }
    }
}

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
        public static void ClearSelection(this UIDocument uiDoc)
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
            var elements = uiDoc.GetElementsFromSelection(filter);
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
        /// Makes the elements the selection; with clearSelection, the whole selection, else added
        /// to it.
        /// </summary>
        public static void SelectElements(this UIDocument uiDoc, List<Element> elements, bool clearSelection)
        {
            var ids = clearSelection ? new List<ElementId>() : uiDoc.Selection.GetElementIds().ToList();
            ids.AddRange(elements.Select(x => x.Id).Where(x => !ids.Contains(x)));
            uiDoc.Selection.SetElementIds(ids);
        }

        /// <summary>
        /// Makes the element the whole selection.
        /// </summary>
        public static void SelectElement(this UIDocument uiDoc, Element element)
        {
            uiDoc.Selection.SetElementIds(new List<ElementId> { element.Id });
        }
    }
}

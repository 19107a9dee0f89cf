using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace DallaZo.ElementUtils
{
    /// <summary>
    /// Element helpers.
    /// </summary>
    public static class ElementExtensions
    {
        /// <summary>
        /// Gets the element's own (instance) parameter of the name, or null.
        /// </summary>
        public static Parameter GetParameter(this Element element, string name)
        {
            return element.LookupParameter(name);
        }
    
        public static bool IsElementOfCategory(this Element element, BuiltInCategory category)
        {
            return element.Category != null && element.Category.Id.IntegerValue == (int)category;
        }

        /// <summary>
        /// The element as the type, or null when it is not one.
        /// </summary>
        public static T As<T>(this Element element) where T : class
        {
            return element as T;
        }

        /// <summary>
        /// The value of the element's parameter of the name as text, or null when the element or
        /// the parameter is missing.
        /// </summary>
        public static string GetParameterValueString(this Element element, string name)
        {
            Parameter parameter = element?.LookupParameter(name);
            if (parameter == null)
            {
                return null;
            }
            switch (parameter.StorageType)
            {
                case StorageType.String: return parameter.AsString();
                case StorageType.Integer: return parameter.AsInteger().ToString(CultureInfo.InvariantCulture);
                case StorageType.Double: return parameter.AsDouble().ToString(CultureInfo.InvariantCulture);
                case StorageType.ElementId: return parameter.AsElementId().IntegerValue.ToString(CultureInfo.InvariantCulture);
                default: return null;
            }
        }

        /// <summary>
        /// Names the view; throws when another view has the name.
        /// </summary>
        public static void SetViewName(this View view, string name)
        {
            view.Name = name;
        }

        public static string GetViewName(this View view)
        {
            return view.Name;
        }

        /// <summary>
        /// The members of the assembly.
        /// </summary>
        public static List<Element> GetAllAssemblyElements(this AssemblyInstance assembly)
        {
            return assembly.GetMemberIds().Select(id => assembly.Document.GetElement(id)).Where(e => e != null).ToList();
        }

        /// <summary>
        /// The members of the assembly that no other member hosts: a wall, not the doors in it.
        /// </summary>
        public static List<Element> GetMainElementsOfAssembly(this AssemblyInstance assembly)
        {
            List<Element> members = assembly.GetAllAssemblyElements();
            return members.Where(e => !(e is FamilyInstance fi && fi.Host != null && members.Any(m => m.Id == fi.Host.Id))).ToList();
        }

        /// <summary>
        /// Deletes the element of the unique id, if the document has it.
        /// </summary>
        public static void DeleteElement(this Document doc, string uniqueId)
        {
            Element element = doc.GetElement(uniqueId);
            if (element != null)
            {
                doc.Delete(element.Id);
            }
        }

        /// <summary>
        /// The family instances selected that the filter allows; when there are none, those the
        /// user picks with the prompt (none when the user cancels).
        /// </summary>
        public static List<FamilyInstance> GetSelectedFamilyInsatncesOrPrompt(this UIDocument uiDoc, ISelectionFilter filter, string prompt)
        {
            Document doc = uiDoc.Document;
            List<FamilyInstance> selected = uiDoc.Selection.GetElementIds().Select(doc.GetElement)
                .Where(filter.AllowElement).OfType<FamilyInstance>().ToList();
            if (selected.Count > 0)
            {
                return selected;
            }
            try
            {
                return uiDoc.Selection.PickObjects(ObjectType.Element, filter, prompt)
                    .Select(r => doc.GetElement(r.ElementId)).OfType<FamilyInstance>().ToList();
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return new List<FamilyInstance>();
            }
        }
    }
}

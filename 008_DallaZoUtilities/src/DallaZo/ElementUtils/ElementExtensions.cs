using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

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
            return element?.Category != null && element.Category.Id.IntegerValue == (int)category;
        }

        /// <summary>
        /// The element that hosts the element: a family instance's host, an insulation's duct or
        /// pipe; null for others.
        /// </summary>
        public static Element GetHost(this Element element)
        {
            if (element is FamilyInstance familyInstance)
            {
                return familyInstance.Host;
            }
            if (element is InsulationLiningBase insulation)
            {
                return element.Document.GetElement(insulation.HostElementId);
            }
            return null;
        }

        /// <summary>
        /// The elements of the document that the element hosts.
        /// </summary>
        public static List<Element> FindElementsHostetByElement(this Element element, Document doc)
        {
            return new FilteredElementCollector(doc).ToElements()
                .Where(e => e.GetHost()?.Id == element.Id)
                .ToList();
        }

        /// <summary>
        /// For each element the one it is part of in the model: a family instance's outermost
        /// super component (itself when it is not nested), a host object or a part itself. Other
        /// elements (rebar, fabrication parts...) give none.
        /// </summary>
        public static List<T> GetSuperComponents<T>(this List<Element> elements) where T : Element
        {
            var superComponents = new List<T>();
            foreach (Element element in elements)
            {
                Element superComponent = element;
                if (element is FamilyInstance)
                {
                    while ((superComponent as FamilyInstance)?.SuperComponent != null)
                    {
                        superComponent = ((FamilyInstance)superComponent).SuperComponent;
                    }
                }
                else if (!(element is HostObject) && !(element is Part))
                {
                    continue;
                }
                if (superComponent is T t)
                {
                    superComponents.Add(t);
                }
            }
            return superComponents;
        }
    }
}

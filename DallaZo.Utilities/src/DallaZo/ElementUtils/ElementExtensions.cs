using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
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

        /// <summary>
        /// The element's yes/no built-in parameter; false when it has none or no value.
        /// </summary>
        public static bool GetParameterValueAsBooleanNotNullable(this Element element, BuiltInParameter parameter)
        {
            Parameter p = element.get_Parameter(parameter);
            return p != null && p.HasValue && p.AsInteger() == 1;
        }

        /// <summary>
        /// The instance the family instance is nested in, the outermost; itself when it is not
        /// nested.
        /// </summary>
        public static Element GetSuperComponentFromElement(this FamilyInstance instance)
        {
            return new List<Element> { instance }.GetSuperComponents<Element>().FirstOrDefault();
        }

        public static bool IsElementOfCategory(this Element element, BuiltInCategory category)
        {
            return element.Category != null && element.Category.Id.IntegerValue == (int)category;
        }

        /// <summary>
        /// Sets the element's parameter of the name; false when it has none.
        /// </summary>
        public static bool SetParameterValue(this Element element, string name, double value)
        {
            Parameter parameter = element.LookupParameter(name);
            return parameter != null && parameter.Set(value);
        }

        /// <summary>
        /// The text of the element's parameter of the name, or null when it has none.
        /// </summary>
        public static string GetParameterValueString(this Element element, string name)
        {
            return element.LookupParameter(name)?.AsString();
        }

        /// <summary>
        /// The text of the parameter of the name of the element's type, or null.
        /// </summary>
        public static string GetTypeParameterValueString(this Element element, string name)
        {
            return element.Document.GetElement(element.GetTypeId())?.GetParameterValueString(name);
        }

        public static string GetMark(this Element element)
        {
            return element.GetParameterValueString("Mark");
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
        /// The elements the element hosts: family instances, and a duct's or pipe's insulation.
        /// </summary>
        public static List<Element> FindElementsHostetByElement(this Element element, Document doc)
        {
            return new FilteredElementCollector(doc).ToElements()
                .Where(e => e.GetHost()?.Id == element.Id)
                .ToList();
        }

        /// <summary>
        /// The members of the assembly still in the document.
        /// </summary>
        public static List<Element> GetAllAssemblyElements(this AssemblyInstance assembly)
        {
            return assembly.GetMemberIds().Select(assembly.Document.GetElement).ToList();
        }

        /// <summary>
        /// The element as the type, or null when it is not one.
        /// </summary>
        public static T As<T>(this Element element) where T : class
        {
            return element as T;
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
            return uiDoc.GetSelectedElementsOrPrompt(filter, prompt).OfType<FamilyInstance>().ToList();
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
    

        /// <summary>
        /// Gets the element's built-in parameter, or null.
        /// </summary>
        public static Parameter GetParameter(this Element element, BuiltInParameter parameter)
        {
            return element.get_Parameter(parameter);
        }

        /// <summary>
        /// The curve of the element's location, or null when it has none.
        /// </summary>
        public static Curve GetLocationCurveCurveRecalculated(this Element element)
        {
            return (element.Location as LocationCurve)?.Curve;
        }

        /// <summary>
        /// A curtain panel's base line: along the bottom of its box, from one corner to the other.
        /// </summary>
        public static Curve GetPanelLocationCurve(this Element panel)
        {
            BoundingBoxXYZ box = panel.get_BoundingBox(null);
            return box == null ? null : Line.CreateBound(box.Min, new XYZ(box.Max.X, box.Max.Y, box.Min.Z));
        }

        /// <summary>
        /// The point of the element's location, or null when it has none.
        /// </summary>
        public static XYZ GetLocationPointPoint(this Element element)
        {
            return (element.Location as LocationPoint)?.Point;
        }

        /// <summary>
        /// The instance's up direction: its hand direction crossed with its facing direction.
        /// </summary>
        public static XYZ GetFamilyInstanceCrossProduct(this FamilyInstance instance)
        {
            return instance.HandOrientation.CrossProduct(instance.FacingOrientation);
        }

        /// <summary>
        /// Turns the element about the axis by the angle in radians.
        /// </summary>
        public static void RotateElement(this Element element, Line axis, double angle)
        {
            ElementTransformUtils.RotateElement(element.Document, element.Id, axis, angle);
        }
    }
}

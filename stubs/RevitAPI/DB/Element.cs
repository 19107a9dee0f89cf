// Stand-in for the Revit API (Element, Category, Parameter, Location): an element belongs to the
// document it is created in and keeps its parameters itself.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();

        /// <summary>
        /// Stand-in only: Revit creates elements itself; here a test or the example creates them
        /// in the document they belong to.
        /// </summary>
        public Element(Document document)
        {
            Document = document;
            Id = document.Register(this);
        }

        public ElementId Id { get; }
        public Document Document { get; }
        public virtual string Name { get; set; } = "";
        public Category Category { get; set; }
        public Location Location { get; set; }

        public Parameter LookupParameter(string name) =>
            _parameters.TryGetValue(name, out Parameter parameter) ? parameter : null;

        public IEnumerable<Parameter> Parameters => _parameters.Values;

        /// <summary>
        /// Stand-in only: gives the element a parameter with a value, as its family, type or a
        /// shared-parameter binding would in Revit.
        /// </summary>
        public Parameter AddParameter(string name, object value)
        {
            var parameter = new Parameter(name, value);
            _parameters[name] = parameter;
            return parameter;
        }

        internal void CopyParametersFrom(Element other)
        {
            foreach (Parameter parameter in other._parameters.Values)
            {
                AddParameter(parameter.Definition.Name, parameter.Value);
            }
        }

        /// <summary>
        /// False once the element is deleted from its document.
        /// </summary>
        public bool IsValidObject => Document.GetElement(Id) == this;

        /// <summary>
        /// Stand-in: a built-in parameter is the parameter kept under the member's name.
        /// </summary>
        public Parameter get_Parameter(BuiltInParameter parameter) => LookupParameter(parameter.ToString());

        private BoundingBoxXYZ _boundingBox;

        public virtual ElementId GetTypeId() => ElementId.InvalidElementId;

        public virtual BoundingBoxXYZ get_BoundingBox(View view) => _boundingBox ?? GetGeometryBox();

        /// <summary>
        /// Stand-in only: gives an element that has no geometry of its own here the box Revit
        /// would compute from its geometry.
        /// </summary>
        public void SetBoundingBox(BoundingBoxXYZ boundingBox) => _boundingBox = boundingBox;
    }

    public partial class Category
    {
        /// <summary>
        /// Revit's names of the categories not named as their member is.
        /// </summary>
        private static readonly Dictionary<BuiltInCategory, string> Names = new Dictionary<BuiltInCategory, string>
        {
            { BuiltInCategory.OST_GenericAnnotation, "Generic Annotations" }, { BuiltInCategory.OST_GenericModel, "Generic Models" },
            { BuiltInCategory.OST_StructuralFoundation, "Structural Foundations" }, { BuiltInCategory.OST_StructuralFraming, "Structural Framing" },
            { BuiltInCategory.OST_StructuralColumns, "Structural Columns" }, { BuiltInCategory.OST_MEPSpaces, "Spaces" },
            { BuiltInCategory.OST_DuctCurves, "Ducts" }, { BuiltInCategory.OST_PipeCurves, "Pipes" },
            { BuiltInCategory.OST_CableTray, "Cable Trays" }, { BuiltInCategory.OST_Conduit, "Conduits" },
            { BuiltInCategory.OST_FabricationHangers, "MEP Fabrication Hangers" }
        };

        private Category(BuiltInCategory category)
        {
            Id = new ElementId(category);
            Name = Names.TryGetValue(category, out string name) ? name : category.ToString().Replace("OST_", "");
        }

        public static Category GetCategory(Document document, BuiltInCategory category) => new Category(category);

        public ElementId Id { get; }
        public string Name { get; }
        public BuiltInCategory BuiltInCategory => (BuiltInCategory)Id.IntegerValue;

        public override bool Equals(object obj) => obj is Category c && c.Id == Id;
        public override int GetHashCode() => Id.GetHashCode();
    }

    public class Parameter
    {
        private object _value;

        internal Parameter(string name, object value)
        {
            Definition = new Definition(name);
            _value = value;
            StorageType = value is string ? StorageType.String
                : value is int || value is bool ? StorageType.Integer
                : value is double ? StorageType.Double
                : value is ElementId ? StorageType.ElementId
                : StorageType.None;
        }

        internal object Value => _value;
        public Definition Definition { get; }
        public StorageType StorageType { get; }
        public bool HasValue => _value != null;

        public string AsString() => _value as string;
        public string AsValueString() => _value is ElementId id ? id.IntegerValue.ToString() : _value?.ToString();
        public double AsDouble() => Convert.ToDouble(_value ?? 0.0);
        public int AsInteger() => _value is bool b ? (b ? 1 : 0) : Convert.ToInt32(_value ?? 0);
        public ElementId AsElementId() => _value as ElementId ?? ElementId.InvalidElementId;

        public bool Set(string value) { _value = value; return true; }
        public bool Set(double value) { _value = value; return true; }
        public bool Set(int value) { _value = value; return true; }
        public bool Set(ElementId value) { _value = value; return true; }
    }

    public class Definition
    {
        internal Definition(string name) { Name = name; }
        public string Name { get; }
    }

    public abstract class Location
    {
        public abstract bool Move(XYZ translation);
    }

    public class LocationPoint : Location
    {
        public LocationPoint(XYZ point) { Point = point; }
        public XYZ Point { get; set; }

        public override bool Move(XYZ translation)
        {
            Point += translation;
            return true;
        }
    }

    public class LocationCurve : Location
    {
        public LocationCurve(Curve curve) { Curve = curve; }
        public Curve Curve { get; set; }

        internal Wall Wall { get; set; }

        public override bool Move(XYZ translation)
        {
            Curve = Curve.CreateTransformed(Transform.CreateTranslation(translation));
            return true;
        }

        /// <summary>
        /// The walls joined at the end (0 start, 1 end); only walls join here.
        /// </summary>
        public ElementArray get_ElementsAtJoin(int end) => Wall != null ? Wall.GetElementsAtJoin(end) : new ElementArray();
    }

    public partial class FamilyInstance : Element
    {
        public FamilyInstance(Document document) : base(document) { }

        /// <summary>
        /// The space the instance stands in (set by a test or the example, as Revit computes it).
        /// </summary>
        public Mechanical.Space Space { get; set; }

        public FamilySymbol Symbol { get; set; }
        public Element Host { get; set; }

        /// <summary>
        /// The instance this one is nested in (a test sets it, as loading a family does in Revit).
        /// </summary>
        public Element SuperComponent { get; set; }

        public ICollection<ElementId> GetSubComponentIds() =>
            System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(
                Document.Elements, e => (e as FamilyInstance)?.SuperComponent == this), e => e.Id));
        public XYZ FacingOrientation { get; set; } = XYZ.BasisY;

        public override ElementId GetTypeId() => Symbol?.Id ?? ElementId.InvalidElementId;
    }

    public class Reference
    {
        public Reference(Element element) { ElementId = element.Id; }
        public ElementId ElementId { get; }
    }

    public class ReferenceArray : IEnumerable<Reference>
    {
        private readonly List<Reference> _items = new List<Reference>();

        public int Size => _items.Count;
        public void Append(Reference reference) => _items.Add(reference);

        public IEnumerator<Reference> GetEnumerator() => _items.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class FilteredElementCollector : IEnumerable<Element>
    {
        private IEnumerable<Element> _elements;

        public FilteredElementCollector(Document document)
        {
            _elements = document.Elements;
        }

        public FilteredElementCollector OfClass(Type type)
        {
            _elements = System.Linq.Enumerable.Where(_elements, type.IsInstanceOfType);
            return this;
        }

        public FilteredElementCollector OfCategory(BuiltInCategory category)
        {
            _elements = System.Linq.Enumerable.Where(_elements, e => e.Category != null && e.Category.Id.IntegerValue == (int)category);
            return this;
        }

        public FilteredElementCollector WhereElementIsNotElementType()
        {
            _elements = System.Linq.Enumerable.Where(_elements, e => !(e is ElementType));
            return this;
        }

        public FilteredElementCollector WherePasses(ElementFilter filter)
        {
            _elements = System.Linq.Enumerable.Where(_elements, filter.PassesFilter);
            return this;
        }

        public IList<Element> ToElements() => System.Linq.Enumerable.ToList(_elements);

        public IEnumerator<Element> GetEnumerator() => ToElements().GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

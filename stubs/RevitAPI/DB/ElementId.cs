// Stand-in for the Revit API (Autodesk.Revit.DB.ElementId): an element's id, compared by value.
namespace Autodesk.Revit.DB
{
    public class ElementId : System.IEquatable<ElementId>, System.IComparable<ElementId>
    {
        public static ElementId InvalidElementId { get; } = new ElementId(-1);

        public ElementId(int id) { IntegerValue = id; }
        public ElementId(BuiltInCategory category) { IntegerValue = (int)category; }

        public int IntegerValue { get; }

        public bool Equals(ElementId other) => !(other is null) && other.IntegerValue == IntegerValue;
        public override bool Equals(object obj) => Equals(obj as ElementId);
        public override int GetHashCode() => IntegerValue;
        public int CompareTo(ElementId other) => IntegerValue.CompareTo(other.IntegerValue);
        public override string ToString() => IntegerValue.ToString();

        public static bool operator ==(ElementId a, ElementId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ElementId a, ElementId b) => !(a == b);
    }
}

// Stand-in for the Revit API (Wall, WallType, CompoundStructure, WallUtils, ElementArray): walls
// kept in the document; Revit's automatic wall joins are worked out from where the ends lie.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class HostObject : Element
    {
        public HostObject(Document document) : base(document) { }
    }

    public class Wall : HostObject
    {
        private readonly bool[] _joinAllowed = { true, true };
        private double _baseElevation;
        private double _height;

        private Wall(Document document) : base(document)
        {
            Category = Category.GetCategory(document, BuiltInCategory.OST_Walls);
        }

        /// <summary>
        /// The wall stands on the curve's start height plus the offset and rises by the height.
        /// </summary>
        public static Wall Create(Document document, Curve curve, ElementId wallTypeId, ElementId levelId,
            double height, double offset, bool flip, bool structural)
        {
            var wall = new Wall(document)
            {
                WallType = (WallType)document.GetElement(wallTypeId),
                Flipped = flip,
                _height = height,
                _baseElevation = curve.GetEndPoint(0).Z + offset,
            };
            wall.Location = new LocationCurve(curve) { Wall = wall };
            return wall;
        }

        public WallType WallType { get; set; }
        public bool Flipped { get; private set; }
        public double Width => WallType.Width;

        /// <summary>
        /// The exterior side: left of the location line seen from above, right when flipped.
        /// </summary>
        public XYZ Orientation
        {
            get
            {
                Curve curve = ((LocationCurve)Location).Curve;
                XYZ orientation = XYZ.BasisZ.CrossProduct(curve.GetEndPoint(1) - curve.GetEndPoint(0)).Normalize();
                return Flipped ? orientation.Negate() : orientation;
            }
        }

        public override ElementId GetTypeId() => WallType?.Id ?? ElementId.InvalidElementId;

        /// <summary>
        /// The box of the wall's body: the location line widened by half the width on each side,
        /// from the base up by the height.
        /// </summary>
        public override BoundingBoxXYZ get_BoundingBox(View view)
        {
            Curve curve = ((LocationCurve)Location).Curve;
            XYZ side = Orientation * (Width / 2);
            Outline outline = null;
            foreach (XYZ end in new[] { curve.GetEndPoint(0), curve.GetEndPoint(1) })
            {
                foreach (XYZ p in new[] { end + side, end - side })
                {
                    var bottom = new XYZ(p.X, p.Y, _baseElevation);
                    outline = outline ?? new Outline(bottom, bottom);
                    outline.AddPoint(bottom);
                    outline.AddPoint(new XYZ(p.X, p.Y, _baseElevation + _height));
                }
            }
            return new BoundingBoxXYZ { Min = outline.MinimumPoint, Max = outline.MaximumPoint };
        }

        internal void DisallowJoin(int end) => _joinAllowed[end] = false;
        internal bool IsJoinAllowed(int end) => _joinAllowed[end];

        /// <summary>
        /// As Revit joins them: a wall end whose join is allowed joins every other wall whose body
        /// holds the end point in plan and whose height overlaps this wall's.
        /// </summary>
        internal ElementArray GetElementsAtJoin(int end)
        {
            var result = new ElementArray();
            if (!_joinAllowed[end])
            {
                return result;
            }
            XYZ point = Plan(((LocationCurve)Location).Curve.GetEndPoint(end));
            BoundingBoxXYZ box = get_BoundingBox(null);
            foreach (Wall other in Document.Elements.OfType<Wall>().Where(w => w != this))
            {
                Curve curve = ((LocationCurve)other.Location).Curve;
                Line plan = Line.CreateBound(Plan(curve.GetEndPoint(0)), Plan(curve.GetEndPoint(1)));
                BoundingBoxXYZ otherBox = other.get_BoundingBox(null);
                if (plan.Distance(point) <= other.Width / 2 + 1e-6 && box.Min.Z < otherBox.Max.Z && otherBox.Min.Z < box.Max.Z)
                {
                    result.Append(other);
                }
            }
            return result;
        }

        private static XYZ Plan(XYZ p) => new XYZ(p.X, p.Y, 0);
    }

    public enum WallKind
    {
        Basic = 0,
        Curtain = 1
    }

    public class WallType : ElementType
    {
        private CompoundStructure _structure;

        /// <summary>
        /// Stand-in only: Revit makes new types by duplicating existing ones.
        /// </summary>
        public WallType(Document document) : base(document)
        {
            Category = Category.GetCategory(document, BuiltInCategory.OST_Walls);
        }

        public WallKind Kind { get; set; } = WallKind.Basic;
        public double Width => _structure?.GetWidth() ?? 0;

        public CompoundStructure GetCompoundStructure() => _structure;
        public void SetCompoundStructure(CompoundStructure structure) => _structure = structure;
    }

    public enum MaterialFunctionAssignment
    {
        Structure = 1
    }

    /// <summary>
    /// A layer of a compound structure; its function and material play no part here.
    /// </summary>
    public class CompoundStructureLayer
    {
        public CompoundStructureLayer(double width, MaterialFunctionAssignment function, ElementId materialId)
        {
            Width = width;
        }

        public double Width { get; }
    }

    /// <summary>
    /// The layers run from the exterior to the interior; a simple structure has no shell layers,
    /// so all its layers are core.
    /// </summary>
    public class CompoundStructure
    {
        private readonly List<CompoundStructureLayer> _layers;

        private CompoundStructure(IList<CompoundStructureLayer> layers) { _layers = layers.ToList(); }

        public static CompoundStructure CreateSimpleCompoundStructure(IList<CompoundStructureLayer> layers) =>
            new CompoundStructure(layers);

        public double GetLayerWidth(int layerIdx) => _layers[layerIdx].Width;
        public double GetWidth() => _layers.Sum(l => l.Width);
        public int GetFirstCoreLayerIndex() => 0;
        public int GetLastCoreLayerIndex() => _layers.Count - 1;
    }

    public static class WallUtils
    {
        public static void DisallowWallJoinAtEnd(Wall wall, int wallEnd) => wall.DisallowJoin(wallEnd);
        public static bool IsWallJoinAllowedAtEnd(Wall wall, int wallEnd) => wall.IsJoinAllowed(wallEnd);
    }

    public class ElementArray : IEnumerable<Element>
    {
        private readonly List<Element> _items = new List<Element>();

        public void Append(Element element) => _items.Add(element);

        public IEnumerator<Element> GetEnumerator() => _items.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

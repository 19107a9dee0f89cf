// Stand-in for the Revit API (IndependentTag, TagOrientation, Architecture.Room, RoomTag): a tag's
// box in a view lies around its head.
namespace Autodesk.Revit.DB
{
    public enum TagOrientation
    {
        Horizontal = 0,
        Vertical = 1,
        AnyModelDirection = 2
    }

    public class IndependentTag : Element
    {
        /// <summary>
        /// Stand-in only: Revit creates tags itself; here a test places one in a view, its box of
        /// the size given around its head.
        /// </summary>
        public IndependentTag(Document document, View ownerView, Element taggedElement, XYZ head, XYZ size) : base(document)
        {
            OwnerViewId = ownerView.Id;
            TaggedLocalElementId = taggedElement.Id;
            TagHeadPosition = head;
            Size = size;
        }

        public ElementId OwnerViewId { get; }
        public ElementId TaggedLocalElementId { get; }
        public TagOrientation TagOrientation { get; set; } = TagOrientation.Horizontal;
        public XYZ TagHeadPosition { get; set; }
        internal XYZ Size { get; }

        public override BoundingBoxXYZ get_BoundingBox(View view) =>
            new BoundingBoxXYZ { Min = TagHeadPosition - Size / 2, Max = TagHeadPosition + Size / 2 };
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    public class Room : Element
    {
        public Room(Document document) : base(document)
        {
            Category = Category.GetCategory(document, BuiltInCategory.OST_Rooms);
        }
    }

    public class RoomTag : Element
    {
        private readonly XYZ _size;

        /// <summary>
        /// Stand-in only: a room tag at the point, its box of the size given around it.
        /// </summary>
        public RoomTag(Document document, Room room, XYZ point, XYZ size) : base(document)
        {
            Room = room;
            Location = new LocationPoint(point);
            _size = size;
        }

        public Room Room { get; }

        public override BoundingBoxXYZ get_BoundingBox(View view)
        {
            XYZ point = ((LocationPoint)Location).Point;
            return new BoundingBoxXYZ { Min = point - _size / 2, Max = point + _size / 2 };
        }
    }
}

// Stand-in for the Revit API (IndependentTag, TagOrientation, Architecture.Room, RoomTag): a tag is
// owned by its view, and its box lies around its head.
namespace Autodesk.Revit.DB
{
    public enum TagOrientation
    {
        Horizontal = 0,
        Vertical = 1
    }

    public class IndependentTag : Element
    {
        /// <summary>
        /// Stand-in only: Revit creates tags itself; here a test places one in a view, its box of
        /// the size given around its head.
        /// </summary>
        public IndependentTag(Document document, View ownerView, XYZ head, XYZ size) : base(document)
        {
            OwnerViewId = ownerView.Id;
            TagHeadPosition = head;
            Size = size;
        }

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
        public Room(Document document) : base(document) { }
    }

    public class RoomTag : Element
    {
        public RoomTag(Document document) : base(document) { }
    }
}

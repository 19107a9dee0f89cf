// Stand-in for the Revit API (FamilyInstance orientation and work plane flip, Document.Settings
// with its Categories, InstanceVoidCutUtils, JoinGeometryUtils, CutFailureReason): an instance's
// hand and facing directions, the categories by built-in category, and void cuts and joins kept as
// pairs of elements.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Autodesk.Revit.DB
{
    public partial class FamilyInstance
    {
        public XYZ HandOrientation { get; set; } = XYZ.BasisX;

        /// <summary>
        /// Stand-in only: whether the family is hosted by a work plane, so it can be flipped.
        /// </summary>
        public bool CanFlipWorkPlane { get; set; }

        public bool IsWorkPlaneFlipped { get; set; }
    }

    public partial class Document
    {
        public Settings Settings => new Settings(this);
    }

    public class Settings
    {
        internal Settings(Document document) { Categories = new Categories(document); }

        public Categories Categories { get; }
    }

    public class Categories
    {
        private readonly Document _document;

        internal Categories(Document document) { _document = document; }

        public Category get_Item(BuiltInCategory category) => Category.GetCategory(_document, category);
    }

    public enum CutFailureReason
    {
        CutAllowed = 0,
        CutFailureReason_CutExists = 1,
        CutFailureReason_CannotCutElement = 2
    }

    public static class InstanceVoidCutUtils
    {
        private static readonly ConditionalWeakTable<Document, List<KeyValuePair<ElementId, ElementId>>> Cuts =
            new ConditionalWeakTable<Document, List<KeyValuePair<ElementId, ElementId>>>();

        /// <summary>
        /// Host objects (walls, floors, roofs) and family instances can be cut by a void.
        /// </summary>
        public static bool CanBeCutWithVoid(Element element) => element is HostObject || element is FamilyInstance;

        public static void AddInstanceVoidCut(Document document, Element element, Element cuttingInstance)
        {
            if (!CanBeCutWithVoid(element))
            {
                throw new System.ArgumentException("The element cannot be cut with a void.");
            }
            Cuts.GetOrCreateValue(document).Add(new KeyValuePair<ElementId, ElementId>(cuttingInstance.Id, element.Id));
        }

        public static bool InstanceVoidCutExists(Element element, Element cuttingInstance) =>
            Cuts.GetOrCreateValue(element.Document).Contains(new KeyValuePair<ElementId, ElementId>(cuttingInstance.Id, element.Id));
    }

    public static class JoinGeometryUtils
    {
        private static readonly ConditionalWeakTable<Document, List<KeyValuePair<ElementId, ElementId>>> Joins =
            new ConditionalWeakTable<Document, List<KeyValuePair<ElementId, ElementId>>>();

        public static void JoinGeometry(Document document, Element first, Element second)
        {
            if (AreElementsJoined(document, first, second))
            {
                throw new System.ArgumentException("The elements are already joined.");
            }
            Joins.GetOrCreateValue(document).Add(new KeyValuePair<ElementId, ElementId>(first.Id, second.Id));
        }

        public static bool AreElementsJoined(Document document, Element first, Element second) =>
            Joins.GetOrCreateValue(document).Exists(j => (j.Key == first.Id && j.Value == second.Id) || (j.Key == second.Id && j.Value == first.Id));
    }
}

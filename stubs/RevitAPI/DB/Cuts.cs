// Stand-in for the Revit API (SolidSolidCutUtils): the cuts between solids of a document, kept as
// which element cuts which.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Autodesk.Revit.DB
{
    public static class SolidSolidCutUtils
    {
        private static readonly ConditionalWeakTable<Document, List<KeyValuePair<ElementId, ElementId>>> Cuts =
            new ConditionalWeakTable<Document, List<KeyValuePair<ElementId, ElementId>>>();

        private static List<KeyValuePair<ElementId, ElementId>> Of(Document document) => Cuts.GetOrCreateValue(document);

        /// <summary>
        /// As Revit, refuses a cut between two elements that are already cut.
        /// </summary>
        public static void AddCutBetweenSolids(Document document, Element solidToBeCut, Element cuttingSolid)
        {
            if (CutExistsBetweenElements(solidToBeCut, cuttingSolid, out _))
            {
                throw new System.ArgumentException("The elements are already cut.");
            }
            Of(document).Add(new KeyValuePair<ElementId, ElementId>(cuttingSolid.Id, solidToBeCut.Id));
        }

        /// <summary>
        /// Stand-in: elements of one document cut each other unless they are the same element or
        /// already cut.
        /// </summary>
        public static bool CanElementCutElement(Element cuttingElement, Element cutElement, out CutFailureReason reason)
        {
            reason = cuttingElement.Id == cutElement.Id || cuttingElement.Document != cutElement.Document
                ? CutFailureReason.CutFailureReason_CannotCutElement
                : CutExistsBetweenElements(cuttingElement, cutElement, out _) ? CutFailureReason.CutFailureReason_CutExists : CutFailureReason.CutAllowed;
            return reason == CutFailureReason.CutAllowed;
        }

        public static void AddCutBetweenSolids(Document document, Element solidToBeCut, Element cuttingSolid, bool splitFacesOfCuttingSolid) =>
            AddCutBetweenSolids(document, solidToBeCut, cuttingSolid);

        public static void RemoveCutBetweenSolids(Document document, Element first, Element second) =>
            Of(document).RemoveAll(c => (c.Key == first.Id && c.Value == second.Id) || (c.Key == second.Id && c.Value == first.Id));

        public static bool CutExistsBetweenElements(Element first, Element second, out bool firstCutsSecond)
        {
            firstCutsSecond = Of(first.Document).Exists(c => c.Key == first.Id && c.Value == second.Id);
            return firstCutsSecond || Of(first.Document).Exists(c => c.Key == second.Id && c.Value == first.Id);
        }
    }
}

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

        public static void RemoveCutBetweenSolids(Document document, Element first, Element second) =>
            Of(document).RemoveAll(c => (c.Key == first.Id && c.Value == second.Id) || (c.Key == second.Id && c.Value == first.Id));

        public static bool CutExistsBetweenElements(Element first, Element second, out bool firstCutsSecond)
        {
            firstCutsSecond = Of(first.Document).Exists(c => c.Key == first.Id && c.Value == second.Id);
            return firstCutsSecond || Of(first.Document).Exists(c => c.Key == second.Id && c.Value == first.Id);
        }
    }
}

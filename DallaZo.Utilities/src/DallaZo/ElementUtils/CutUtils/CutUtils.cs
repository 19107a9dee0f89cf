using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace DallaZo.ElementUtils.CutUtils
{
    /// <summary>
    /// Cuts between framing members.
    /// </summary>
    public static class CutUtils
    {
        /// <summary>
        /// Makes the cutting beam cut the other, in place of any cut between the two.
        /// </summary>
        public static void CutBeam(FamilyInstance cutting, FamilyInstance cut)
        {
            SolidSolidCutUtils.RemoveCutBetweenSolids(cut.Document, cutting, cut);
            SolidSolidCutUtils.AddCutBetweenSolids(cut.Document, cut, cutting);
        }

        /// <summary>
        /// Removes the cuts between every beam of the first list and every other beam of the second.
        /// </summary>
        public static void UnCutBeamsWithEachOtherList(IEnumerable<FamilyInstance> beams, IEnumerable<FamilyInstance> otherBeams)
        {
            foreach (FamilyInstance beam in beams)
            {
                foreach (FamilyInstance other in otherBeams)
                {
                    if (beam.Id != other.Id)
                    {
                        SolidSolidCutUtils.RemoveCutBetweenSolids(beam.Document, beam, other);
                    }
                }
            }
        }
    }
}

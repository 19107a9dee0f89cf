using Autodesk.Revit.DB;

namespace DallaZo.Revit.InsertExtensions.Model.Hosts
{
    /// <summary>
    /// A fabrication part as a host of MEP details (hangers).
    /// </summary>
    public static class FabricationMepHost
    {
        /// <summary>
        /// Hangers go on straight lengths, not on fittings or hangers.
        /// </summary>
        public static bool IsFabricationPartValidForDetailInsert(FabricationPart fabricationPart)
        {
            return fabricationPart.IsAStraight();
        }
    }
}

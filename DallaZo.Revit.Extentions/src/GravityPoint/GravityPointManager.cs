using Autodesk.Revit.DB;

namespace DallaZo.Revit.Extentions.GravityPoint
{
    /// <summary>
    /// The gravity points the tools place: instances of the gravity point family.
    /// </summary>
    public static class GravityPointManager
    {
        public const string GravityPointFamilyName = "PelreLia Gravity Point";

        public static bool IsElementPelreLiaGravityPoint(this Element element)
        {
            return (element as FamilyInstance)?.Symbol?.FamilyName == GravityPointFamilyName;
        }
    }
}

using Autodesk.Revit.DB;

namespace DallaZo.Revit.Extentions.GravityPoint
{
    /// <summary>
    /// The gravity points the tools place: instances of their own gravity point family.
    /// </summary>
    public static class GravityPointManager
    {
        /// <summary>
        /// The family of the gravity points the tools place.
        /// </summary>
        public const string GravityPointFamilyName = "PelreLia_GravityPoint";

        public static bool IsElementPelreLiaGravityPoint(this Element element)
        {
            return element is FamilyInstance instance && instance.Symbol?.FamilyName == GravityPointFamilyName;
        }
    }
}

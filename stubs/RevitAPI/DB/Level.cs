// Stand-in for the Revit API (Autodesk.Revit.DB.Level): a level at its elevation.
namespace Autodesk.Revit.DB
{
    public class Level : Element
    {
        private Level(Document document, double elevation) : base(document)
        {
            Elevation = elevation;
        }

        public static Level Create(Document document, double elevation) => new Level(document, elevation);

        public double Elevation { get; set; }
    }
}

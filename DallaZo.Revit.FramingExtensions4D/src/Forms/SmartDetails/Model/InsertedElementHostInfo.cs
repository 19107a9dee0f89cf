using System.Globalization;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model
{
    /// <summary>
    /// The host details were inserted on, with where it stood then.
    /// </summary>
    public class InsertedElementHostInfo
    {
        public InsertedElementHostInfo()
        {
        }

        public InsertedElementHostInfo(Element host)
        {
            UId = host.UniqueId;
            HostGeometry = GetHostGeometry(host);
        }

        /// <summary>
        /// The host's unique id.
        /// </summary>
        public string UId { get; set; }

        /// <summary>
        /// The host's location (and extent) when the details were inserted.
        /// </summary>
        public string HostGeometry { get; set; }

        /// <summary>
        /// True when the host was moved or reshaped since its details were inserted, so they must
        /// be inserted again; a record without the host's geometry tells nothing.
        /// </summary>
        public bool IsReinsertNeeded(Element host, UIApplication uiApp)
        {
            return HostGeometry != null && HostGeometry != GetHostGeometry(host);
        }

        private static string GetHostGeometry(Element host)
        {
            string text = "";
            switch (host.Location)
            {
                case LocationCurve curve:
                    text = ToText(curve.Curve.GetEndPoint(0)) + ToText(curve.Curve.GetEndPoint(1));
                    break;
                case LocationPoint point:
                    text = ToText(point.Point);
                    break;
            }
            BoundingBoxXYZ box = host.get_BoundingBox(null);
            return box == null ? text : text + ToText(box.Min) + ToText(box.Max);
        }

        private static string ToText(XYZ point)
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F6},{1:F6},{2:F6})", point.X, point.Y, point.Z);
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ac.Mui;
using Ac.ProgressBar;
using Ac.Revit.Extensions.Forms.GravityPointErrorReport;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using DallaZo.ElementUtils;
using DallaZo.Revit.Extentions.GravityPoint;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;

namespace DallaZo.Revit.SmartDetails.HelperClasses
{
    /// <summary>
    /// A host's gravity point: an instance of the gravity point family at the centre of gravity of
    /// the host and the details inserted on it, recorded in the host's info.
    /// </summary>
    public static class GravityHelperClass
    {
        /// <summary>
        /// Places the gravity point of each element: one it has is moved to where the centre of
        /// gravity now is; one it lacks is inserted (insertGP), or logged as missing (isUpdateGP).
        /// A copied host's record belongs to its original, so the copy starts a record of its own.
        /// Without the gravity point family in the project nothing is placed, isSuccess turns false
        /// and the user is told (logged instead when silent).
        /// </summary>
        public static Result InsertGravityPoint(UIApplication uiApp, ref bool isSuccess, List<Element> elements, bool insertGP, bool isUpdateGP, bool showProgress, bool silent)
        {
            Document doc = uiApp.ActiveUIDocument.Document;
            FamilySymbol symbol = new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .FirstOrDefault(x => x.FamilyName == GravityPointManager.GravityPointFamilyName);
            if (symbol == null)
            {
                isSuccess = false;
                string message = Localization.GetString("messageGravityPointFamilyNotLoaded", "The gravity point family is not loaded in the project.");
                if (silent)
                {
                    GravityPointErrorLoger.LogItems.Add(new AssemblyErrorLogItem { Message = message });
                }
                else
                {
                    MessageBox.Show(message, Localization.GetString("cInsertGravityPoint"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                return Result.Failed;
            }
            if (!symbol.IsActive)
            {
                symbol.Activate();
            }

            if (showProgress)
            {
                Progress.Show(true);
                Progress.SetTitle(Localization.GetString("titleInsertingGravityPoints"));
            }
            int counter = 0;
            foreach (Element element in elements)
            {
                if (showProgress)
                {
                    Progress.SetStatus(string.Format("{0} of {1} " + Localization.GetString("labelGravityPoints") + ".", ++counter, elements.Count));
                }
                SmartDetailHost host = IHInfo.GetPersisteDetailHost(element);
                IHInfo info = host.IsHostInfoIdEqualToHostElementId() ? host.HostInfo : new IHInfo(element);
                XYZ centre = GetCentreOfGravity(element, info);
                if (centre == null)
                {
                    Log(element, "messageGravityPointNotComputed", "The centre of gravity cannot be found.");
                    continue;
                }

                Element point = info.ElementGravityPoint == null ? null : CollectorUtils.GetElement(doc, info.ElementGravityPoint.InsertedGravityPointGuid);
                if (point?.Location is LocationPoint location)
                {
                    location.Point = centre;
                }
                else if (insertGP)
                {
                    point = doc.Create.NewFamilyInstance(centre, symbol, StructuralType.NonStructural);
                    info.ElementGravityPoint = new ElementGravityPoint { InsertedGravityPointGuid = point.UniqueId };
                }
                else
                {
                    if (isUpdateGP)
                    {
                        Log(element, "messageNoGravityPoint", "The element has no gravity point.");
                    }
                    continue;
                }
                info.PersistOn(element);
            }

            if (showProgress && Progress.IsShown)
            {
                Progress.Hide(true);
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// The centres of the boxes of the host and its inserted details, weighted by the boxes'
        /// volumes (averaged when all are flat); null when none has a box.
        /// </summary>
        private static XYZ GetCentreOfGravity(Element host, IHInfo info)
        {
            var boxes = new List<Element> { host }
                .Concat(info.GetAllInsertedConfigurations().SelectMany(x => x.GetInsertedDetails(host.Document)))
                .Select(x => x.get_BoundingBox(null)).Where(x => x != null).ToList();
            if (boxes.Count == 0)
            {
                return null;
            }
            var centres = boxes.Select(x => (x.Min + x.Max) / 2).ToList();
            var volumes = boxes.Select(x => (x.Max.X - x.Min.X) * (x.Max.Y - x.Min.Y) * (x.Max.Z - x.Min.Z)).ToList();
            double total = volumes.Sum();
            return total > 0
                ? centres.Select((c, i) => c * volumes[i]).Aggregate(XYZ.Zero, (a, b) => a + b) / total
                : centres.Aggregate(XYZ.Zero, (a, b) => a + b) / centres.Count;
        }

        private static void Log(Element element, string key, string message)
        {
            GravityPointErrorLoger.LogItems.Add(new AssemblyErrorLogItem { Message = "Id " + element.Id.IntegerValue + ": " + Localization.GetString(key, message) });
        }
    }
}

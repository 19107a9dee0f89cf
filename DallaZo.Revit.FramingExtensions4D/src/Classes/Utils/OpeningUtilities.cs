/*
 * Helpers for opening elements: finding an opening's size and finding the element it cuts.
 * GetWidthAndHeight first takes the size from BeamUtils. Only when both values come back as zero
 * does it fall back to a "d" or "D" parameter used for both sides, grown by "Cut Offset" on each
 * side. GetHostObjectFromOpening reads Host from a FamilyInstance or an Opening.
 */
using System;
using Autodesk.Revit.DB;
using DallaZo.ElementUtils;
using DallaZo.Utilities;
namespace DallaZo.Revit.FramingExtensions4D.Classes.Utils
{
    public static class OpeningUtilities
    {
        public static void GetWidthAndHeight(FamilyInstance oFamilyInstance, ref double width, ref double height)
        {
            // Reset first, so callers get 0 and 0 when no size is found.
            width = 0;
            height = 0;
            try
            {
                BeamUtils.GetWidthAndHeight(oFamilyInstance, ref width, ref height);
                if (DoubleUtilities.IsDoublesEqual(width, 0) && DoubleUtilities.IsDoublesEqual(height, 0))
                {
                    // try to get parameter "d" as with of opening
                    Parameter oParameter = oFamilyInstance.GetParameter("d");
                    if (oParameter != null)
                        if (oParameter.HasValue)
                            if (oParameter.StorageType == StorageType.Double)
                                width = height = oParameter.AsDouble();

                    // Read after "d", so if both parameters hold a double value, "D" wins.
                    oParameter = oFamilyInstance.GetParameter("D");
                    if (oParameter != null)
                        if (oParameter.HasValue)
                            if (oParameter.StorageType == StorageType.Double)
                                width = height = oParameter.AsDouble();

                    Parameter oParameterCutOffset = oFamilyInstance.GetParameter("Cut Offset");
                    if (oParameterCutOffset != null)
                        if (oParameterCutOffset.HasValue)
                            if (oParameterCutOffset.StorageType == StorageType.Double)
                            {
                                // The offset is added on both sides. Example: D = 0.5 and Cut
                                // Offset = 0.1 give width = height = 0.7. If neither d nor D is
                                // found, the result is just twice the offset.
                                width += oParameterCutOffset.AsDouble() * 2;
                                height += oParameterCutOffset.AsDouble() * 2;
                            }
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Returns null when the element is neither a FamilyInstance nor an Opening, or when its
        /// Host is not a HostObject.
        /// </summary>
        public static HostObject GetHostObjectFromOpening(Element opening)
        {
            HostObject host = null;

            if(opening is FamilyInstance)
            {
                host = (opening as FamilyInstance).Host as HostObject;
            }

            if(opening is Opening)
            {
                host = (opening as Opening).Host as HostObject;
            }

            return host;
        }
    }
}

/*
 * Checks whether an element's rotation parameter holds a quarter turn in either direction. It
 * returns false when the parameter is absent or when reading it throws.
 */
using System;
using Autodesk.Revit.DB;
using DallaZo.ElementUtils;
using DallaZo.Utilities;

namespace DallaZo.Revit.SmartDetails.HelperClasses
{
    public class SMDUtils
    {
        public static bool IsEquals90Degrees(Element e)
        {
            try
            {
                Parameter pRorationAngle = ParameterUtilsAc.GetParameter_InstanceOrType(e, BuiltInParameter.INSTANCE_ROTATION_PARAM);

                if (pRorationAngle != null)
                {
                    double rotation = ParameterUtilsAc.GetParameterValueAsDoubleNotNullable(pRorationAngle);

                    // Revit stores angles in radians, so only +π/2 and -π/2 are compared; a value
                    // such as 3π/2 matches neither and gives false.
                    return DoubleUtilities.IsDoublesEqual(rotation, Math.PI/2) || DoubleUtilities.IsDoublesEqual(rotation, -Math.PI / 2);
                }


            }
            catch { }
            return false;
        }
    }
}

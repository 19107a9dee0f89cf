using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace DallaZo.Revit.SmartDetails.HelperClasses
{
    public static class GravityHelperClass
    {
        public static Result InsertGravityPoint(UIApplication uiApp, ref bool isSuccess, List<Element> elements, bool insertGP, bool isUpdateGP, bool showProgress, bool silent)
        {
            throw new NotImplementedException();
        }
    }
}

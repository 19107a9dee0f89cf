using System;
using System.Collections.Generic;
using Autodesk.Revit.UI;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;

namespace DallaZo.Revit.SmartDetails.HelperClasses
{
    public static class UpdateHelperClass
    {
        public enum UpdateMode
        {
            Full,
            OnlyParameters
        }

        public static Result UpdateBySelectedInModel(UIApplication uiApp, bool updateBySaveConfiguration, List<SmartDetailHost> validHosts, List<SmartDetailHost> copiedOrInvalidHosts, UpdateMode updateMode)
        {
            throw new NotImplementedException();
        }

        public static Result UpdateBySelectedInModelByDC(UIApplication uiApp, bool updateBySaveConfiguration, List<SmartDetailHost> validHosts, List<SmartDetailHost> copiedOrInvalidHosts)
        {
            throw new NotImplementedException();
        }

        public static void UpdateCopiedElements(UIApplication uiApp, List<SmartDetailHost> copiedHosts)
        {
            throw new NotImplementedException();
        }

        public static bool UpdateSuccess(UIApplication uiApp, List<SmartDetailHost> hosts, SmartDetailsConfiguration configuration, bool silent, UpdateMode updateMode)
        {
            throw new NotImplementedException();
        }
    }
}

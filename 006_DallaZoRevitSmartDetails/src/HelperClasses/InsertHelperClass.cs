using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.View.SmartDetailsErrorLogItem;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;
using DallaZo.Revit.SmartDetails.MessageManager;

namespace DallaZo.Revit.SmartDetails.HelperClasses
{
    public static class InsertHelperClass
    {
        /// <summary>
        /// The progress message the insertion reports to; Core sets it at the start of each command.
        /// </summary>
        public static IMessageManager ProgressMessageManager { get; set; }

        public static void InsertUpdateDetails(UIApplication uiApp, List<SmartDetailHost> hosts, SmartDetailsConfiguration configuration, bool isUpdate = false, bool showProgress = true, bool sdManegerInsertGp = false)
        {
            throw new NotImplementedException();
        }

        public static void SmartDetailsReportCanceledInserting(UIApplication uiApp, Transaction transaction, List<SmartDetailsErrorLogItem> reports, DialogResult reportResult)
        {
            throw new NotImplementedException();
        }
    }
}

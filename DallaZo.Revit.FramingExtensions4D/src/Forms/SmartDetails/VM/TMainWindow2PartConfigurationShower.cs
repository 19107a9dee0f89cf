using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model.Configurations;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;
using DallaZo.Utilities.SerializationUtils;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM
{
    public static class TMainWindow2PartConfigurationShower
    {
        /// <summary>
        /// Shows the configuration for editing, with the open document's detail types; one without a category takes the first host's. On
        /// OK a configuration edited to insert by (not to update hosts with) is saved in its
        /// category's folder, and, when hosts are given, their
        /// details are inserted (or updated) by it through
        /// ConfigManagerSettings.DetailsInsertUpdateDelegate. With the picked detail's rule given,
        /// only that rule is shown. Returns the window's result.
        /// </summary>
        public static bool? ShowForm(string title, ConfigurationTreeWindowVM viewModel, UIApplication uiApp, string helpUrl, bool isUpdate,
            List<SmartDetailHost> hosts, SmartDetailsConfiguration configuration, bool isMainElementSelected = false, SDRule mainSelectedRule = null)
        {
            if (string.IsNullOrEmpty(viewModel.Configuration.ElementCategory) && hosts != null && hosts.Count > 0)
            {
                viewModel.Configuration.ElementCategory = SmartDetailSupportedCategories.GetCategoryNameFromBuiltInCategory((BuiltInCategory)hosts[0].Host.Category.Id.IntegerValue);
            }

            if (isMainElementSelected && mainSelectedRule != null)
            {
                viewModel.ShowOnlyRule(mainSelectedRule);
            }

            viewModel.FillDetailTypes();
            var window = new ConfigurationTreeWindow(helpUrl) { DataContext = viewModel, Title = title };
            bool? result = window.ShowDialog();
            if (result == true)
            {
                SmartDetailsConfiguration edited = viewModel.Configuration;
                edited.Date = DateTime.Now;
                if (!isUpdate)
                {
                    string folder = Path.Combine(ConfigManagerSettings.GetConfigurationPath(),
                        SmartDetailsGlobalSettings.ConvertFromCategoryDisplayNameToRepositoryFolderName(edited.ElementCategory));
                    Directory.CreateDirectory(folder);
                    Serializer.SerializeXml(edited, Path.Combine(folder, edited.ConfigurationName + ".xml"));
                }

                if (hosts != null && hosts.Count > 0)
                {
                    ConfigManagerSettings.DetailsInsertUpdateDelegate?.Invoke(uiApp, hosts, edited, isUpdate, true, false);
                }
            }
            return result;
        }
    }
}

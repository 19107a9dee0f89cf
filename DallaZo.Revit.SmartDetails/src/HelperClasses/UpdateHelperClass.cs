using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DallaZo.ElementUtils;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model.Configurations;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;
using DallaZo.Revit.SmartDetails.Resources;

namespace DallaZo.Revit.SmartDetails.HelperClasses
{
    /// <summary>
    /// Brings the details inserted on hosts up to date: inserted again by their configurations, or
    /// only their parameters taken from their hosts.
    /// </summary>
    public static class UpdateHelperClass
    {
        public enum UpdateMode
        {
            /// <summary>
            /// The details are inserted again where the host now is.
            /// </summary>
            Full,

            /// <summary>
            /// The details stay; they take the host's values of the parameters bound to them.
            /// </summary>
            OnlyParameters
        }

        /// <summary>
        /// Updates every configuration recorded on the valid hosts: as the host keeps it, or as it
        /// is saved in its folder (updateBySaveConfiguration; one no longer saved is updated as
        /// kept). Copied hosts get their own details first. Gravity points follow their hosts. Ends
        /// with the smart details report.
        /// </summary>
        public static Result UpdateBySelectedInModel(UIApplication uiApp, bool updateBySaveConfiguration, List<SmartDetailHost> validHosts, List<SmartDetailHost> copiedOrInvalidHosts, UpdateMode updateMode)
        {
            UpdateCopiedElements(uiApp, copiedOrInvalidHosts);
            var repository = new CachedSmartDetailsConfigurationSingleRepository(uiApp.ActiveUIDocument.Document);
            foreach (SmartDetailHost host in validHosts)
            {
                foreach (SmartDetailsConfiguration kept in host.HostInfo.GetAllInsertedConfigurations().Select(x => x.SmartDetailsConfiguration).ToList())
                {
                    SmartDetailsConfiguration saved = updateBySaveConfiguration ? repository.Get(kept.ConfigurationName, GetCategoryName(host.Host)) : null;
                    UpdateSuccess(uiApp, new List<SmartDetailHost> { host }, TakeConfiguration(uiApp, host, kept, saved), true, updateMode);
                }
            }
            return FinishUpdate(uiApp, validHosts, updateMode);
        }

        /// <summary>
        /// Updates each valid host by the saved configuration its DC parameter names (the one it
        /// was inserted by when the parameter is empty), which takes the place of the configuration
        /// of that name on the host, else of the first inserted. A name with no saved configuration
        /// is reported.
        /// </summary>
        public static Result UpdateBySelectedInModelByDC(UIApplication uiApp, bool updateBySaveConfiguration, List<SmartDetailHost> validHosts, List<SmartDetailHost> copiedOrInvalidHosts)
        {
            UpdateCopiedElements(uiApp, copiedOrInvalidHosts);
            var repository = new CachedSmartDetailsConfigurationSingleRepository(uiApp.ActiveUIDocument.Document);
            foreach (SmartDetailHost host in validHosts)
            {
                string name = ParameterUtilsAc.GetParameter(host.Host, GLOBAL_DIMENSION_SETTINGS.DC)?.AsString();
                InsertedSmartDetailsByConfig inserted = host.HostInfo.GetAllInsertedConfigurations().Find(x => x.SmartDetailsConfiguration?.ConfigurationName == name)
                    ?? host.HostInfo.GetDefaulInsertedConfig();
                if (inserted == null)
                {
                    continue;
                }
                name = string.IsNullOrEmpty(name) ? inserted.SmartDetailsConfiguration.ConfigurationName : name;
                SmartDetailsConfiguration saved = repository.Get(name, GetCategoryName(host.Host));
                if (saved == null)
                {
                    InsertHelperClass.Log(host.Host, "messageConfigurationNotFound", "No saved configuration has the name " + name + ".");
                    continue;
                }
                UpdateSuccess(uiApp, new List<SmartDetailHost> { host }, TakeConfiguration(uiApp, host, inserted.SmartDetailsConfiguration, saved), true, UpdateMode.Full);
            }
            return FinishUpdate(uiApp, validHosts, UpdateMode.Full);
        }

        /// <summary>
        /// A copied host carries the record of the host it was copied from: the record is dropped
        /// and the copy gets the details (and gravity point) of each configuration recorded there.
        /// Hosts without a record, or with their own, are left.
        /// </summary>
        public static void UpdateCopiedElements(UIApplication uiApp, List<SmartDetailHost> copiedHosts)
        {
            foreach (SmartDetailHost host in copiedHosts?.Where(x => x.HostInfo != null && !x.IsHostInfoIdEqualToHostElementId()).ToList() ?? new List<SmartDetailHost>())
            {
                var configurations = host.HostInfo.GetAllInsertedConfigurations().Select(x => x.SmartDetailsConfiguration).Where(x => x != null).ToList();
                bool hasGravityPoint = host.HostInfo.ElementGravityPoint != null;
                DetailsSelectionUtils.RemoveIHInfoEntity(host);
                configurations.ForEach(x => InsertHelperClass.InsertUpdateDetails(uiApp, new List<SmartDetailHost> { host }, x, true, false, false));
                if (hasGravityPoint)
                {
                    bool isSuccess = true;
                    GravityHelperClass.InsertGravityPoint(uiApp, ref isSuccess, new List<Element> { host.Host }, true, false, false, true);
                }
            }
        }

        /// <summary>
        /// Updates the hosts' details of the configuration: inserted again by it (Full; unless
        /// silent, shown with its report) or given the hosts' parameter values (OnlyParameters).
        /// False when the update failed.
        /// </summary>
        public static bool UpdateSuccess(UIApplication uiApp, List<SmartDetailHost> hosts, SmartDetailsConfiguration configuration, bool silent, UpdateMode updateMode)
        {
            try
            {
                if (updateMode == UpdateMode.Full)
                {
                    InsertHelperClass.InsertUpdateDetails(uiApp, hosts, configuration, true, !silent, false);
                    return true;
                }
                foreach (SmartDetailHost host in hosts)
                {
                    var details = host.HostInfo?.GetInsertedSmartDetailsByConfig(configuration)?.GetInsertedDetails(host.Host.Document) ?? new List<Element>();
                    details.ForEach(x => CopyParametersFromHost(host.Host, x));
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The configuration to update by: the saved one, which takes the record of the kept one
        /// on the host (in its place), or the kept one when none is saved.
        /// </summary>
        private static SmartDetailsConfiguration TakeConfiguration(UIApplication uiApp, SmartDetailHost host, SmartDetailsConfiguration kept, SmartDetailsConfiguration saved)
        {
            if (saved != null && saved.GUID != kept.GUID)
            {
                DeleteHelperClass.DeleteSingleConfigurationDetails(uiApp, host, kept, true);
                host.HostInfo.GetInsertedSmartDetailsByConfig(kept).SmartDetailsConfiguration = saved;
            }
            return saved ?? kept;
        }

        /// <summary>
        /// After a full update the hosts' gravity points move with them; the report ends the
        /// update.
        /// </summary>
        private static Result FinishUpdate(UIApplication uiApp, List<SmartDetailHost> hosts, UpdateMode updateMode)
        {
            var withGravityPoint = hosts.Where(x => x.HostInfo?.ElementGravityPoint != null).Select(x => x.Host).ToList();
            if (updateMode == UpdateMode.Full && withGravityPoint.Count > 0)
            {
                bool isSuccess = true;
                GravityHelperClass.InsertGravityPoint(uiApp, ref isSuccess, withGravityPoint, false, true, false, true);
            }
            InsertHelperClass.ShowReport(uiApp);
            return Result.Succeeded;
        }

        /// <summary>
        /// The detail takes the host's values of the shared parameters bound to the detail's
        /// category, but for those that tell which configuration inserted what and when.
        /// </summary>
        private static void CopyParametersFromHost(Element host, Element detail)
        {
            var excluded = new[] { GLOBAL_DIMENSION_SETTINGS.DC, GLOBAL_DIMENSION_SETTINGS.DETAILS_CREATED, GLOBAL_DIMENSION_SETTINGS.SDConfiguration, GLOBAL_DIMENSION_SETTINGS.PDConfiguration };
            DefinitionBindingMapIterator iterator = detail.Document.ParameterBindings.ForwardIterator();
            while (iterator.MoveNext())
            {
                Parameter from = host.LookupParameter(iterator.Key.Name);
                Parameter to = detail.LookupParameter(iterator.Key.Name);
                if (from == null || to == null || excluded.Contains(iterator.Key.Name)
                    || !((iterator.Current as ElementBinding)?.Categories.Contains(detail.Category) ?? false))
                {
                    continue;
                }
                switch (ParameterUtilsAc.GetParameterValue(from))
                {
                    case string text:
                        to.Set(text);
                        break;
                    case double number:
                        to.Set(number);
                        break;
                    case int integer:
                        to.Set(integer);
                        break;
                    case ElementId id:
                        to.Set(id);
                        break;
                }
            }
        }

        private static string GetCategoryName(Element host)
        {
            return SmartDetailSupportedCategories.GetCategoryNameFromBuiltInCategory((BuiltInCategory)host.Category.Id.IntegerValue);
        }
    }
}

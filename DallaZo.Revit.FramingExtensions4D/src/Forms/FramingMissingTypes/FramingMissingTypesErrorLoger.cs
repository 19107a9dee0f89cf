using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autodesk.Revit.DB;
using DallaZo.Repository.Configuration.Interfaces;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using DallaZo.Revit.FramingExtensions4D.Controls.StructuralFramingTypes;

namespace DallaZo.Revit.FramingExtensions4D.Forms.FramingMissingTypes
{
    /// <summary>
    /// Collects the framing types that a configuration names and the project lacks, for the report.
    /// </summary>
    public static class FramingMissingTypesErrorLoger
    {
        public static List<AssemblyErrorLogItemFraming> LogItems { get; set; } = new List<AssemblyErrorLogItemFraming>();

        /// <summary>
        /// Logs, under the configuration's GUID, each of its types the project lacks; true when
        /// none is missing.
        /// </summary>
        public static bool LogMissingTypes(IXmlConfigurationBase configuration, IEnumerable<CommonTypeInfoBase> types, BeamTypesCahce projectTypes, Document doc)
        {
            BeamTypesCahce lookup = projectTypes ?? new BeamTypesCahce();
            List<CommonTypeInfoBase> missing = types.Where(t => t != null && lookup.Find(t, doc) == null).ToList();
            LogItems.AddRange(missing.Select(t => new AssemblyErrorLogItemFraming
            {
                FramingUid = configuration.GUID,
                TypeInfo = t,
                Message = string.Format(FramingLocalizationUtils.GetString("messageFramingTypeMissing", "{0}: {1} is not in the project ({2})."),
                    t.TypeFamilyName, t.TypeName, configuration.ConfigurationName),
            }));
            return missing.Count == 0;
        }

        /// <summary>
        /// The reports open: kept apart so that the log runs without loading a window.
        /// </summary>
        private static class OpenReports
        {
            public static FramingMissingTypesReportWindow Frame;
            public static FramingMissingTypesReportWindow Opening;
        }

        public static void CloseForm()
        {
            OpenReports.Frame?.Close();
            OpenReports.Frame = null;
        }

        public static void CloseFormOpeningConfigurations()
        {
            OpenReports.Opening?.Close();
            OpenReports.Opening = null;
        }

        /// <summary>
        /// A new report for the framing configuration, in front of the configuration window; a
        /// details configuration's report cannot build types, only load families.
        /// </summary>
        public static FramingMissingTypesReportWindow GetForm(string configurationName, MainWindow owner, bool details = false)
        {
            CloseForm();
            OpenReports.Frame = NewReport(configurationName, owner);
            if (details)
            {
                OpenReports.Frame.buttonBuildTypes.Visibility = Visibility.Collapsed;
            }
            return OpenReports.Frame;
        }

        public static FramingMissingTypesReportWindow GetFormOpeningConfigurations(string configurationName, MainWindow owner)
        {
            CloseFormOpeningConfigurations();
            OpenReports.Opening = NewReport(configurationName, owner);
            return OpenReports.Opening;
        }

        /// <summary>
        /// Shows the report of LogItems until it is closed; Check again runs the recheck.
        /// </summary>
        public static void ShowReportFraming(MainWindow owner, string configurationName, Action recheck, FramingMissingTypesReportWindow dialog)
        {
            var viewModel = new FramingMissingTypesLogerVm(LogItems) { ProjectName = configurationName };
            dialog.DataContext = viewModel;
            dialog.listBoxLogItems.ItemsSource = viewModel.LogItems;
            dialog.buttonCheckAgain.Click += (s, e) => recheck();
            dialog.ShowDialog();
        }

        private static FramingMissingTypesReportWindow NewReport(string configurationName, MainWindow owner)
        {
            return new FramingMissingTypesReportWindow
            {
                Owner = owner,
                Title = string.Format(FramingLocalizationUtils.GetString("captionFramingTypesMissing", "Types missing: {0}"), configurationName),
            };
        }
    }
}

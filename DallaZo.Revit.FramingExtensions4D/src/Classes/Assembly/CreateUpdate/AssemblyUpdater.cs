/*
 * Updates framing assemblies one by one. It either takes a given list or collects the assemblies
 * from the selected hosts, sorted by level and id. A cancellable progress bar reports the current
 * assembly. The error logger is reset before the loop and its report is shown in the finally
 * block, so collected errors appear on every exit path. Each assembly's FrameAssemblyUpdater runs
 * in its own try block, so one failure does not stop the rest. The trigger entry point wraps a
 * single update in a transaction of its own.
 */
using System;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;
using DallaZo.Revit.Extentions.Utilities;
using DallaZo.ElementUtils;
using DallaZo.Revit.FramingExtensions4D.Forms.AssemblyErrorReport;
using DallaZo.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using Ac.ProgressBar;
using DallaZo.Revit.FramingExtensions4D.Classes.StartUp;
using DallaZo.Revit.FramingDimensioning.DataAccess.Repositories;
using DallaZo.Revit.FramingExtensions4D.Classes.Selection;
using DallaZo.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate.GenericModelStackAssembly;
using DallaZo.Revit.FramingExtensions4D.Classes.Framing.Update;
using DallaZo.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate.MultiHostAssembly.Persistance;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate
{
    public class AssemblyUpdater
    {
        private readonly UIApplication _uiApp;
        private FrameAssemblyType _frameAssemblyType;
        private readonly ISmartTags _taggingManager;
        private Transaction _tr;
        private readonly ISmartDimensionsAvailableParameterFilters _documentParametersProvider;

        /// <summary>
        /// Chains to the two-argument constructor, which leaves the tagging manager null. That null
        /// is then passed on to every FrameAssemblyUpdater.
        /// </summary>
        public AssemblyUpdater(UIApplication uiApp, FrameAssemblyType frameAssemblyType, ISmartTags taggingManager)
            : this(uiApp, frameAssemblyType)
        {
            _taggingManager = taggingManager;
        }

        public AssemblyUpdater(UIApplication uiApp, FrameAssemblyType frameAssemblyType)
        {
            _frameAssemblyType = frameAssemblyType;
            _uiApp = uiApp;
            // The parameter-filter provider is built once from the active document and shared by
            // all assemblies updated by this instance.
            _documentParametersProvider =
                SmartDimensionsAvailableParametersProvider.Create(_uiApp.ActiveUIDocument.Document);
        }

        /// <summary>
        /// Returns Succeeded when the list is null or empty. Returns Cancelled when the user stops;
        /// this is checked only after an assembly finishes. Returns Failed only when an exception
        /// escapes outside the per-assembly try block.
        /// </summary>
        public Result UpdateAssembly(List<MultiHostAssemblyInstanceInfo> assemblies)
        {
            try
            {
                if (assemblies != null && assemblies.Count > 0)
                {
                    Progress.Show(FramingLocalizationUtils.GetString("messageUpdatingAssemblySheet"), true);
                    Progress.ShowCancelButton();

                    // Counts only entries that have an assembly. With three entries where the
                    // second is null, the status reads 1 of 3 and then 2 of 3.
                    int assemblyNumber = 0;
                    DallaZo.Revit.FramingExtensions4D.Forms.AssemblyErrorReport.AssemblyErrorLoger.Init();

                    // One configuration system is created and reused for every assembly in the
                    // run.
                    var configManager = new FrameAssemblyConfigurationSystem(_uiApp.ActiveUIDocument.Document);
                    foreach (MultiHostAssemblyInstanceInfo assemblyInfo in assemblies)
                    {
                        if (assemblyInfo.Assembly != null)
                        {
                            Progress.SetStatus(string.Format(
                                FramingLocalizationUtils.GetString("messageUpdatingMultipleAssemblySheet"), ++assemblyNumber,
                                assemblies.Count));
                            Progress.SetTitle(
                                string.Format(
                                    FramingLocalizationUtils.GetString("messageUpdatingMultipleAssemblySheet"), assemblyNumber,
                                    assemblies.Count) + ". " + string.Format(
                                    FramingLocalizationUtils.GetString("globalMessageWallMark"),
                                    assemblyInfo.Assembly.Name));
                            try
                            {
                                new FrameAssemblyUpdater(assemblyInfo, _uiApp, configManager, _documentParametersProvider, _taggingManager).Update();
                            }
                            catch
                            {
                            }
                        }

                        // The cancel check also runs for entries without an assembly, so the user
                        // can stop at any step.
                        if (Progress.IsShown && Progress.WasTerminatedByUser)
                            return Result.Cancelled;
                    }
                }
            }
            catch
            {
                return Result.Failed;
            }
            finally
            {
                // The finally block also runs on the Cancelled and Failed returns, so the progress
                // bar closes and the error report shows in each case.
                if (Progress.IsShown)
                {
                    Progress.Hide(true);
                }

                AssemblyErrorLoger.ShowReportIfHasAnyItems();
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// Any exception while collecting, sorting or clearing the selection is swallowed. If it
        /// happens before the first assignment, the list stays null and the overload below returns
        /// Succeeded without doing any work.
        /// </summary>
        public Result UpdateAssembly()
        {
            List<MultiHostAssemblyInstanceInfo> assemblyInfo = null;

            try
            {
                assemblyInfo = FramedHostObjectSelectionManager.GetAssembliesFromHosts(
                    _uiApp.ActiveUIDocument.Document, _uiApp.ActiveUIDocument, _frameAssemblyType,
                    null, new GenericStackAssembly());

                assemblyInfo = FramingExtensions4D.Classes.Selection.SortUtilities.SortByLevelAndId(assemblyInfo);

                ElementUtils.SelectionUtils.ClearSelection(_uiApp.ActiveUIDocument);
            }
            catch
            {
            }

            return this.UpdateAssembly(assemblyInfo);
        }


        /// <summary>
        /// Uses the Frame assembly type and no tagging manager. The transaction is committed
        /// whatever result the update returns, including Cancelled and Failed, so changes made
        /// before stopping are kept.
        /// </summary>
        public static Result UpdateAssemblyFromTrigger(MultiHostAssemblyInstanceInfo asssembly, UIApplication uiApp)
        {
            var tr = TransactionUtilities.Start(uiApp.ActiveUIDocument.Document, "Framing Assembly",
                FramingStartupUtils.InitFailureHandlingOptions);

            var result = new AssemblyUpdater(uiApp, FrameAssemblyType.Frame).UpdateAssembly(
                new List<MultiHostAssemblyInstanceInfo>() { asssembly });

            TransactionUtilities.Commit(tr);

            return result;
        }
    }
}

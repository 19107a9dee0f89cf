/*
 * Deletes the views generated for walls with frames that are not in an assembly, behind a progress
 * window the user can cancel. The static entry point gets the frame hosts from the UI document
 * and, only when it finds any, builds a deleter and runs Delete. Delete asks the base class for
 * each host's views and removes them from the document. Any exception in either method turns into
 * Result.Failed.
 */
using System.Collections.Generic;
using System.Linq;
using DallaZo.Revit.FramingExtensions4D.Classes.Assembly.Utils;
using DallaZo.Revit.FramingExtensions4D.Classes.Selection;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DallaZo.ElementUtils;
using Ac.ProgressBar;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly
{
    /// <summary>
    /// Stuff related to deleting Assembly Views
    /// </summary>
    public class DetailViewMakeshiftAssemblyDeleter : DetailViewMakeshiftAssemblyControllerBase
    {
        public DetailViewMakeshiftAssemblyDeleter(UIDocument uiDoc) : base(uiDoc)
        {
        }

        /// <summary>
        /// Deletes the views of the frame hosts found in the document
        /// </summary>
        /// <param name="uiDoc"></param>
        /// <returns></returns>
        public static Result PromptToDeleteMakeshiftAssembly(UIDocument uiDoc)
        {
            try
            {
                var frameHosts = DetailViewMakeshiftAssemblyUtils.GetFrameHosts(uiDoc);

                // With no frame hosts nothing is deleted and the method falls through to
                // Succeeded.
                if (frameHosts.Any())
                {
                    var deleter = new DetailViewMakeshiftAssemblyDeleter(uiDoc);
                    return deleter.Delete(frameHosts);
                }
            }
            catch
            {
                return Result.Failed;
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// Deletes the Assembly Views in this Document
        /// </summary>
        /// <param name="frameHosts"></param>
        /// <returns></returns>
        public Result Delete(List<WallAndFrames> frameHosts)
        {
            try
            {
                Progress.Show(FramingLocalizationUtils.GetString("messageDeletingViews", ""), true);
                Progress.ShowCancelButton();

                // The counter is pre-incremented in the status text, so the first of three hosts
                // shows as 1 of 3.
                var index = 0;
                foreach (var hostAndFrames in frameHosts)
                {
                    // Cancellation is checked before each host, so views already deleted stay
                    // deleted and the remaining hosts are skipped. The finally block still runs on
                    // this return.
                    if (Progress.IsShown && Progress.WasTerminatedByUser)
                    {
                        return Result.Cancelled;
                    }

                    //	Update Progress
                    Progress.SetStatus(string.Format(FramingLocalizationUtils.GetString("messageDeletingMultipleSectionViews", ""), ++index, frameHosts.Count));

                    Progress.SetTitle(FramingLocalizationUtils.GetString("messageDeletingViews", "") + ". " + string.Format(FramingLocalizationUtils.GetString("globalMessagElementMark", ""), hostAndFrames.FrameHost.DirectFrameHost.GetMark()));

                    var host = hostAndFrames.FrameHost;

                    var hostViews = GetAllViewsOfHost(host.DirectFrameHost, true);

                    // Views are deleted one host at a time, inside the loop, rather than collected
                    // and deleted in a single call.
                    DocumentUtils.Delete(hostViews, UiDoc.Document);
                }
            }
            catch
            {
                return Result.Failed;
            }
            finally
            {
                // This runs on success, cancel and failure alike, and closes the progress window
                // only if it is still open.
                if (Progress.IsShown)
                {
                    Progress.Hide(true);
                }
            }

            return Result.Succeeded;
        }
    }
}

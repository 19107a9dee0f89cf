/*
 * Runs detail insertion for a list of hosts and saves window placement. Before insertion,
 * InvokeDetailInsertion removes stored host info whose recorded unique id no longer matches its
 * host element, then hands the list to InsertHelperClass.InsertUpdateDetails. The closing handler
 * saves a window's size and position to a settings file.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using DallaZo.Revit.SmartDetails.Resources;
using Window = System.Windows.Window;
using System.Windows.Threading;
using DallaZo.Common.UI;

namespace DallaZo.Revit.SmartDetails.HelperClasses
{
    public static class UIHelperClass
    {
        /// <summary>
        /// Always returns null; the result of the insertion is only its effect on the document.
        /// </summary>
        public static FamilyInstance InvokeDetailInsertion(UIApplication uiApp, List<SmartDetailHost> elementsForDetailsInsertion, SmartDetailsConfiguration configuration, bool isUpdate = false,bool showProgress=true, bool sdManegerInsertGp = false)
        {
            foreach (var host in elementsForDetailsInsertion)
            {
               if(host.HostInfo!=null)
               {
                     // Stored info whose UId differs from the host's current UniqueId belongs to
                     // another element, so it is removed before insertion rather than reused.
                     if (host.Host.UniqueId != host.HostInfo?.HostInfo.UId)
                     {
                         DetailsSelectionUtils.RemoveIHInfoEntity(host);
                     }
               }
            }
            
            InsertHelperClass.InsertUpdateDetails(uiApp, elementsForDetailsInsertion, configuration, isUpdate,showProgress,sdManegerInsertGp);
            return null;
        }

        /// <summary>
        /// Meant as a Closing handler. The sender is cast to a WPF Window, and any cast or save
        /// failure is swallowed. The close is never cancelled.
        /// </summary>
        public static void form_configurePathsClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                Window wnd = (Window)sender;
                ConfigurableWindowSettings wndSettings = new ConfigurableWindowSettings();
                wndSettings.WindowSize = new System.Windows.Size(wnd.Width, wnd.Height);
                wndSettings.WindowLocation = new System.Windows.Point(wnd.Left, wnd.Top);
                // The settings go to a fixed file name, so every window using this handler shares
                // one saved size and position.
                wndSettings.Pesisit("ConfigurePathsWindowSettings.xml");

            }
            catch
            {

            }
        }
    }
}

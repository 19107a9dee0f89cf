using System;
using System.Text;
using Ac.Gui;
using Ac.Mui;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
    /// <summary>
    /// Fourth detail-priority tab for line-based side faces. It differs from its siblings only in
    /// TAG and the title number.
    /// </summary>
    public class LineSideFacesTab4 : MouseMoveChangeImageTabBase
    {
        /// <summary>
        /// Releases a GDI object such as an HBITMAP from System.Drawing's GetHbitmap, which the
        /// garbage collector never frees.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        public LineSideFacesTab4()
        {
            TAG = "LineSideFacesTab4";
            // The localization key falls back to the English "Detail Priority" text. The number is
            // appended after lookup, so translations never include it.
            DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority" ) + " 4";

            TabInnerImage = $"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\\Forms\\SmartDetails\\Resources\\Images\\Tabs\\"
                            +
                            LocalizedFileNameProvider.GetLocalizedFileName("LineBasedSideFacesTree_Tab1_2D_X.png");



        }

        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }
    }
}

/*
 * Defines four tab view models for the line-based top/bottom faces tree. Each derives from
 * MouseMoveChangeImageTabBase, and its constructor only fills in base-class state: a TAG string, a
 * tab image URI and, for tabs 2 to 4, a localized detail-priority title. All four point
 * TabInnerImage at the same localized image file, so they differ only in TAG and the title number.
 */
using System;
using System.Text;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM;
using Ac.Gui;


namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
    /// <summary>
    /// This is the base tab of the set; it assigns no DisplayName, so its title is whatever the
    /// base class holds.
    /// </summary>
    public class LineTopBottomBasedTab : MouseMoveChangeImageTabBase
    {
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        public LineTopBottomBasedTab()
        {
            // Each class gets its own TAG string, equal to its class name in this file; TAG is
            // what tells the four tabs apart, since they share one image.
            TAG = "LineTopBottomBasedTab";

            // Builds a WPF pack URI into this assembly's resources: a fixed folder prefix ending
            // in Tabs\ (each doubled backslash is a C# escape for one), followed by the file name
            // after LocalizedFileNameProvider maps it to a localized variant.
            TabInnerImage = $"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\\Forms\\SmartDetails\\Resources\\Images\\Tabs\\"
                            +
                            LocalizedFileNameProvider.GetLocalizedFileName("LineBasedTopBottomFacesTree_Tab1_2D_X.png");
        }


        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }
    }
    

    
    public class LineTopBottomBasedTab2 : MouseMoveChangeImageTabBase
    {
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        public LineTopBottomBasedTab2()
        {
            TAG = "LineTopBottomBasedTab2";
            // Looks up the localized detail-priority label by key, passing a default text
            // alongside, then appends a space and the priority number; with the default text this
            // reads "Detail Priority 2".
            DisplayName = Ac.Mui.Localization.GetString("labelDetailPriority", "Detail Priority" ) + " 2";


            TabInnerImage = $"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\\Forms\\SmartDetails\\Resources\\Images\\Tabs\\"
                            +
                            LocalizedFileNameProvider.GetLocalizedFileName("LineBasedTopBottomFacesTree_Tab1_2D_X.png");
        }

        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }
    }
    


    
    public class LineTopBottomBasedTab3 : MouseMoveChangeImageTabBase
    {
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        public LineTopBottomBasedTab3()
        {
            TAG = "LineTopBottomBasedTab3";
            // Follows the same pattern as tab 2; only the appended number changes, here to 3.
            DisplayName = Ac.Mui.Localization.GetString("labelDetailPriority", "Detail Priority" ) + " 3";

            TabInnerImage = $"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\\Forms\\SmartDetails\\Resources\\Images\\Tabs\\"
                            +
                            LocalizedFileNameProvider.GetLocalizedFileName("LineBasedTopBottomFacesTree_Tab1_2D_X.png");
        }

        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }
    }
    

    
    public class LineTopBottomBasedTab4 : MouseMoveChangeImageTabBase
    {
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        public LineTopBottomBasedTab4()
        {
            TAG = "LineTopBottomBasedTab4";
            // Follows the same pattern as tabs 2 and 3, with the number 4.
            DisplayName = Ac.Mui.Localization.GetString("labelDetailPriority", "Detail Priority" )+ " 4";

            TabInnerImage = $"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\\Forms\\SmartDetails\\Resources\\Images\\Tabs\\"
                            +
                            LocalizedFileNameProvider.GetLocalizedFileName("LineBasedTopBottomFacesTree_Tab1_2D_X.png");
        }

        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }
    }
    
}

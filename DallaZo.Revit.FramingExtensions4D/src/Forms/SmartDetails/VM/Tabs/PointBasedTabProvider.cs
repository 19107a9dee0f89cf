/*
 * Defines four tab view models for the point-based top/bottom faces tree, built the same way as
 * the line-based tabs. Each constructor sets only base-class state inherited from
 * MouseMoveChangeImageTabBase. The first tab gets the TAG "PointBased" and no title of its own,
 * while PointBasedTab2 to PointBasedTab4 add a localized detail-priority title ending in their
 * number. Every tab uses the same localized point image, so TAG and the number are all that set
 * them apart.
 */
using System;
using System.Text;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM;
using Ac.Gui;
using Ac.Mui;


namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
    /// <summary>
    /// The class name and TAG differ here: the TAG is "PointBased", not "PointBasedTabProvider", so
    /// code that matches on TAG sees the shorter string.
    /// </summary>
    public class PointBasedTabProvider : MouseMoveChangeImageTabBase
    {
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        public PointBasedTabProvider()
        {
            TAG = "PointBased";

            // Resolves to the shared Tabs resource folder plus the localized variant of the point
            // image name; all four classes produce this same value.
            TabInnerImage = $"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\\Forms\\SmartDetails\\Resources\\Images\\Tabs\\"
                            +
                            LocalizedFileNameProvider.GetLocalizedFileName("PointTopBottomFacesTree_Tab1_2D_X.png");


        }

        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }
    }
    
    public class PointBasedTab2 : MouseMoveChangeImageTabBase
    {
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        public PointBasedTab2()
        {
            TAG = "PointBasedTab2";

            // Here Localization is resolved through the Ac.Mui using directive; it is the same
            // lookup the line-based tabs call by its full name. The result is the label, a space
            // and 2.
            DisplayName = Localization.GetString( "labelDetailPriority", "Detail Priority" ) + " 2";

            TabInnerImage = $"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\\Forms\\SmartDetails\\Resources\\Images\\Tabs\\"
                            +
                            LocalizedFileNameProvider.GetLocalizedFileName("PointTopBottomFacesTree_Tab1_2D_X.png");


        }

        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }
    }
    
    public class PointBasedTab3 : MouseMoveChangeImageTabBase
    {
       [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        public PointBasedTab3()
        {
            TAG = "PointBasedTab3";
            // This tab repeats the tab 2 title pattern, with 3 appended.
            DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " 3";

            TabInnerImage = $"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\\Forms\\SmartDetails\\Resources\\Images\\Tabs\\"
                            +
                            LocalizedFileNameProvider.GetLocalizedFileName("PointTopBottomFacesTree_Tab1_2D_X.png");


        }

        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }
    }
    
    public class PointBasedTab4 : MouseMoveChangeImageTabBase
    {
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        public PointBasedTab4()
        {
            TAG = "PointBasedTab4";
            // This tab repeats the same title pattern, with 4 appended.
            DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority" ) + " 4";

            TabInnerImage = $"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\\Forms\\SmartDetails\\Resources\\Images\\Tabs\\"
                            +
                            LocalizedFileNameProvider.GetLocalizedFileName("PointTopBottomFacesTree_Tab1_2D_X.png");


        }

        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }
    }
}

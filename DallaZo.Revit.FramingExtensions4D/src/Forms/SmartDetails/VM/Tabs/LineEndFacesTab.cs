/*
 * Defines the line-based end-face detail tab and three copies of it for detail priorities 2 to 4,
 * all built on MouseMoveChangeImageTabBase. Each constructor sets the tab's TAG to its own class
 * name and points TabInnerImage at the same localized end-faces tree image packed in the add-in
 * assembly. Only the copies also set DisplayName, to a numbered priority label. The classes share
 * no state with one another, and each carries its own binding to the GDI DeleteObject function.
 */
using System.Runtime.InteropServices;
using System.Windows.Interop;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using Ac.Mui;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
    /// <summary>
    /// Line Based End Face detail type tab
    /// </summary>
    public class LineEndFacesTab : MouseMoveChangeImageTabBase
    {
        /// <summary>
        /// Binds to the Win32 GDI DeleteObject function, which releases a GDI handle such as a
        /// bitmap and returns false when the handle is not valid or is still selected into a device
        /// context.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        public static extern bool DeleteObject(nint hObject);

        /// <summary>
        /// Sets no DisplayName, unlike the numbered copies below.
        /// </summary>
        public LineEndFacesTab()
        {
            TAG = nameof(LineEndFacesTab);

            // Builds a pack URI into this assembly's embedded resources. Only the file name goes
            // through LocalizedFileNameProvider, so the folder part of the path stays fixed
            // whatever the language.
            TabInnerImage = "pack://application:,,,/DallaZo.Revit.FramingExtensions4D;" +
                "component\\Forms\\SmartDetails\\Resources\\Images\\Tabs\\" +
                LocalizedFileNameProvider.GetLocalizedFileName("LineBasedEndFacesTree_Tab1_2D_X.png");
        }

        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }
    }

    // End Faces tabs instance copy 2-4

    public class LineEndFacesTab2 : MouseMoveChangeImageTabBase
    {
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        public static extern bool DeleteObject(nint hObject);

        public LineEndFacesTab2()
        {
            TAG = nameof(LineEndFacesTab2);
            // Appends a space and the priority number to the localized label, so a lookup
            // returning "Detail Priority" yields "Detail Priority 2".
            DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " " + 2;

            TabInnerImage = "pack://application:,,,/DallaZo.Revit.FramingExtensions4D;" +
                "component\\Forms\\SmartDetails\\Resources\\Images\\Tabs\\" +
                LocalizedFileNameProvider.GetLocalizedFileName("LineBasedEndFacesTree_Tab1_2D_X.png");
        }

        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }
    }

    public class LineEndFacesTab3 : MouseMoveChangeImageTabBase
    {
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        public static extern bool DeleteObject(nint hObject);

        public LineEndFacesTab3()
        {
            TAG = nameof(LineEndFacesTab3);
            DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " " + 3;

            TabInnerImage = "pack://application:,,,/DallaZo.Revit.FramingExtensions4D;" +
                "component\\Forms\\SmartDetails\\Resources\\Images\\Tabs\\" +
                LocalizedFileNameProvider.GetLocalizedFileName("LineBasedEndFacesTree_Tab1_2D_X.png");
        }

        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }
    }

    public class LineEndFacesTab4 : MouseMoveChangeImageTabBase
    {
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        public static extern bool DeleteObject(nint hObject);

        public LineEndFacesTab4()
        {
            TAG = nameof(LineEndFacesTab4);
            DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " " + 4;

            TabInnerImage = "pack://application:,,,/DallaZo.Revit.FramingExtensions4D;" +
                "component\\Forms\\SmartDetails\\Resources\\Images\\Tabs\\" +
                LocalizedFileNameProvider.GetLocalizedFileName("LineBasedEndFacesTree_Tab1_2D_X.png");
        }

        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }
    }
}

/*
 * Defines the line-based vertical side-face detail tab plus copies for detail priorities 2 to 4,
 * built like the end-face and side-face tab families. Each constructor sets TAG from nameof on its
 * own class and points TabInnerImage at one shared localized vertical side-faces image in the
 * assembly. The copies also add a numbered DisplayName. The classes hold no shared state, and each
 * has its own static DeleteObject binding.
 */
using System.Runtime.InteropServices;
using System.Windows.Interop;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using Ac.Mui;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
    /// <summary>
    /// Line Based Vertical Side Faces detail type tab
    /// </summary>
    public class LineVerticalSideFacesTab : MouseMoveChangeImageTabBase
    {
        /// <summary>
        /// Declared public and static, so callers can free a GDI handle such as an HBITMAP without
        /// an instance; the call returns false if the handle is invalid.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        public static extern bool DeleteObject(nint hObject);

        public LineVerticalSideFacesTab()
        {
            TAG = nameof(LineVerticalSideFacesTab);

            // The base image name here has no "Tree" segment, unlike the end-face and side-face
            // tab images, so it must match that resource file's name exactly.
            TabInnerImage = "pack://application:,,,/DallaZo.Revit.FramingExtensions4D;" +
                "component\\Forms\\SmartDetails\\Resources\\Images\\Tabs\\" +
                LocalizedFileNameProvider.GetLocalizedFileName("LineBasedVerticalSideFaces_Tab1_2D_X.png");
        }

        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }
    }

    // Vertical Side Faces tabs instance copy 2-4

    public class LineVerticalSideFacesTab2 : MouseMoveChangeImageTabBase
    {
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        public static extern bool DeleteObject(nint hObject);

        public LineVerticalSideFacesTab2()
        {
            TAG = nameof(LineVerticalSideFacesTab2);
            // Priority copies number from 2, while the unnumbered first tab sets no DisplayName of
            // its own; the label here reads, say, "Detail Priority 2".
            DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " " + 2;

            TabInnerImage = "pack://application:,,,/DallaZo.Revit.FramingExtensions4D;" +
                "component\\Forms\\SmartDetails\\Resources\\Images\\Tabs\\" +
                LocalizedFileNameProvider.GetLocalizedFileName("LineBasedVerticalSideFaces_Tab1_2D_X.png");
        }

        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }
    }

    public class LineVerticalSideFacesTab3 : MouseMoveChangeImageTabBase
    {
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        public static extern bool DeleteObject(nint hObject);

        public LineVerticalSideFacesTab3()
        {
            TAG = nameof(LineVerticalSideFacesTab3);
            DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " " + 3;

            TabInnerImage = "pack://application:,,,/DallaZo.Revit.FramingExtensions4D;" +
                "component\\Forms\\SmartDetails\\Resources\\Images\\Tabs\\" +
                LocalizedFileNameProvider.GetLocalizedFileName("LineBasedVerticalSideFaces_Tab1_2D_X.png");
        }

        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }
    }

    public class LineVerticalSideFacesTab4 : MouseMoveChangeImageTabBase
    {
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        public static extern bool DeleteObject(nint hObject);

        public LineVerticalSideFacesTab4()
        {
            TAG = nameof(LineVerticalSideFacesTab4);
            // Priority 4 is the highest copy in this family, matching the end-face tabs.
            DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " " + 4;

            TabInnerImage = "pack://application:,,,/DallaZo.Revit.FramingExtensions4D;" +
                "component\\Forms\\SmartDetails\\Resources\\Images\\Tabs\\" +
                LocalizedFileNameProvider.GetLocalizedFileName("LineBasedVerticalSideFaces_Tab1_2D_X.png");
        }

        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }
    }
}

/*
 * Defines the line-based side-face detail tab and its copies for detail priorities 2 and 3, each a
 * MouseMoveChangeImageTabBase. Each constructor sets TAG and points TabInnerImage at the same
 * localized side-faces tree image in the assembly resources. The numbered copies also set
 * DisplayName to a priority label, and every class declares its own GDI DeleteObject binding.
 */
using System.Runtime.InteropServices;
using System.Windows.Interop;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using Ac.Mui;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
    /// <summary>
    /// Line Based Side Faces detail type tab
    /// </summary>
    public class LineSideFacesTabProvider : MouseMoveChangeImageTabBase
    {
        /// <summary>
        /// Same GDI handle-release binding as in the other tab classes.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        public static extern bool DeleteObject(nint hObject);

        public LineSideFacesTabProvider()
        {
            // Uses the literal "LineSideFacesTab" rather than nameof, so the TAG differs from this
            // class's name, LineSideFacesTabProvider, and any lookup by TAG sees the literal.
            TAG = "LineSideFacesTab";

            // Same image as the numbered copies below, so these tabs differ only by TAG and
            // DisplayName.
            TabInnerImage = "pack://application:,,,/DallaZo.Revit.FramingExtensions4D;" +
                "component\\Forms\\SmartDetails\\Resources\\Images\\Tabs\\" +
                LocalizedFileNameProvider.GetLocalizedFileName("LineBasedSideFacesTree_Tab1_2D_X.png");
        }

        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }
    }

    // SIDE FACES tabs instance copy 2-3

    public class LineSideFacesTab2 : MouseMoveChangeImageTabBase
    {
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        public static extern bool DeleteObject(nint hObject);

        /// <summary>
        /// Priority 2 copy. Side faces go up to priority 4, as the other tab families do; the
        /// priority 4 copy, LineSideFacesTab4, has a file of its own.
        /// </summary>
        public LineSideFacesTab2()
        {
            TAG = nameof(LineSideFacesTab2);
            DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " " + 2;

            TabInnerImage = "pack://application:,,,/DallaZo.Revit.FramingExtensions4D;" +
                "component\\Forms\\SmartDetails\\Resources\\Images\\Tabs\\" +
                LocalizedFileNameProvider.GetLocalizedFileName("LineBasedSideFacesTree_Tab1_2D_X.png");
        }

        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }
    }

    public class LineSideFacesTab3 : MouseMoveChangeImageTabBase
    {
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        public static extern bool DeleteObject(nint hObject);

        public LineSideFacesTab3()
        {
            TAG = nameof(LineSideFacesTab3);
            // The number is appended after a space, giving for instance "Detail Priority 3" when
            // the label lookup returns "Detail Priority".
            DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " " + 3;

            TabInnerImage = "pack://application:,,,/DallaZo.Revit.FramingExtensions4D;" +
                "component\\Forms\\SmartDetails\\Resources\\Images\\Tabs\\" +
                LocalizedFileNameProvider.GetLocalizedFileName("LineBasedSideFacesTree_Tab1_2D_X.png");
        }

        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }
    }
}

using System;
using System.Windows;
using System.Windows.Input;

namespace DallaZo.Common.UI
{
    /// <summary>
    /// Placement of windows on the screen.
    /// </summary>
    public static class WindowStateSettingsHelper
    {
        /// <summary>
        /// Moves the window's top-left corner to the mouse pointer, kept inside the work area. Called
        /// once the window has loaded, so its size is known.
        /// </summary>
        public static void SetFormLocationByMouse(Window window)
        {
            Point mouse = window.PointToScreen(Mouse.GetPosition(window));
            PresentationSource source = PresentationSource.FromVisual(window);
            if (source?.CompositionTarget != null)
            {
                // Screen pixels to the window's device-independent units.
                mouse = source.CompositionTarget.TransformFromDevice.Transform(mouse);
            }
            Rect area = SystemParameters.WorkArea;
            window.Left = Math.Max(area.Left, Math.Min(mouse.X, area.Right - window.ActualWidth));
            window.Top = Math.Max(area.Top, Math.Min(mouse.Y, area.Bottom - window.ActualHeight));
        }
    }
}

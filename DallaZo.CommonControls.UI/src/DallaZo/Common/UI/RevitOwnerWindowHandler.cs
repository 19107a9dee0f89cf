using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Interop;

namespace DallaZo.Common.UI
{
    /// <summary>
    /// Makes the tools' windows owned by Revit's main window, so that they stay in front of it and
    /// close with it. As a WinForms owner it stands for Revit's main window.
    /// </summary>
    public class RevitOwnerWindowHandler : System.Windows.Forms.IWin32Window
    {
        public IntPtr Handle => Process.GetCurrentProcess().MainWindowHandle;

        public static void SetOwner(Window window)
        {
            new WindowInteropHelper(window).Owner = Process.GetCurrentProcess().MainWindowHandle;
        }
    }
}

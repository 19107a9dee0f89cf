using Ac.Gui.Controls;
using System.Windows;
using System.Windows.Input;

namespace DallaZo.Common.UI
{
    /// <summary>
    /// Help for windows.
    /// </summary>
    public static class WindowHelpCommand
    {
        /// <summary>
        /// F1 (the Help command) in the window opens the help address in the browser.
        /// </summary>
        public static void SetWindowHelpCommand(Window window, string helpUrl)
        {
            window.CommandBindings.Add(new CommandBinding(ApplicationCommands.Help,
                (sender, e) => HttpLinkLauncher.OpenLink(helpUrl)));
        }
    }
}

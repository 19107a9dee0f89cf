namespace Ac.Gui.Controls
{
    /// <summary>
    /// Opens web links in the user's browser.
    /// </summary>
    public static class HttpLinkLauncher
    {
        /// <summary>
        /// Opens the link with the program the system has for it.
        /// </summary>
        public static void OpenLink(string link)
        {
            System.Diagnostics.Process.Start(link);
        }
    }
}

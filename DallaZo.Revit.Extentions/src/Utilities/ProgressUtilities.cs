using Ac.ProgressBar;

namespace DallaZo.Revit.Extentions.Utilities
{
    /// <summary>
    /// The progress shown to the user while a tool runs.
    /// </summary>
    public static class ProgressUtilities
    {
        /// <summary>
        /// Hides the progress; reset clears its title and status for the next tool.
        /// </summary>
        public static void Hide(bool reset)
        {
            Progress.Hide(reset);
        }
    }
}

namespace Ac.ProgressBar
{
    /// <summary>
    /// The progress shown to the user while a tool runs.
    /// </summary>
    public static class Progress
    {
        /// <summary>
        /// Whether the progress offers a cancel button.
        /// </summary>
        public static bool IsCancelButtonVisible { get; private set; } = true;

        /// <summary>
        /// Hides the cancel button, so the running function cannot be cancelled by the user.
        /// </summary>
        public static void HideCancelButton()
        {
            IsCancelButtonVisible = false;
        }
    }
}

using System.Windows.Forms;

namespace Ac.ProgressBar
{
    /// <summary>
    /// The progress shown to the user while a tool runs.
    /// </summary>
    public static class Progress
    {
        private static Form _form;
        private static Label _status;
        private static Button _cancel;
        private static string _titleText = "";
        private static string _statusText = "";

        /// <summary>
        /// Whether the progress offers a cancel button.
        /// </summary>
        public static bool IsCancelButtonVisible => _cancel != null && !_cancel.IsDisposed;

        /// <summary>
        /// Whether the progress window (a title and a status) is on screen.
        /// </summary>
        public static bool IsShown => _form != null && !_form.IsDisposed && _form.Visible;

        /// <summary>
        /// Hides the cancel button, so the running function cannot be cancelled by the user.
        /// </summary>
        public static void HideCancelButton()
        {
            _cancel?.Dispose();
            _cancel = null;
        }

        /// <summary>
        /// Shows the progress; reset starts it afresh, without title and status.
        /// </summary>
        public static void Show(bool reset)
        {
            if (reset)
            {
                _titleText = _statusText = "";
            }
            if (_form == null || _form.IsDisposed)
            {
                _status = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
                _form = new Form
                {
                    Width = 420,
                    Height = 90,
                    FormBorderStyle = FormBorderStyle.FixedToolWindow,
                    StartPosition = FormStartPosition.CenterScreen,
                    ShowInTaskbar = false,
                    TopMost = true
                };
                _form.Controls.Add(_status);
            }
            _form.Show();
            Refresh();
        }

        /// <summary>
        /// Hides the progress, keeping its title and status for when it is shown again.
        /// </summary>
        public static void Hide()
        {
            Hide(false);
        }

        /// <summary>
        /// Hides the progress; reset clears its title and status.
        /// </summary>
        public static void Hide(bool reset)
        {
            if (reset)
            {
                _titleText = _statusText = "";
            }
            if (IsShown)
            {
                _form.Hide();
            }
        }

        public static void SetTitle(string title)
        {
            _titleText = title;
            Refresh();
        }

        public static void SetStatus(string status)
        {
            _statusText = status;
            Refresh();
        }

        /// <summary>
        /// The tool keeps the user interface busy while it runs, so the window is painted at once.
        /// </summary>
        private static void Refresh()
        {
            if (IsShown)
            {
                _form.Text = _titleText;
                _status.Text = _statusText;
                _form.Refresh();
            }
        }

        /// <summary>
        /// Whether the user pressed the cancel button since the progress was last shown afresh.
        /// </summary>
        public static bool WasTerminatedByUser { get; private set; }

        /// <summary>
        /// Shows the progress under the title; reset starts it afresh.
        /// </summary>
        public static void Show(string title, bool reset)
        {
            if (reset)
            {
                WasTerminatedByUser = false;
            }
            Show(reset);
            SetTitle(title);
        }

        /// <summary>
        /// Offers a cancel button on the progress shown, with which the user stops the running
        /// function.
        /// </summary>
        public static void ShowCancelButton()
        {
            if (IsShown && !IsCancelButtonVisible)
            {
                _cancel = new Button { Text = Ac.Mui.Localization.GetString("buttonCancel", "Cancel"), Dock = DockStyle.Bottom };
                _cancel.Click += (s, e) => WasTerminatedByUser = true;
                _form.Controls.Add(_cancel);
            }
        }
    }
}

using System;
using System.Windows.Forms;
using Ac.Mui;

namespace DallaZo.Revit.Extentions.Common.Controls
{
    /// <summary>
    /// The window of the element browser.
    /// </summary>
    public class MODIFY2_TEST : Form
    {
        /// <summary>
        /// The height the window was last closed with in the session; 0 while none was.
        /// </summary>
        public static int height;

        public ElementBrowserModify2 elementBrowser = new ElementBrowserModify2 { Dock = DockStyle.Fill };
        public Button buttonAdjustView = new Button { AutoSize = true };
        public Button buttonCancel = new Button { AutoSize = true };

        /// <summary>
        /// Set by a tool that shows the window modally in place of the modeless one.
        /// </summary>
        public bool ModalFormAsModeless;

        public MODIFY2_TEST(string title)
        {
            Text = title;
            Width = 1000;
            Height = height > 0 ? height : 600;
            StartPosition = FormStartPosition.CenterScreen;
            buttonAdjustView.Text = Localization.GetString("buttonAdjustView", "Adjust view");
            buttonCancel.Text = Localization.GetString("buttonCancel", "Cancel");
            buttonAdjustView.Click += buttonAdjustView_Click;
            buttonCancel.Click += (s, e) => Close();
            CancelButton = buttonCancel;
            FormClosing += (s, e) => IsClosing = true;
            FormClosed += (s, e) => height = Height;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(buttonCancel);
            buttons.Controls.Add(buttonAdjustView);
            Controls.Add(elementBrowser);
            Controls.Add(buttons);
        }

        internal bool IsClosing { get; private set; }

        /// <summary>
        /// Reads the listed elements again.
        /// </summary>
        public void buttonAdjustView_Click(object sender, EventArgs e)
        {
            elementBrowser.ReloadSelectedParameterAndRefreshBidBrowser();
        }
    }
}

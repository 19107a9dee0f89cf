// Stand-in for Brite.Controls' MessageBoxEx (MessageBoxEx.Show, MessageBoxExInfo, MessageBoxExButton,
// MessageBoxExIcons): a small WinForms message box with buttons of the caller's own and an option
// check box.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Brite.Controls
{
    public enum MessageBoxExIcons
    {
        None,
        Question
    }

    public class MessageBoxExButton
    {
        public MessageBoxExButton(string id, string text)
        {
            Id = id;
            Text = text;
        }

        public string Id { get; }
        public string Text { get; }
    }

    public class MessageBoxExInfo
    {
        public IWin32Window FormOwner { get; set; }
        public string Text { get; set; }
        public string Title { get; set; }
        public MessageBoxExIcons Icon { get; set; }
        public List<MessageBoxExButton> Buttons { get; set; } = new List<MessageBoxExButton>();
        public bool UseOptionCheck { get; set; }
        public bool? OptionCheckValue { get; set; }
        public string OptionCheckText { get; set; }
    }

    public static class MessageBoxEx
    {
        /// <summary>
        /// Shows the message until a button is pressed; gives that button's id, or null when the
        /// box is closed without one. The option check box's state goes back into the info.
        /// </summary>
        public static string Show(MessageBoxExInfo info)
        {
            string result = null;
            using (var form = new Form { Text = info.Title, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, StartPosition = FormStartPosition.CenterScreen, MinimizeBox = false, MaximizeBox = false })
            {
                var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(8) };
                if (info.Icon == MessageBoxExIcons.Question)
                {
                    layout.Controls.Add(new PictureBox { Image = SystemIcons.Question.ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize });
                }
                layout.Controls.Add(new Label { Text = info.Text, AutoSize = true, MaximumSize = new Size(500, 0) });
                var check = new CheckBox { Text = info.OptionCheckText, Checked = info.OptionCheckValue == true, AutoSize = true, Visible = info.UseOptionCheck };
                layout.Controls.Add(check);
                var buttons = new FlowLayoutPanel { AutoSize = true };
                foreach (var button in info.Buttons)
                {
                    var control = new Button { Text = button.Text, AutoSize = true };
                    control.Click += (s, e) =>
                    {
                        result = button.Id;
                        form.Close();
                    };
                    buttons.Controls.Add(control);
                }
                layout.Controls.Add(buttons);
                form.Controls.Add(layout);
                form.ShowDialog(info.FormOwner);
                if (info.UseOptionCheck)
                {
                    info.OptionCheckValue = check.Checked;
                }
            }
            return result;
        }
    }
}

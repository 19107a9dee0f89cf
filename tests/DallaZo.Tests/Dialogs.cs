using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace DallaZo.Tests
{
    /// <summary>
    /// Answers the windows a tool opens modally, as a user closing them would.
    /// </summary>
    internal static class Dialogs
    {
        /// <summary>
        /// Runs the action and closes every window it opens modally; gives what each showed (a
        /// message box's text, else the window's title).
        /// </summary>
        public static List<string> Close(Action action)
        {
            var shown = new List<string>();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        // Mono's message box keeps its text in this field.
                        var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form);
                        shown.Add(text as string ?? form.Text);
                        form.Close();
                    }
                };
                timer.Start();
                action();
            }
            return shown;
        }
    }
}

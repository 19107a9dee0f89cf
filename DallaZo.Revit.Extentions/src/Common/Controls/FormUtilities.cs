using System.Linq;
using System.Windows.Forms;

namespace DallaZo.Revit.Extentions.Common.Controls
{
    /// <summary>
    /// The tools' windows open in the session.
    /// </summary>
    public static class FormUtilities
    {
        public static bool IsFormOpen(string name)
        {
            return GetFormOpen(name) != null;
        }

        /// <summary>
        /// The open window of the name; null when none is.
        /// </summary>
        public static Form GetFormOpen(string name)
        {
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == name && !f.IsDisposed);
        }

        /// <summary>
        /// Brings the window to the front, restored when it was minimized.
        /// </summary>
        public static void ActivateForm(Form form)
        {
            if (form.WindowState == FormWindowState.Minimized)
            {
                form.WindowState = FormWindowState.Normal;
            }
            form.Activate();
        }

        /// <summary>
        /// Closes the element browser windows still open, other than one already closing.
        /// </summary>
        public static void CloseFormElementsBidInsert()
        {
            foreach (var form in Application.OpenForms.OfType<MODIFY2_TEST>().Where(f => !f.IsClosing).ToList())
            {
                form.Close();
            }
        }
    }
}

using System.Windows;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.InserdDetailsDialog;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails
{
    /// <summary>
    /// The insert dialog: the configuration to insert details by, or to edit first.
    /// </summary>
    public partial class StartCreateWindow : Window
    {
        /// <summary>
        /// The dialog was left to edit the configuration, not to insert.
        /// </summary>
        public static bool Edit;

        /// <summary>
        /// The caller sets the data context after attaching its handlers, so that they see the
        /// configuration chosen first.
        /// </summary>
        public StartCreateWindow(StartInsertingVm startInfo)
        {
            InitializeComponent();
            Edit = false;
        }

        private void ButtonCreate_Click(object sender, RoutedEventArgs e)
        {
            Edit = false;
            DialogResult = true;
        }

        private void ButtonEdit_Click(object sender, RoutedEventArgs e)
        {
            Edit = true;
            DialogResult = true;
        }
    }
}

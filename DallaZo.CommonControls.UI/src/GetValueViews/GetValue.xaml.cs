/*
 * Code-behind text prompt. The caller sets ReservedNames and CheckIsValidFileName, then calls the
 * ShowDialog overload, which fills the title, label, text and OK caption before showing the window
 * modally. OK runs the reserved-name, file-name and empty checks in that order. Failing any check
 * keeps the dialog open, and passing all of them sets DialogResult to true. UserValue reads the
 * text box as typed, untrimmed.
 */
using Localization = Ac.Mui.Localization;
using DallaZo.Common.UI;
using DallaZo.Utilities;
using DallaZo.Utilities.FileUtils;
using DallaZo.Wpf.UI;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace DallaZo.CommonControls.UI.GetValueViews
{
    public partial class GetValue : Window
    {
        public List<string> ReservedNames
        {
            get { return _reservedNames; }
            set { _reservedNames = value; }
        }
        public string UserValue
        {
            get { return tbValue.Text; }
        }
        bool _setLocationByMouse;
        public bool CheckIsValidFileName { get; set; }
        public GetValue(bool setLocationByMouse = false)
        {
            new WpfStylesSHack();

            _setLocationByMouse = setLocationByMouse;
            InitializeComponent();
            if (setLocationByMouse)
            {
                Loaded += OnLoaded;
                // A manual start-up location lets the position set in OnLoaded stand instead of a
                // computed start position.
                WindowStartupLocation = WindowStartupLocation.Manual;
            }
        }
        bool _checkIsTextNotEmpty;
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (_setLocationByMouse)
            {
                WindowStateSettingsHelper.SetFormLocationByMouse(this);
            }
        }

        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            // Matching is exact and case-sensitive on the trimmed text: with "Level 1" reserved, "
            // Level 1 " is rejected but "level 1" is accepted.
            if (!CollectionUtils.IsNullOrEmptyIList(_reservedNames) && _reservedNames.Any(x => x == tbValue.Text.Trim()))
            {
                System.Windows.MessageBox.Show(Localization.GetString("messageEnterUniqueName"), Title,
                    MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                e.Handled = false;
                return;
            }
            // No message is shown in this method for an invalid name; the dialog just stays open.
            if (CheckIsValidFileName && !FileNameUtils.IsFileNameValid(this.tbValue.Text.Trim(), true))
            {
                e.Handled = false;
                return;
            }
            // The empty check uses the untrimmed text, so a value made only of spaces passes it.
            if (_checkIsTextNotEmpty && string.IsNullOrEmpty(tbValue.Text))
            {
                e.Handled = false;
                return;
            }
            DialogResult = true;

            Close();
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        public bool? ShowDialog(
            string title,
            string displayText,
            string initialValue,
            string okBtnText = null,
            string okBtnTextTooltip = null,
            bool checkIsTextNotEmpty = false)
        {
            Title = title;
            labelValue.Content = displayText;
            tbValue.Text = initialValue;
            _checkIsTextNotEmpty = checkIsTextNotEmpty;

            // The tooltip is applied only together with a non-empty caption.
            if (!string.IsNullOrEmpty(okBtnText))
            {
                this.buttonOk.Content = okBtnText;
                this.buttonOk.ToolTip = okBtnTextTooltip;
            }

            return base.ShowDialog();
        }
        System.Collections.Generic.List<string> _reservedNames;
    }
}

/*
 * Modal integer-entry window whose logic lives in a validating view model. The constructor binds
 * the view model and wires the load, closing and view-model Close handlers. Loaded places the
 * window at the mouse once, and any close first asks the view model whether closing is allowed.
 */
using DallaZo.Common.UI;
using DallaZo.Revit.WPFStyles.Base;
using System;
using System.ComponentModel;
using System.Windows;

namespace DallaZo.CommonControls.UI.GetValueViews
{
    public partial class GetIntValue : Window
    {
        public GetIntValue(GetIntValueViewModel vm)
        {
            try
            {
                DataContext = vm;
                Closing += ViewClosing;
                Loaded += GetIntValue_Loaded;
                vm.Close += CloseView;
                InitializeComponent();
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void GetIntValue_Loaded(object sender, RoutedEventArgs e)
        {
            WindowStateSettingsHelper.SetFormLocationByMouse(this);
            ((ViewModelBase)this.DataContext).ViewLoaded();
            // Detaching here means the mouse placement runs on the first load only.
            Loaded -= GetIntValue_Loaded;
        }

        private void ViewClosing(object sender, CancelEventArgs e)
        {
            ViewModelBaseWithUIValidation vm = (ViewModelBaseWithUIValidation)DataContext;
            if (!vm.CanClose(null))
            {
                e.Cancel = true;
                return;
            }
            // Detaching before vm.CloseView(true) means no Close event raised by that call reaches
            // this window's CloseView.
            vm.Close -= CloseView;
            vm.CloseView(true);
        }

        private void CloseView(bool dialogResult)
        {
            this.DialogResult = dialogResult;
            ((ViewModelBase)this.DataContext).Close -= CloseView;
            Close();
        }
    }
}

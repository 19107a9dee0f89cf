/*
 * Modal list-selection window. The view model's Close event is hooked to CloseView from outside,
 * and that subscription is removed however the window closes. CloseView drops it when the view
 * model asks, and the Closed handler drops it when the window is closed any other way.
 */
using DallaZo.Common.UI;
using DallaZo.Revit.WPFStyles.Base;
using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace DallaZo.CommonControls.UI.GetValueViews
{
    public partial class SelectItemWithListView : Window
    {
        bool _setlocationByMouse;

        public SelectItemWithListView(
            bool setLocationByMouse,
            BitmapImage windowIcon = null)
        {
            _setlocationByMouse = setLocationByMouse;
            InitializeComponent();
            // A null icon keeps whatever icon the XAML gives the window.
            if (windowIcon != null)
            {
                Icon = windowIcon;
            }
            Loaded += SelectItemWithListView_Loaded;
            Closed += SelectItemWithListView_Closed;
        }

        private void SelectItemWithListView_Loaded(object sender, RoutedEventArgs e)
        {
            if (_setlocationByMouse)
            {
                WindowStateSettingsHelper.SetFormLocationByMouse(this);
            }
        }

        public void CloseView(bool dialogResult)
        {
            DialogResult = dialogResult;
            ViewModelBase vm = DataContext as ViewModelBase;
            if (vm != null)
            {
                vm.Close -= CloseView;
            }
            // CloseView has already detached the view model, so the Closed handler is removed to
            // avoid doing it again.
            Closed -= SelectItemWithListView_Closed;
            Close();
        }

        private void SelectItemWithListView_Closed(object sender, EventArgs e)
        {
            ViewModelBase vm = DataContext as ViewModelBase;
            if (vm != null)
            {
                vm.Close -= CloseView;
            }
        }
    }
}

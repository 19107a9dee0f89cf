/*
 * Builds and runs a SelectItemWithListView for a SelectItemViewModel<T>. The constructor creates
 * the window, sets its title and DataContext, and connects the view model's Close event to it.
 * Show then blocks modally and turns the outcome into the selected value.
 */
using DallaZo.Common.Model;
using DallaZo.Revit.WPFStyles.Base;
using DallaZo.Utilities.AppDomainUtils;
using System;
using System.Windows.Media.Imaging;

namespace DallaZo.CommonControls.UI.GetValueViews
{
    public class SelectItemWithListViewShower<T>
    {
        private SelectItemWithListView _window;
        public SelectItemWithListView Window
        {
            get { return _window; }
            set
            {
                _window = value;
            }
        }

        public SelectItemWithListViewShower(SelectItemViewModel<T> viewModel, string title, bool setLocationByMouse)
        {
            BitmapImage iconImage = null;
            // The document icon is used only when IsSmartDocumentation returns true; otherwise no
            // icon is passed.
            if (ConfigAppDomain.IsSmartDocumentation())
            {
                iconImage = new BitmapImage(new Uri("pack://application:,,,/DallaZo.Revit.WPFStyles;component/Images/docx16.png", UriKind.RelativeOrAbsolute));
            }
            _window = new SelectItemWithListView(setLocationByMouse, iconImage);
            _window.Title = title;
            _window.DataContext = viewModel;
            viewModel.Close += _window.CloseView;
        }

        public T Show()
        {
            var dialogResult = _window.ShowDialog();
            // A null or false result both return default(T), so for T of int a cancel gives 0, the
            // same as choosing 0.
            if (dialogResult.GetValueOrDefault())
            {
                if (_window?.DataContext is SelectItemViewModel<T> viewModel)
                {
                    return viewModel.SelectedItem.Value;
                }
            }

            return default;
        }
    }
}

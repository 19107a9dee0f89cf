using DallaZo.Revit.WPFStyles.Base;
using System.Collections.Generic;
using System.Linq;

namespace DallaZo.Common.Model
{
    /// <summary>
    /// Pick one item from a list: OK closes the view with true and is enabled only while an item is
    /// selected; Cancel closes it with false.
    /// </summary>
    public class SelectItemViewModel<T> : ViewModelBase
    {
        private SelectItem<T> _selectedItem;

        public SelectItemViewModel(IEnumerable<SelectItem<T>> items)
        {
            Items = items.ToList();
            OkCommand = new RelayCommand(o => CloseView(true), o => SelectedItem != null);
            CancelCommand = new RelayCommand(o => CloseView(false));
        }

        public List<SelectItem<T>> Items { get; }

        public SelectItem<T> SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (SetProperty(ref _selectedItem, value))
                {
                    OkCommand.OnCanExecuteChanged();
                }
            }
        }

        public RelayCommand OkCommand { get; }

        public RelayCommand CancelCommand { get; }
    }
}

using System.Collections.ObjectModel;
using System.ComponentModel;

namespace DallaZo.Revit.WPFStyles.ObservableCollections
{
    /// <summary>
    /// The observable collection the tools' views bind to: a change of its items reaches the view,
    /// and PropertyChanged tells of a change of an item's property, with the item as sender.
    /// </summary>
    public class ObservableCollectionEx<T> : ObservableCollection<T>
    {
        public new event PropertyChangedEventHandler PropertyChanged;

        public void SetPropertyChangedEventHandler(PropertyChangedEventHandler handler)
        {
            PropertyChanged += handler;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Watch(item, true);
        }

        protected override void SetItem(int index, T item)
        {
            Watch(this[index], false);
            base.SetItem(index, item);
            Watch(item, true);
        }

        protected override void RemoveItem(int index)
        {
            Watch(this[index], false);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (T item in this)
            {
                Watch(item, false);
            }
            base.ClearItems();
        }

        private void Watch(T item, bool watch)
        {
            if (item is INotifyPropertyChanged notifying)
            {
                notifying.PropertyChanged -= OnItemPropertyChanged;
                if (watch)
                {
                    notifying.PropertyChanged += OnItemPropertyChanged;
                }
            }
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(sender, e);
        }
    }
}

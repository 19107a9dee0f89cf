/*
 * Holds a list of framing type and gauge pairs together with the available types. The constructor
 * seeds the list with one item. Each item raises PropertyChanged whenever either of its values is
 * set.
 */
using DallaZo.Revit.WPFStyles.ObservableCollections;
using System.ComponentModel;

namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig
{
    public class FmTypeAndLevels : INotifyPropertyChanged
    {

        public ObservableCollectionWithItemChangeEvent<FmTypeAndLevelItem> Items
        {
            get { return items; }
            // Assigning a new list here raises no PropertyChanged event.
            set { items = value; }
        }
        public AvailableFmTypes AvailableTypes
        {
            get { return availableTypes; }
            set
            {
                availableTypes = value;
            }
        }

        AvailableFmTypes availableTypes = new AvailableFmTypes();
        ObservableCollectionWithItemChangeEvent<FmTypeAndLevelItem> items = new ObservableCollectionWithItemChangeEvent<FmTypeAndLevelItem>();
        

        /// <summary>
        /// Seeds one item with gauge 30 and type 33, so a new instance starts with one row, not an
        /// empty list.
        /// </summary>
        public FmTypeAndLevels()
        {
            var newItem = new FmTypeAndLevelItem();
            newItem.FM_Gauge = 30;
            newItem.FM_Type = 33;
            items.Add(newItem);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate to a local first means a subscriber removed on another thread
            // between the null check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
    /// <summary>
    /// Both values are doubles, and each setter raises PropertyChanged with its property name even
    /// when the value is unchanged.
    /// </summary>
    public class FmTypeAndLevelItem : INotifyPropertyChanged
    {
        public double FM_Type
        {
            get{ return fM_Type; }
            set
            {
                fM_Type = value;
                this.OnPropertyChanged("FM_Type");
            }
        }
        private double fM_Type;
        public double FM_Gauge
        {
            get { return fM_Gauge; }
            set
            {
                fM_Gauge = value;
                this.OnPropertyChanged("FM_Gauge");
            }
        }
        private double fM_Gauge;

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}

/*
 * Holds Front, Side and Back visibility flags for data binding, and each setter raises
 * PropertyChanged even when the value is unchanged. SettingsChangeed, meant as a PropertyChanged
 * handler, keeps one rule: while Side or Back is on, Front is forced on and locked as read-only;
 * with both off, Front becomes editable.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace DallaZo.Revit.FramingExtensions3D
{
    public class VisibilityVM : INotifyPropertyChanged
    {
        private bool _back;
        private bool _front = true;
        private bool _side = true;

        /// <summary>
        /// Starts true to match the defaults, where Side is on. It is not serialized, so after an
        /// XML load it stays true until SettingsChangeed recomputes it.
        /// </summary>
        private bool _isMainGeomentryFrontReadOnly = true;

        public VisibilityVM()
        {
        }

        /// <summary>
        /// Copies only the three flags, through their setters, so each one raises PropertyChanged.
        /// </summary>
        public VisibilityVM(VisibilityVM from)
        {
            Back = from.Back;
            Front = from.Front;
            Side = from.Side;
        }

        public bool Front
        {
            get { return _front; }
            set
            {
                _front = value;
                OnPropertyChanged("Front");
            }
        }

        public bool Side
        {
            get { return _side; }
            set
            {
                _side = value;
                OnPropertyChanged("Side");
            }
        }

        public bool Back
        {
            get { return _back; }
            set
            {
                _back = value;
                OnPropertyChanged("Back");
            }
        }

        public bool IncludePrecastConcreateToConreate { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        [XmlIgnore]
        public bool IsMainGeomentryFrontReadOnly
        {
            get => _isMainGeomentryFrontReadOnly;
            set
            {
                _isMainGeomentryFrontReadOnly = value;
                OnPropertyChanged("IsMainGeomentryFrontReadOnly");
            }
        }

        public void SettingsChangeed(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Example: with Side and Back both off, Front is unlocked; turning Back on locks
                // it again and sets Front to true.
                if (!Side && !Back)
                {
                    if (this.IsMainGeomentryFrontReadOnly)
                        this.IsMainGeomentryFrontReadOnly = false;
                }
                else
                {
                    if (!this.IsMainGeomentryFrontReadOnly)
                        this.IsMainGeomentryFrontReadOnly = true;

                    if (!Front)
                        Front = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// MemberwiseClone also copies the PropertyChanged delegate, so the copy notifies the same
        /// subscribers.
        /// </summary>
        public VisibilityVM GetCopy()
        {
            return (VisibilityVM)this
                .MemberwiseClone();
        }
    }
}

/*
 * Holds a caption's display name and two image strings for WPF data binding. Each setter stores
 * its value and raises PropertyChanged with the property's name so bound views refresh, and all
 * three properties are skipped by XML serialization.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.View
{
    public class UiGroupCaption : System.ComponentModel.INotifyPropertyChanged
    {
        [XmlIgnore]
        public string DisplayName
        {
            get 
            {
                return displayName;
            }
            set 
            {
                displayName = value;
                // The string must match the property name exactly; renaming the property without
                // updating it leaves bindings stale.
                OnPropertyChanged("DisplayName");
            }
        }

        [XmlIgnore]
        public string DisplayImage
        {
            get 
            {
                return displayImage;
            }
            set 
            {
                displayImage = value;
                OnPropertyChanged("DisplayImage");
            }
        }

        [XmlIgnore]
        public string DisplayImageSecondary
        {
            get
            {
                return displayImageSecondary;
            }
            set
            {
                displayImageSecondary = value;
                OnPropertyChanged("DisplayImageSecondary");
            }
        }


        /// <summary>
        /// Fields start non-null, so bindings read an empty string before any setter runs.
        /// </summary>
        private string displayName = "";
        private string displayImage = "";
        private string displayImageSecondary = "";


        public UiGroupCaption()
        {

        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate before the null check stops a handler removed between check and
            // call from causing a null invocation.
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }

    }
}

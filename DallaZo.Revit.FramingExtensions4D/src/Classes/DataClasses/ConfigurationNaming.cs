/*
 * Holds a rename pair for a configuration: a fixed old name, plus an editable new name and an
 * overwrite flag whose setters call OnPropertyChanged for change notification.
 */
using DallaZo.Revit.FramingExtensions4D.Forms.SmartAssemblies.BaseUI;

namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses
{
    public class ConfigurationNaming : ObservableObject
    {
        /// <summary>
        /// Leaves NewName null until a value is assigned later.
        /// </summary>
        public ConfigurationNaming(string oldName) : this(oldName, null)
        {
            
        }

        public ConfigurationNaming(string oldName, string newName)
        {
            OldName = oldName;
            NewName = newName;
        }

        /// <summary>
        /// Settable only from the constructors, so the original name stays fixed once the object is
        /// created.
        /// </summary>
        public string OldName { get; private set; }

        public string NewName 
        {
            get => _newName; 
            set
            {
                _newName = value;
                OnPropertyChanged(nameof(NewName));
            }
        }
        public bool OverwriteExisting 
        {
            get => _overwriteExisting;
            set
            {
                _overwriteExisting = value;
                OnPropertyChanged(nameof(OverwriteExisting));
            }
        }

        private bool? _oldConfigExist;
        private bool _overwriteExisting;
        private string _newName;
    }
}

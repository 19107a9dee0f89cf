using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DallaZo.Revit.WPFStyles.Base
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged for the bindings and asks its view to close
    /// through the Close event, so it names no WPF type and runs without a window.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised by CloseView; the view sets its DialogResult to the value and closes.
        /// </summary>
        public event Action<bool> Close;

        /// <summary>
        /// Called by the view once it has loaded. Does nothing unless a view model overrides it.
        /// </summary>
        public virtual void ViewLoaded()
        {
        }

        /// <summary>
        /// Asks the view to close with the given dialog result.
        /// </summary>
        public void CloseView(bool result)
        {
            Close?.Invoke(result);
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Stores the value and raises PropertyChanged, only when the value differs from the
        /// stored one.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}

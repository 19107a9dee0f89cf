using System.Collections.Generic;

namespace DallaZo.Revit.WPFStyles.Base
{
    /// <summary>
    /// View model that keeps the validation errors its view reports, so commands can stay disabled
    /// while any is left, and that can veto closing its view.
    /// </summary>
    public class ViewModelBaseWithUIValidation : ViewModelBase
    {
        /// <summary>
        /// The errors the view's input currently has.
        /// </summary>
        protected readonly List<string> _uiErrors = new List<string>();

        /// <summary>
        /// Asked by the view before it closes; false keeps it open. Every close is allowed unless a
        /// view model overrides this.
        /// </summary>
        public virtual bool CanClose(object parameter)
        {
            return true;
        }
    }
}

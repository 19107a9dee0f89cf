/*
 * View model for the integer dialog. Number holds the edited value, OK is enabled only while the
 * base class records no UI errors, and OK and Cancel close the view with true and false.
 */
using DallaZo.Revit.WPFStyles.Base;
using System.ComponentModel;
using System.Linq;

namespace DallaZo.CommonControls.UI.GetValueViews
{
    public class GetIntValueViewModel : ViewModelBaseWithUIValidation
    {
        /// <summary>
        /// The default of 2 never survives construction, because the constructor overwrites it with
        /// initialValue.
        /// </summary>
        private int _number = 2;
        public int Number
        {
            get
            {
                return _number;
            }
            set
            {
                SetProperty(ref _number, value);
            }
        }

        public RelayCommand OkCommand { get; private set; }
        public RelayCommand CancelCommand { get; private set; }


        public GetIntValueViewModel(int initialValue)
        {
            _number = initialValue;
            InitializeCommands();
            // Re-querying OK on every property change keeps its enabled state in step with
            // validation errors as the user types.
            PropertyChanged += delegate (object s, PropertyChangedEventArgs e)
            {
                OkCommand.OnCanExecuteChanged();
            };
        }

        private void InitializeCommands()
        {
            OkCommand = new RelayCommand(ExecuteOkCommand, CanExecuteOkCommand);
            CancelCommand = new RelayCommand(ExecuteCancelCommand);
        }

        private bool CanExecuteOkCommand(object obj)
        {
            return !_uiErrors.Any();
        }

        private void ExecuteOkCommand(object obj)
        {
            CloseView(true);
        }

        private void ExecuteCancelCommand(object obj)
        {
            CloseView(false);
        }
    }
}

/*
 * Holds one CNC command with its code, length, tolerance and distance from the start or end, and
 * notifies listeners when any of them changes. Each property setter stores the new value in its
 * backing field and then raises PropertyChanged with that property's name through
 * OnPropertyChanged.
 */
using System.ComponentModel;

namespace DallaZo.ElementExtentions.StorageClasses.CNC.DataClasses
{
    public class CncCommandInfo : INotifyPropertyChanged
    {
        private CncCommand command;
        private double commandLength;
        private double dimensionFromStartEnd;
        private double commandTolerance;

        /// <summary>
        /// Starts as an empty string, so CommandCode is not null on an instance made with the
        /// parameterless constructor.
        /// </summary>
        private string commandCode = "";

        public CncCommandInfo() { }

        /// <summary>
        /// Writes the backing fields directly, so no PropertyChanged event fires during
        /// construction.
        /// </summary>
        public CncCommandInfo(CncCommand command, string commandCode, double dimensionFromStartEnd, double commandLength, double commandTolerance)
        {
            this.command = command;
            this.commandCode = commandCode;
            this.dimensionFromStartEnd = dimensionFromStartEnd;
            this.commandLength = commandLength;
            this.commandTolerance = commandTolerance;
        }

        public string CommandCode
        {
            get => commandCode;
            set
            {
                commandCode = value;
                // There is no equality check: assigning the current value again still raises the
                // event.
                OnPropertyChanged(nameof(CommandCode));
            }
        }
        public double DimensionFromStartEnd
        {
            get => dimensionFromStartEnd;
            set
            {
                dimensionFromStartEnd = value;
                OnPropertyChanged(nameof(DimensionFromStartEnd));
            }
        }

        public double CommandTolerance
        {
            get => commandTolerance;
            set
            {
                commandTolerance = value;
                OnPropertyChanged(nameof(CommandTolerance));
            }
        }

        public double CommandLength
        {
            get => commandLength;
            set
            {
                commandLength = value;
                OnPropertyChanged(nameof(CommandLength));
            }
        }

        public CncCommand Command
        {
            get => command;
            set
            {
                command = value;
                OnPropertyChanged(nameof(Command));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The null-conditional call does nothing when no handler is subscribed, and being
        /// protected lets derived classes raise the event for their own properties.
        /// </summary>
        protected void OnPropertyChanged(string name) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }
}

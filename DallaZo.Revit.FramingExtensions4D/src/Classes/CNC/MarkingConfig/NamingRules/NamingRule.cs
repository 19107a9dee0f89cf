using System.ComponentModel;

namespace DallaZo.Revit.FramingExtensions4D.Classes.CNC.MarkingConfig.NamingRules
{
    /// <summary>
    /// Base of the marking and naming rules kept in a configuration's XML.
    /// </summary>
    public abstract class NamingRule : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
    }
}

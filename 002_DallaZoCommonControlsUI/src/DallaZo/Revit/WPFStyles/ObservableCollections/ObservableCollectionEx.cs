using System.Collections.ObjectModel;

namespace DallaZo.Revit.WPFStyles.ObservableCollections
{
    /// <summary>
    /// The observable collection the tools' views bind to: a change of its items reaches the view.
    /// </summary>
    public class ObservableCollectionEx<T> : ObservableCollection<T>
    {
    }
}

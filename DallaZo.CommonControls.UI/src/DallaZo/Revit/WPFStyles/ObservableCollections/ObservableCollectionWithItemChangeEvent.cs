namespace DallaZo.Revit.WPFStyles.ObservableCollections
{
    /// <summary>
    /// An observable collection that tells of a change of its items' properties: the tools'
    /// ObservableCollectionEx.
    /// </summary>
    public class ObservableCollectionWithItemChangeEvent<T> : ObservableCollectionEx<T>
    {
    }
}

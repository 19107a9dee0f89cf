namespace DallaZo.CommonControls.Filtering.Implementations.Persistance
{
    /// <summary>
    /// The filter, kept with a configuration, of the types its lists offer.
    /// </summary>
    public class TypesFilter
    {
    }
}

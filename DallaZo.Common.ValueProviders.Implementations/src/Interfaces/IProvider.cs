namespace DallaZo.Common.ValueProviders.Interfaces
{
    /// <summary>
    /// Supplies a value.
    /// </summary>
    public interface IProvider<T>
    {
        T Provide();
    }
}

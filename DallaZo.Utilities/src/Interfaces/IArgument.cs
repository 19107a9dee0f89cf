namespace DallaZo.Utilities.Interfaces
{
    /// <summary>
    /// A value handed to a provider or a reader.
    /// </summary>
    public interface IArgument<T>
    {
        T Value { get; }
    }
}

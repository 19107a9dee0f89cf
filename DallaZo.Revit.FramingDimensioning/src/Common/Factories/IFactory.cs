namespace DallaZo.Revit.FramingDimensioning.Common.Factories
{
    /// <summary>
    /// Creates an object from an argument.
    /// </summary>
    public interface IFactory<TOut, TIn>
    {
        TOut Create(TIn argument);
    }
}

namespace DallaZo.Common.ValueProviders.Interfaces
{
    /// <summary>
    /// Supplies a value computed from an input.
    /// </summary>
    public interface IValueProvider<TIn, TOut>
    {
        TOut Provide(TIn input);
    }
}

namespace DallaZo.Common.ValueProviders.Interfaces
{
    /// <summary>
    /// Sets a value on a target; true when it was set.
    /// </summary>
    public interface IValueSetter<TTarget, TValue>
    {
        bool SetValue(TTarget target, TValue value);
    }
}

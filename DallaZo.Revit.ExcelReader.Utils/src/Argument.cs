/*
 * Wraps a fixed value for reading through IArgument<T>.
 */
namespace DallaZo.Revit.ExcelReader.Utils
{
    internal class Argument<T> : DallaZo.Utilities.Interfaces.IArgument<T>
    {
        private T _value;

        public Argument(T value)
        {
            _value = value;
        }

        /// <summary>
        /// Explicit, so callers must cast to IArgument&lt;T&gt; to read it.
        /// </summary>
        T DallaZo.Utilities.Interfaces.IArgument<T>.Value => _value;
    }
}

namespace DallaZo.Repository.Common
{
    /// <summary>
    /// A configuration read from a file of a repository's folder.
    /// </summary>
    public class DeserializedObjectFromFile<T>
    {
        public DeserializedObjectFromFile(T item)
        {
            Item = item;
        }

        public T Item { get; }
    }
}

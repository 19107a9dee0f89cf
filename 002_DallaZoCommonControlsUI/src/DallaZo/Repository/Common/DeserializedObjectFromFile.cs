namespace DallaZo.Repository.Common
{
    /// <summary>
    /// A configuration read from a repository's folder, with the file it was read from.
    /// </summary>
    public class DeserializedObjectFromFile<T>
    {
        public DeserializedObjectFromFile(string filePath, T item)
        {
            FilePath = filePath;
            Item = item;
        }

        public string FilePath { get; }
        public T Item { get; }
    }
}

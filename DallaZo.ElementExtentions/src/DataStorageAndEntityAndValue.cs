using Autodesk.Revit.DB.ExtensibleStorage;

namespace DallaZo.ElementExtentions
{
    /// <summary>
    /// The data storage element whose entity of a schema a value was read from.
    /// </summary>
    public class StorageAndEntity
    {
        public StorageAndEntity(DataStorage dataStorage)
        {
            DataStorage = dataStorage;
        }

        public DataStorage DataStorage { get; }
    }

    /// <summary>
    /// A value read from a data storage's entity, with where it was read from.
    /// </summary>
    public class DataStorageAndEntityAndValue<T>
    {
        public DataStorageAndEntityAndValue(StorageAndEntity storageAndEntity, T value)
        {
            StorageAndEntity = storageAndEntity;
            Value = value;
        }

        public StorageAndEntity StorageAndEntity { get; }
        public T Value { get; }
    }
}

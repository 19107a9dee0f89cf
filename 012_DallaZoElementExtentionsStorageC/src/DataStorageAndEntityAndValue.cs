using Autodesk.Revit.DB.ExtensibleStorage;

namespace DallaZo.ElementExtentions
{
    /// <summary>
    /// A data storage element and its entity of a schema.
    /// </summary>
    public class StorageAndEntity
    {
        public StorageAndEntity(DataStorage dataStorage, Entity entity)
        {
            DataStorage = dataStorage;
            Entity = entity;
        }

        public DataStorage DataStorage { get; }
        public Entity Entity { get; }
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

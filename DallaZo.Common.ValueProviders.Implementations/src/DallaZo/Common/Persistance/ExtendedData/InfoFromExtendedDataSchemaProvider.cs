using DallaZo.Common.ValueProviders.Interfaces;
using DallaZo.ElementUtils.PersistanceUtils;

namespace DallaZo.Common.Persistance.ExtendedData
{
    /// <summary>
    /// Base of the providers of an info kept on elements in an extensible-storage schema, which
    /// the schema provider gives.
    /// </summary>
    public class InfoFromExtendedDataSchemaProvider<T> where T : class
    {
        public InfoFromExtendedDataSchemaProvider(IProvider<GeneralElementSchema<T>> persistanceSchemaProvider)
        {
            PersistanceSchemaProvider = persistanceSchemaProvider;
        }

        public IProvider<GeneralElementSchema<T>> PersistanceSchemaProvider { get; }
    }
}

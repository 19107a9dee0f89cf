namespace DallaZo.Repository.Repositories.Interfaces
{
    /// <summary>
    /// Where one object is kept: Load gives what is stored, Save replaces it.
    /// </summary>
    public interface IRepository<T>
    {
        T Load();

        void Save(T item);
    }
}

namespace DallaZo.Revit.SmartDetails.DataAccess.Interfaces
{
    /// <summary>
    /// Delete element repository interface.
    /// </summary>
    public interface IDeleteRepository
    {
        #region Methods

        /// <summary>
        /// Delete all elements in current Revit project.
        /// </summary>
        void Delete();

        /// <summary>
        /// Delete elements with given id.
        /// </summary>
        void Delete(string id);

        #endregion Methods
    }
}

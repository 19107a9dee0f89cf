/*
 * Generic picking contract: one method returns a single T, and three return sequences of T through
 * different selection routes.
 */
using System.Collections.Generic;

namespace DallaZo.Revit.SmartDetails.Common.Picking
{
    public interface IPicker<T>
    {
        #region Methods

        T PickElement();

        IEnumerable<T> PickElements();

        IEnumerable<T> SelectByOne();

        IEnumerable<T> GetSelectedOrSelect();

        #endregion Methods
    }
}

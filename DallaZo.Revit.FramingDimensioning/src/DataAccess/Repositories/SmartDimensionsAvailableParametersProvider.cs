using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingDimensioning.DataAccess.Repositories
{
    /// <summary>
    /// The parameters of a document that smart dimensions may be filtered by.
    /// </summary>
    public interface ISmartDimensionsAvailableParameterFilters
    {
    }

    public class SmartDimensionsAvailableParametersProvider : ISmartDimensionsAvailableParameterFilters
    {
        private SmartDimensionsAvailableParametersProvider()
        {
        }

        public static ISmartDimensionsAvailableParameterFilters Create(Document document)
        {
            return new SmartDimensionsAvailableParametersProvider();
        }
    }
}

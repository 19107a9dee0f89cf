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
        private SmartDimensionsAvailableParametersProvider(Document document)
        {
            Document = document;
        }

        public Document Document { get; }

        public static ISmartDimensionsAvailableParameterFilters Create(Document document)
        {
            return new SmartDimensionsAvailableParametersProvider(document);
        }
    }
}

using Autodesk.Revit.DB;
using DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.Managers;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate
{
    /// <summary>
    /// The configuration the frame assemblies of a document are updated by.
    /// </summary>
    public class FrameAssemblyConfigurationSystem
    {
        public FrameAssemblyConfigurationSystem(Document document)
        {
        }

        /// <summary>
        /// The workshop-drawing settings the assemblies' views are dimensioned and tagged by.
        /// </summary>
        public DefaultWorkShopmanager WorkShopManager { get; } = new DefaultWorkShopmanager();
    }
}

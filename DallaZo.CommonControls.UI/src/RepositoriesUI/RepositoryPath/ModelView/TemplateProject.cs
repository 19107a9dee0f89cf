using DallaZo.CommonControls.DTO;
using DallaZo.Repository.Repositories.Interfaces;
using DallaZo.Utilities.AppDomainUtils;

namespace DallaZo.CommonControls.UI.RepositoriesUI.RepositoryPath.ModelView
{
    /// <summary>
    /// The template project the tools take their families and settings from. Where it is kept is
    /// chosen in the configuration-paths window, like the configuration folders.
    /// </summary>
    public class TemplateProject
    {
        /// <summary>
        /// The locations of the template project, kept in the tool's application-data folder.
        /// </summary>
        public IRepository<ConfigPaths> GetConfigureTemplateProjectRepository()
        {
            return ConfigPaths.ConstructRepository(ApplicationData.GetFileName("TemplateProjectPathSettingsNew.xml", false));
        }
    }
}

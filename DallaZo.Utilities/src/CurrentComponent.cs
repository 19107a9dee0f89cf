using Ac.Products;

namespace DallaZo.Utilities
{
    /// <summary>
    /// The tool that runs, as its start-up registers it. InstalledComponent stays null for a tool
    /// not installed from a package.
    /// </summary>
    public static class CurrentComponent
    {
        public static Component Component { get; set; } = new Component();
        public static InstalledComponent InstalledComponent { get; set; }
    }

    /// <summary>
    /// The package the running tool was installed from; without one, a package in the language of
    /// the system's installation.
    /// </summary>
    public static class CurrentPackage
    {
        public static InstalledPackage InstalledPackage => CurrentComponent.InstalledComponent?.Package ?? new InstalledPackage();
    }
}

using System.Collections.Generic;

namespace Ac.Products
{
    /// <summary>
    /// A tool of a product with its settings as key and value pairs.
    /// </summary>
    public class Component
    {
        public string DisplayName { get; set; } = "";
        public List<Parameter> Parameters { get; set; } = new List<Parameter>();
    }

    /// <summary>
    /// One setting of a component.
    /// </summary>
    public class Parameter
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// A component as installed from its package: where its library went.
    /// </summary>
    public class InstalledComponent
    {
        public string LibraryLocation { get; set; }
        public InstalledPackage Package { get; set; } = new InstalledPackage();
    }

    /// <summary>
    /// An installed package of components, in the language it was installed in.
    /// </summary>
    public class InstalledPackage
    {
        public string Language { get; set; } = System.Globalization.CultureInfo.InstalledUICulture.TwoLetterISOLanguageName;
    }
}

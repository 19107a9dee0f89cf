using System.Collections.Generic;

namespace Ac.Products
{
    /// <summary>
    /// A tool of a product with its settings as key and value pairs.
    /// </summary>
    public class Component
    {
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
}

namespace DallaZo.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>
    /// What a smart view isolates: the selected elements, their categories, and with either the
    /// elements they host.
    /// </summary>
    public class SmartViewConfig
    {
        public bool IsolateSelected { get; set; }
        public bool IsolateSelectedCategories { get; set; }
        public bool IncludeHostedElements { get; set; }
    }
}

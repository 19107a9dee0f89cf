namespace DallaZo.CommonControls.UI.TreeConfiguration.Classes.Interfaces
{
    /// <summary>
    /// A tab shown for a node of a configuration tree. The view picks the tab's template by TAG and
    /// binds it to Data, the settings object the tab edits.
    /// </summary>
    public interface ITreeViewTabProvider
    {
        string TAG { get; set; }

        string DisplayName { get; set; }

        object Data { get; set; }

        bool IsVisible { get; set; }
    }
}

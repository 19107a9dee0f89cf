namespace DallaZo.Revit.FramingExtensions4D.Forms
{
    /// <summary>
    /// The preset of one node of the framing configuration tree: its caption, icon, tag, preview
    /// picture and whether it is shown.
    /// </summary>
    public class TreeNodeInfoVM
    {
        public TreeNodeInfoVM(string displayName, string resourceImage, string tag, string previewResourceImage)
        {
            DisplayName = displayName;
            ResourceImage = resourceImage;
            TAG = tag;
            PreviewResourceImage = previewResourceImage;
        }

        public string DisplayName { get; set; }

        public string ResourceImage { get; set; }

        public string TAG { get; set; }

        public string PreviewResourceImage { get; set; }

        /// <summary>
        /// A node is shown unless a preset hides it.
        /// </summary>
        public bool IsVisible { get; set; } = true;
    }
}

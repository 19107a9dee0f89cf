using System.ComponentModel;
using DallaZo.CommonControls.UI.TreeConfiguration.Classes.Interfaces;

namespace DallaZo.CommonControls.UI.TreeConfiguration.Classes
{
    /// <summary>
    /// A tab of a configuration tree node: its captions, the settings object it edits and the two
    /// pictures shown beside the settings. A derived tab may offer a public
    /// RefreshTabImages(settings), which the tree finds by reflection; this base declares none, so
    /// that the lookup finds the derived tab's own.
    /// </summary>
    public class TreeViewTabProviderBase : ITreeViewTabProvider, INotifyPropertyChanged
    {
        private string _tabInnerImage;
        private string _tabOutterImage;

        public string TAG { get; set; }

        public string DisplayName { get; set; }

        public string GroupBoxDisplayName { get; set; }

        public object Data { get; set; }

        /// <summary>
        /// A tab is shown unless it is hidden on purpose.
        /// </summary>
        public bool IsVisible { get; set; } = true;

        /// <summary>
        /// The 2D picture. It changes while the mouse is over a setting, so the view is told.
        /// </summary>
        public string TabInnerImage
        {
            get { return _tabInnerImage; }
            set
            {
                _tabInnerImage = value;
                OnPropertyChanged(nameof(TabInnerImage));
            }
        }

        /// <summary>
        /// The 3D picture, told to the view like the 2D one.
        /// </summary>
        public string TabOutterImage
        {
            get { return _tabOutterImage; }
            set
            {
                _tabOutterImage = value;
                OnPropertyChanged(nameof(TabOutterImage));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}

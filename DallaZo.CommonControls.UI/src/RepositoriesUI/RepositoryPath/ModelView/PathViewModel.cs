using System;
using DallaZo.Revit.WPFStyles.Base;
using DallaZo.CommonControls.DTO;

namespace DallaZo.CommonControls.UI.RepositoriesUI.RepositoryPath.ModelView
{
    /// <summary>
    /// One row of the configuration paths window; PathView binds IsSelected and PathText and passes
    /// Uid to the remove command.
    /// </summary>
    public class PathViewModel : ViewModelBase
    {
        private bool _isSelected;
        private string _pathText;

        public PathViewModel(PathType type, Guid uid, bool isSelected, string path)
        {
            Type = type;
            Uid = uid;
            _isSelected = isSelected;
            _pathText = path;
        }

        public PathType Type { get; }

        public Guid Uid { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public string PathText
        {
            get => _pathText;
            set => SetProperty(ref _pathText, value);
        }
    }
}

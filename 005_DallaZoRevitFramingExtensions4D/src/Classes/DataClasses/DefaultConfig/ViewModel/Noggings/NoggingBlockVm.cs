using DallaZo.Revit.FramingExtensions4D.Classes.Mark;

namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings
{
    /// <summary>
    /// A tab of a block of noggings. Blocks of one kind are told apart by their number.
    /// </summary>
    public class NoggingBlockVm : IRuleParameterExtendedProvider
    {
        public string TAG { get; set; }
        public string GroupName { get; set; }
        public string DisplayName { get; set; }
        public bool IsVisible { get; set; } = true;
        public StudType StudsType { get; set; }

        /// <summary>
        /// The block's place among the blocks of its kind, from 0.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// The suffix of a block's caption: index 0 gives " 1".
        /// </summary>
        public string GetIndexString()
        {
            return " " + (Index + 1);
        }
    }
}

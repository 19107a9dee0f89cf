using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    /// <summary>
    /// Stacks a rotated group joined with the previous one across the layer after it: the two
    /// share their place along the wall, so the group is moved across to start where the previous
    /// group's members end.
    /// </summary>
    public class CustomJoinYRotatedJoinToPreviousCalculator
    {
        private XYZ _previousEnd;
        private XYZ _translation;
        private bool _joinsPrevious;

        public void OnNewGroupStart(CustomJoinItemWithType item)
        {
            _joinsPrevious = item.JoinItemDefinition.AllignType == JoinItemAllignType.JoinWithPrevious
                && item.JoinItemDefinition.Rotate90 && _previousEnd != null;
            _translation = null;
        }

        public void OnYTranslationCalculated(CustomJoinItemWithType item, int indexInGroup, RotatedYCustomJoinItemTranslations translations)
        {
            if (!_joinsPrevious || translations.Start == null)
            {
                return;
            }
            if (_translation == null)
            {
                _translation = _previousEnd - translations.Start;
            }
            translations.Move(_translation);
        }

        /// <summary>
        /// Called after each member; the last member of a group leaves where the group ends,
        /// nothing for a group not stacked across the layer.
        /// </summary>
        public void OnNewGroupEnd(CustomJoinItemWithType item, int indexInGroup, RotatedYCustomJoinItemTranslations translations)
        {
            _previousEnd = translations.End;
        }
    }
}

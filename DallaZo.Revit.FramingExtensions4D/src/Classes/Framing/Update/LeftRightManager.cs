/*
 * Stores a left and a right segment count and reports whether exactly one segment exists across
 * the two sides.
 */
namespace DallaZo.Revit.FramingExtensions4D.Classes.Framing.Update
{
    public class LeftRightManager
    {
        int _leftSegmentsCount;
        int _rightSegmentsCount;
        public LeftRightManager(int leftSegmentsCount, int rightSegmentsCount) {
            _leftSegmentsCount = leftSegmentsCount;
            _rightSegmentsCount = rightSegmentsCount;
        }

        /// <summary>
        /// Returns true only when one side counts exactly one and the other zero: 1 and 0 or 0 and
        /// 1 give true, while 1 and 1 or 2 and 0 give false.
        /// </summary>
        public bool IsTopOrBottomSegmentSingleOne() {
            try {
                if(_leftSegmentsCount==1 && _rightSegmentsCount == 0) {
                    return true;
                }
                if(_leftSegmentsCount==0 && _rightSegmentsCount == 1) {
                    return true;
                }
            } catch { }
            return false;
        }

    }
}

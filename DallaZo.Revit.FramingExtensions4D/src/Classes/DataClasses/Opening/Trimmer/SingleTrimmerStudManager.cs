using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Settings.CustomConnections;

namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.Opening.Trimmer
{
    /// <summary>
    /// The trimmer studs at one place of joined openings, with their custom connections.
    /// </summary>
    public class SingleTrimmerStudManager : FrameSegment
    {
        public CustomTrimmerType CustomTrimmerType { get; set; } = new CustomTrimmerType();
    }

    /// <summary>
    /// The trimmers between two joined openings.
    /// </summary>
    public class InBetweenTrimmerManagers
    {
        public SingleTrimmerStudManager Left { get; set; } = new SingleTrimmerStudManager();
        public SingleTrimmerStudManager Middle { get; set; } = new SingleTrimmerStudManager();
        public SingleTrimmerStudManager Right { get; set; } = new SingleTrimmerStudManager();
        public SingleTrimmerStudManager RotatedCenter { get; set; } = new SingleTrimmerStudManager();
    }
}

using DallaZo.Revit.FramingExtensions4D.Controls.StructuralFramingTypes;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D
{
    /// <summary>
    /// Settings of the framing tools for the whole session.
    /// </summary>
    public static class GLOBAL_SETTINGS
    {
        /// <summary>
        /// Lets a commit delete the elements of a type that cannot be made, when deleting them is
        /// the only way out.
        /// </summary>
        public static bool DeleteCantMakeTypeErrors = false;

        /// <summary>
        /// Shows every node and tab of the configuration trees, whatever the host and the tool.
        /// </summary>
        public static bool OPEN_ALL_TREE = false;

        /// <summary>
        /// Lets each end of a member be cut on its own, with the CNC inverse commands that go with
        /// it.
        /// </summary>
        public static bool AllowSeparateCutsOnEnd = false;

        /// <summary>
        /// The document the framing tools work on; the tool sets it.
        /// </summary>
        public static Document DocumentStatic;

        /// <summary>
        /// The framing types listed for the user in the session; null until they are first listed.
        /// </summary>
        public static BeamTypesCahce GlobalBeamsCache;

        /// <summary>
        /// The detail types listed for the user in the session; null until they are first listed.
        /// </summary>
        public static BeamTypesCahce GlobalDetailsStatic;

        /// <summary>
        /// Hands view models' handlers to collections weakly, so a collection does not keep a closed
        /// window's view model alive.
        /// </summary>
        public static bool USE_WEAK_EVENTS = false;
    }
}

/*
 * Choices for handling an insert; Insert is listed first, so it is the default zero value.
 */
namespace DallaZo.Revit.SmartDetails
{
    public enum InsertAction
    {
        Insert,
        Skip,
        Update,
        DeleteAndReinsert,
        PromtToSelectActionDoNotAutoResolve
    }
}

/*
 * Values for classifying an element's change state; INVALID is listed first, so it is the default
 * zero value.
 */
namespace DallaZo.Revit.SmartDetails
{
    public enum ElementChangeType
    {
        INVALID,
        UpToDate,
        UpToDateWithGravityPoint,
        NeedUpdate,
        ConfigurationDeleted,
        GeometryChanged,
        ElementWithCopieSchema
    }
}

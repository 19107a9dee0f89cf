// Stand-in for the Revit API: the built-in categories and parameters the code names, with
// Revit's integer values (the code casts raw integers to them).
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Only the categories listed here are members. Revit's enum has many more, so a raw integer
    /// for any other category casts to an unnamed value here.
    /// </summary>
    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_Walls = -2000011,
        OST_Windows = -2000014,
        OST_Doors = -2000023,
        OST_Floors = -2000032,
        OST_Roofs = -2000035,
        OST_Columns = -2000100,
        OST_GenericAnnotation = -2000150,
        OST_GenericModel = -2000151,
        OST_Dimensions = -2000260,
        OST_Assemblies = -2000267,
        OST_Parts = -2000269,
        OST_StructuralFoundation = -2001300,
        OST_StructuralFraming = -2001320,
        OST_StructuralColumns = -2001330,
        OST_MEPSpaces = -2003600,
        OST_DuctCurves = -2008000,
        OST_PipeCurves = -2008044,
        OST_CableTray = -2008130,
        OST_Conduit = -2008132,
        OST_FabricationHangers = -2008193,
    }

    public enum BuiltInParameter
    {
        INVALID = -1,
        ALL_MODEL_MARK = -1001203,
        ELEM_FAMILY_AND_TYPE_PARAM = -1002052,
        FAMILY_SHARED = -1011022,
        INSTANCE_ROTATION_PARAM = -1001366,
    }

    public enum StorageType
    {
        None,
        Integer,
        Double,
        String,
        ElementId
    }

    public enum DisplayUnit
    {
        IMPERIAL,
        METRIC
    }
}

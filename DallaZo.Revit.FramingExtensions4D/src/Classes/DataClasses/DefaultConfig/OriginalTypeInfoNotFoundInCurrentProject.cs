/*
 * Captures a type's name, family name, UID, width and depth, copied from a CommonTypeInfoBase,
 * from a SerializedType, or from raw values. The two IsEqaulTo overloads then test whether a given
 * type has the same identity as this record.
 */
namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig
{
    public class OriginalTypeInfoNotFoundInCurrentProject
    {
        #region Public Properties
        public string TypeName { get; set; }
        /// <summary>
        /// Has no setter, so the family name is fixed once a constructor runs, unlike the other
        /// properties.
        /// </summary>
        public string TypeFamilyName { get; }
        public string TypeUID { get; set; }
        public double Width { get; set; }
        public double Depth { get; set; }
        #endregion Public Properties

        #region Constructors
        public OriginalTypeInfoNotFoundInCurrentProject(CommonTypeInfoBase commonTypeInfo)
        {
            TypeName = commonTypeInfo.TypeName;
            TypeFamilyName = commonTypeInfo.TypeFamilyName;
            TypeUID = commonTypeInfo.TypeUID;
            Width = commonTypeInfo.Width;
            Depth = commonTypeInfo.Depth;
        }
        public OriginalTypeInfoNotFoundInCurrentProject(OpeningModel.Configurations.LayeredTypes.SerializedType commonTypeInfo)
        {
            TypeName = commonTypeInfo.TypeName;
            TypeFamilyName = commonTypeInfo.TypeFamilyName;
            TypeUID = commonTypeInfo.TypeUID;
            Width = commonTypeInfo.Width;
            Depth = commonTypeInfo.Depth;
        }
        /// <summary>
        /// The family name comes first here, before the type name, so callers must not swap the two
        /// string arguments.
        /// </summary>
        public OriginalTypeInfoNotFoundInCurrentProject(string typeFamilyName, string typeName, string typeUid, double width, double depth)
        {
            TypeFamilyName = typeFamilyName;
            TypeName = typeName;
            TypeUID = typeUid;
            Width = width;
            Depth = depth;
        }
        #endregion Constructors

        #region Public Methods
        /// <summary>
        /// Compares only name, family name and UID, using case-sensitive ordinal string equality.
        /// Width and depth are ignored, so types with different sizes still match. A null argument
        /// returns false.
        /// </summary>
        public bool IsEqaulTo(CommonTypeInfoBase commonTypeInfo) 
            => commonTypeInfo != null && commonTypeInfo.TypeName == TypeName && commonTypeInfo.TypeFamilyName == TypeFamilyName && commonTypeInfo.TypeUID == TypeUID;

        /// <summary>
        /// Applies the same identity rule as the overload above, but to serialized types.
        /// </summary>
        public bool IsEqaulTo(OpeningModel.Configurations.LayeredTypes.SerializedType commonTypeInfo)
            => commonTypeInfo != null && commonTypeInfo.TypeName == TypeName && commonTypeInfo.TypeFamilyName == TypeFamilyName && commonTypeInfo.TypeUID == TypeUID;
        #endregion Public Methods
    }
}

using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate.GenericModelStackAssembly
{
    /// <summary>
    /// The assemblies of stacked generic models: those named after the generic model category.
    /// </summary>
    public class GenericStackAssembly
    {
        public bool IsStackAssembly(AssemblyInstance assembly)
        {
            return assembly.NamingCategoryId.IntegerValue == (int)BuiltInCategory.OST_GenericModel;
        }
    }
}

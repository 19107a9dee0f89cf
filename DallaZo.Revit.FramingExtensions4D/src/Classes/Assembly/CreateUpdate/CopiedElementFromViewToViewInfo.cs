/*
 * Defines the marker record stored on elements copied between views, the extensible-storage schema
 * that persists it, and a provider that saves, deletes and checks that record on an element.
 * AnnotationCopyBetweenViews calls SetValue on each new copy and HasInfo to pick copies for
 * deletion. Each provider method asks the schema provider for a schema on every call.
 */
using Autodesk.Revit.DB;
using DallaZo.Common.ValueProviders.Interfaces;
using DallaZo.ElementUtils;
using DallaZo.ElementUtils.PersistanceUtils;
using Autodesk.Revit.DB.Structure;
using System;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate
{
    public class CopiedElementFromViewToViewInfo
    {
        public CopiedElementFromViewToViewInfo()
        { 
        }

        public string OriginalViewUid { get; set; }

        public CopiedElementFromViewToViewInfo(string originalViewUid)
        {
            OriginalViewUid = originalViewUid;
        }
    }

    /// <summary>
    /// Extensible storage identifies a schema by its GUID. Changing this value would make markers
    /// already saved in models unreadable as this schema.
    /// </summary>
    public class CopiedElementFromViewToViewInfoSchemaProvider : IProvider<GeneralElementSchema<CopiedElementFromViewToViewInfo>>
    {
        public GeneralElementSchema<CopiedElementFromViewToViewInfo> Provide()
        {
            return new GeneralElementSchema<CopiedElementFromViewToViewInfo>(
                new Guid("784412A7-16DE-4FF2-A9FA-472A757CDD26"),
                "Tools4Revit_Copied_Element_From_View_Schema",
                "Entity for persisting copied element infos",
                nameof(GeneralElementSchema<CopiedElementFromViewToViewInfo>.Info));
        }
    }

    public class CopiedElementFromViewToViewProvider : DallaZo.Common.Persistance.ExtendedData.InfoFromExtendedDataSchemaProvider<CopiedElementFromViewToViewInfo>, DallaZo.Common.ValueProviders.Interfaces.IValueSetter<Autodesk.Revit.DB.Element, CopiedElementFromViewToViewInfo>
    {
        public CopiedElementFromViewToViewProvider()
            : base(new CopiedElementFromViewToViewInfoSchemaProvider())
        {
        }

        /// <summary>
        /// Returns true even when no schema provider is set, in which case nothing is saved.
        /// </summary>
        public bool SetValue(Element element, CopiedElementFromViewToViewInfo info)
        {
            PersistanceSchemaProvider?.Provide()
                .SaveInfo(element, info);
            return true;
        }

        /// <summary>
        /// Removes every stored entry of this schema from the element. Like SetValue, it reports
        /// true unconditionally.
        /// </summary>
        public bool ClearPersistedData(Element element)
        {
            PersistanceSchemaProvider?.Provide()
                .DeleteAllFrom(element);
            return true;
        }

        /// <summary>
        /// The null-conditional chain gives false when the provider or schema is missing, rather
        /// than throwing.
        /// </summary>
        public bool HasInfo(Element element)
        {
            return PersistanceSchemaProvider?.Provide()?.HasInfo(element) == true;
        }
    }
}

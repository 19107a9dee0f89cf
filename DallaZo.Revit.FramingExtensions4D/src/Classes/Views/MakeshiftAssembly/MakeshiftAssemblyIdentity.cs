using System;
using Autodesk.Revit.DB;
using DallaZo.ElementUtils.PersistanceUtils;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly
{
    /// <summary>
    /// The link of a view to the host it was made for, kept on the view.
    /// </summary>
    public class MakeshiftAssemblyIdentity
    {
        private static readonly GeneralElementSchema<MakeshiftAssemblyIdentity> Schema =
            new GeneralElementSchema<MakeshiftAssemblyIdentity>(new Guid("5D0C5A8E-3B7F-4C21-9E64-2F1B8A7D4C30"),
                "Tools4Revit_Makeshift_Assembly_Identity_Schema", "Entity for persisting the host of a view",
                nameof(GeneralElementSchema<MakeshiftAssemblyIdentity>.Info));

        /// <summary>
        /// The parameterless constructor lets the schema rebuild the identity when it reads it.
        /// </summary>
        public MakeshiftAssemblyIdentity()
        {
        }

        public MakeshiftAssemblyIdentity(string hostUid)
        {
            HostUid = hostUid;
        }

        public string HostUid { get; set; }

        public void PersistOn(ViewSection section)
        {
            Schema.SaveInfo(section, this);
        }

        /// <summary>
        /// The identity kept on the view, or null.
        /// </summary>
        public static MakeshiftAssemblyIdentity ReadFrom(View view)
        {
            return Schema.HasInfo(view) ? Schema.Info : null;
        }
    }
}

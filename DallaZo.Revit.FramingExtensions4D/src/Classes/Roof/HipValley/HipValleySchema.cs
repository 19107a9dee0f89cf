using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using System;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Roof.HipValley
{
    // Schema to store custom data:
    // Hip/Valley data
    // Each hip/valley item
    // Each Host

    public class HipValleySchema
    {
        /// <summary>
        /// The settable SchemaGuid lets callers redirect Lookup and creation to another schema id.
        /// </summary>
        static Guid _schemaGuid = new Guid("59BC8DF2-7168-4697-9F00-F18AAEC47B03");

        static readonly string _schemaName = "t4r_RoofHipValleyInfo";
        static readonly string _documentation = "Schema for inserted hip/valley rafter info";
        static readonly string _fieldName = "Info";

        public static string FieldName { get => _fieldName; }

        /// <summary>
        /// Use this guid if for some reason, use other guid from default. 
        /// </summary>
        public static Guid SchemaGuid { get => _schemaGuid; set => _schemaGuid = value; }

        /// <summary>
        /// A schema is fixed once Finish registers it under its guid. Changing the name, field or
        /// access level requires a new guid.
        /// </summary>
        private static Schema CreateSchema()
        {
            SchemaBuilder schemaBuilder = new SchemaBuilder(_schemaGuid);

            // Need to have full aceess to this data since other plugins can change this data. Can also restrict to initi
            schemaBuilder.SetReadAccessLevel(AccessLevel.Public);
            // Need to have full aceess to this data since other plugins can change this data. Can also restrict to initi
            schemaBuilder.SetWriteAccessLevel(AccessLevel.Public);
            // The vendor id is one of the values the schema registers with.
            schemaBuilder.SetVendorId("NORSATIA");

            // Name of the schema and required unique field. So, names should be different and will be by design in different plugins
            // But if they are same, then the data also override each other. So, would be a prblem if multiple plugins storing data but changing uids to save same guid
            schemaBuilder.SetSchemaName(_schemaName);

            // optional
            if (_documentation != null)
                schemaBuilder.SetDocumentation(_documentation);

            // each separate field can be field with map / array / bool / whatever.
            // as we need single field to store dictionary, we are using map as field
            FieldBuilder fieldBuilder = schemaBuilder.AddMapField(_fieldName, typeof(string), typeof(string));
            // The field stores string-to-string pairs, so callers must serialize structured record
            // data into strings.
            fieldBuilder.SetDocumentation(_documentation);

            return schemaBuilder.Finish();
        }

        /// <summary>
        /// Returns null when the schema is not registered yet or when Lookup throws. It never
        /// creates a schema, so read paths can detect "no data".
        /// </summary>
        public static Schema GetSchema()
        {
            try
            {
                return Schema.Lookup(_schemaGuid);
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Creates the schema only if Lookup finds none, so repeated calls reuse one registration.
        /// Any failure returns null instead of throwing.
        /// </summary>
        public static Schema GetOrCreateSchema()
        {
            try
            {
                Schema schema = Schema.Lookup(_schemaGuid);

                if (schema == null)
                {
                    schema = CreateSchema();
                }

                return schema;
            }
            catch
            {
            }

            return null;
        }
    }
}

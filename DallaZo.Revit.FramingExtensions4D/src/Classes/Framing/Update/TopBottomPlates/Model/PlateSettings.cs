/*
 * Pairs a connection block with extra plate settings and reads a common type info from the block's
 * first definition item.
 */
using System.Linq;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using DallaZo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomPlates.Model
{
    public class PlateSettings
    {
        public CustomConnectionBase Block { get; set; }

        /// <summary>
        /// Initialized so readers get an object unless null is assigned.
        /// </summary>
        public PlateAdditionalSettings Settings { get; set; } = new PlateAdditionalSettings();

        public CommonTypeInfoBase GetFirstCommonTypeInfoBase()
        {
            // A null anywhere in the chain, or empty Items, yields null instead of throwing; later
            // items are ignored.
            return Block?.Definition
                ?.Items
                ?.FirstOrDefault()
                ?.TypeDefinition
                ?.ToCommonTypeInfoBase();
        }
    }
}

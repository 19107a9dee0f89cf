/*
 * Vendor, product name and version constants read by the assembly-level AgentAssembly attribute.
 */
using System;

namespace Sp.Agent
{
    internal static class SpProduct
    {
        #region Public Fields

        public const string Vendor = "PELRELIA";
        public const string Name = "TOOLS 4 BIM";
        public const string Version = "2021";

        #endregion Public Fields
    }
}

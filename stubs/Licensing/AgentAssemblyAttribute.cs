// Stand-in for the licensing agent (Sp.Agent.AgentAssemblyAttribute): names the vendor, product
// and version whose licence an assembly's protected code asks for.
using System;

namespace Sp.Agent
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class AgentAssemblyAttribute : Attribute
    {
        public AgentAssemblyAttribute(string vendor, string product, string version)
        {
            Vendor = vendor;
            Product = product;
            Version = version;
        }

        public string Vendor { get; }
        public string Product { get; }
        public string Version { get; }
    }
}

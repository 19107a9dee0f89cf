// Stand-in for the code-protection runtime (Slps.Engine.Execution.Internal.ExecutionServices):
// it stands for a licence server, so it always refuses. It maps no key to any method and runs
// nothing: every call reports that there is no licence.
using System;
using System.Reflection;
using Sp.Agent;

namespace Slps.Engine.Execution.Internal
{
    public static class ExecutionServices
    {
        /// <summary>
        /// Would run the protected method the keys stand for on the instance. No licence is ever
        /// granted, so it throws <see cref="NotLicensedException"/> for the product named by the
        /// instance's assembly.
        /// </summary>
        public static object ExecuteMethod(object instance, string typeKey, string methodKey, object[] arguments, Type[] typeArguments, Type[] methodArguments)
        {
            var product = instance?.GetType().Assembly.GetCustomAttribute<AgentAssemblyAttribute>();
            throw new NotLicensedException(product == null
                ? "There is no licence for this product."
                : $"There is no licence for {product.Product} {product.Version} ({product.Vendor}).");
        }
    }

    /// <summary>
    /// The licence server refused to run protected code.
    /// </summary>
    public class NotLicensedException : Exception
    {
        public NotLicensedException(string message) : base(message) { }
    }
}

// Stand-in for the Revit API (Autodesk.Revit.Attributes: TransactionAttribute, RegenerationAttribute):
// how an external command tells Revit the transaction and regeneration modes it runs in. The
// stand-in runs every command the same way, so it reads neither.
using System;

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode
    {
        Manual = 1
    }

    public enum RegenerationOption
    {
        Manual = 1
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RegenerationAttribute : Attribute
    {
        public RegenerationAttribute(RegenerationOption option)
        {
        }
    }
}

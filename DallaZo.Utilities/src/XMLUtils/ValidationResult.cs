/*
 * Reports whether an XML validation succeeded or failed, as two values.
 */
namespace DallaZo.Utilities.XMLUtils
{
    public enum ValidationResult
    {
        Success,
        Failed
    }
}

/*
 * Reports whether an XML read succeeded or failed, as two values.
 */
namespace DallaZo.Utilities.XMLUtils
{
    public enum ReadResult
    {
        Success,
        Failed
    }
}

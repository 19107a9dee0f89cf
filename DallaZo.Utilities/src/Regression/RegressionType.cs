/*
 * Lists the curve shapes a regression can take: linear, logarithmic or power.
 */
namespace DallaZo.Utilities.Regression
{
    public enum RegressionType
    {
        Linear,
        Logarithmic,
        Power
    }
}

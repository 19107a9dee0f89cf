namespace DallaZo.Revit.UnitUtilities
{
    /// <summary>
    /// Values in display units converted to the Revit API's internal units.
    /// </summary>
    public static class UnitsToApiConversionExtensionMethods
    {
        /// <summary>
        /// Revit keeps masses in kilograms, so the value stays as it is.
        /// </summary>
        public static double DUT_KILOGRAMS_MASS_ToApi(this double kilograms)
        {
            return kilograms;
        }
    }
}

using System.Globalization;
using System.Threading;

namespace Ac.Mui.Utils
{
    /// <summary>
    /// The culture the tools format and read numbers in.
    /// </summary>
    public static class Culture
    {
        /// <summary>
        /// The culture of the session before any tool changed it.
        /// </summary>
        private static readonly CultureInfo OriginalCulture = Thread.CurrentThread.CurrentCulture;

        /// <summary>
        /// Gives the session its original culture back.
        /// </summary>
        public static void ResetCurrentCultureToOriginal()
        {
            Thread.CurrentThread.CurrentCulture = OriginalCulture;
        }

        /// <summary>
        /// Keeps the current culture but writes numbers the English way: "1,234.5".
        /// </summary>
        public static void SetEnglishDecimalNumberFormat()
        {
            var culture = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            culture.NumberFormat.NumberDecimalSeparator = ".";
            culture.NumberFormat.NumberGroupSeparator = ",";
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }
}

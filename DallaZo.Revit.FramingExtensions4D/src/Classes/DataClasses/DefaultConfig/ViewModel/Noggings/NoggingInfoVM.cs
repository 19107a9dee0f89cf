using DallaZo.Revit.FramingExtensions4D.Classes.Mark;

namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings
{
    /// <summary>
    /// A nogging row tab. Rows of one kind are told apart by a Roman numeral from their index.
    /// </summary>
    public class NoggingInfoVM : IRuleParameterExtendedProvider
    {
        public string TAG { get; set; }
        public string GroupName { get; set; }
        public string DisplayName { get; set; }
        public bool IsVisible { get; set; } = true;
        public StudType StudsType { get; set; }

        /// <summary>
        /// The row's place among the rows of its kind, from 0.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// The suffix of a row's caption: index 0 gives " I", index 3 gives " IV".
        /// </summary>
        public static string GetRomanNumberFromIndex(int index)
        {
            int[] values = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
            string[] numerals = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
            string roman = "";
            int number = index + 1;
            for (int i = 0; i < values.Length; i++)
            {
                for (; number >= values[i]; number -= values[i])
                {
                    roman += numerals[i];
                }
            }
            return " " + roman;
        }
    }
}

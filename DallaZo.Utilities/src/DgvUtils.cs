using System.Windows.Forms;

namespace DallaZo.Utilities
{
    /// <summary>
    /// Grid helpers.
    /// </summary>
    public static class DgvUtils
    {
        /// <summary>
        /// Sizes every column to its header and cells; the user can still resize them after.
        /// </summary>
        public static void SetAutoColumnWidths(DataGridView dataGridView)
        {
            dataGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }
    }
}

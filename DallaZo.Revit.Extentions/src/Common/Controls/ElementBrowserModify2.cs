using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Ac.Mui;
using Autodesk.Revit.DB;
using DallaZo.Revit.Extentions.Common.Controls.Modify2.Controllers.ModifyModlessFormControls;

namespace DallaZo.Revit.Extentions.Common.Controls
{
    /// <summary>
    /// Lists elements with their parameters in a grid; an edited cell is written to the element.
    /// </summary>
    public class ElementBrowserModify2 : UserControl
    {
        public BidBrowser bidBrowser = new BidBrowser { Dock = DockStyle.Fill };
        public FormMultiConfigurationController FormMultiConfigurationController = new FormMultiConfigurationController();
        public BrowserElementsManager _bem = new BrowserElementsManager();
        public Label labelNumberOfRowsValue = new Label { AutoSize = true };

        /// <summary>
        /// Whether an edit may open a transaction of its own (a modal form, shown while Revit waits).
        /// Otherwise an edit made while no transaction is open waits for Revit's API context.
        /// </summary>
        public bool TryToUseTransactionForChangeValue;

        private ElementInfoControlerModify2 _controller;
        private Func<List<ElementInfoCS>> _collectElements;
        private Action<ElementInfoCS> _collectAdditionalInfo;
        private DataTable _table;
        private bool _filling;

        public ElementBrowserModify2()
        {
            var top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            top.Controls.Add(FormMultiConfigurationController._checkBoxUpdateParametersByFormulas);
            top.Controls.Add(FormMultiConfigurationController._tableLayoutPanelConfigurationControls);
            top.Controls.Add(_bem.CheckBoxDynamicSectionBox);
            top.Controls.Add(new Label { Text = Localization.GetString("labelNumberOfRows", "Rows:"), AutoSize = true });
            top.Controls.Add(labelNumberOfRowsValue);
            Controls.Add(bidBrowser);
            Controls.Add(top);
            bidBrowser.dataGridView.CellValueChanged += DataGridView_CellValueChanged;
        }

        /// <summary>
        /// Lists what collectElements gives; it is asked again on each reload.
        /// </summary>
        public void ShowElements(ElementInfoControlerModify2 controller, Func<List<ElementInfoCS>> collectElements, Action<ElementInfoCS> collectAdditionalInfo)
        {
            _controller = controller;
            _collectElements = collectElements;
            _collectAdditionalInfo = collectAdditionalInfo;
            ReloadSelectedParameterAndRefreshBidBrowser();
        }

        public void ReloadSelectedParameterAndRefreshBidBrowser()
        {
            _filling = true;
            BrowserGridView grid = bidBrowser.dataGridView;
            _table = _controller.CreateTable(_collectElements());
            grid.Fill(_table);
            grid.Columns[ElementInfoControlerModify2.ElementColumn].Visible = false;
            grid.Columns[ElementInfoControlerModify2.ParametersColumn].Visible = false;
            grid.Columns["Id"].ReadOnly = true;
            grid.Columns["Name"].ReadOnly = true;
            labelNumberOfRowsValue.Text = grid.Rows.Count.ToString();
            _filling = false;
        }

        public List<ElementInfoCS> GetSelectedElementInfoCSList()
        {
            return bidBrowser.dataGridView.SelectedCells.Cast<DataGridViewCell>().Select(c => c.OwningRow).Distinct()
                .Select(GetElementInfo).Where(i => i != null).ToList();
        }

        public DataGridViewRow GetRow(Element element)
        {
            return bidBrowser.dataGridView.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => GetElementInfo(r)?.Element.Id == element.Id);
        }

        /// <summary>
        /// Shows the element's values again; the row of an element no longer in the model goes.
        /// </summary>
        public void UpdateData(Element element)
        {
            DataGridViewRow row = GetRow(element);
            if (row == null)
            {
                return;
            }
            _filling = true;
            if (element.Document.GetElement(element.Id) == null)
            {
                bidBrowser.dataGridView.Rows.Remove(row);
            }
            else
            {
                var info = new ElementInfoCS(element);
                _collectAdditionalInfo?.Invoke(info);
                DataRow values = _table.NewRow();
                _controller.FillRow(values, info);
                row.SetValues(BrowserGridView.GetValues(values));
            }
            labelNumberOfRowsValue.Text = bidBrowser.dataGridView.Rows.Count.ToString();
            _filling = false;
        }

        private static ElementInfoCS GetElementInfo(DataGridViewRow row)
        {
            return row.Cells[ElementInfoControlerModify2.ElementColumn].Value as ElementInfoCS;
        }

        private void DataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (_filling || e.RowIndex < 0)
            {
                return;
            }
            DataGridViewRow row = bidBrowser.dataGridView.Rows[e.RowIndex];
            Element element = GetElementInfo(row)?.Element;
            string parameterName = bidBrowser.dataGridView.Columns[e.ColumnIndex].Name;
            object value = row.Cells[e.ColumnIndex].Value;
            if (element == null)
            {
                return;
            }
            if (TryToUseTransactionForChangeValue || element.Document.IsModifiable)
            {
                _controller.ChangeValue(element, parameterName, value);
                UpdateData(element);
            }
            else
            {
                Runner.EnqueueTask(app =>
                {
                    _controller.ChangeValue(element, parameterName, value);
                    UpdateData(element);
                });
            }
        }
    }

    /// <summary>
    /// The grid of the element browser, beside it the place a tool adds its own panel to, and its
    /// buttons and menu.
    /// </summary>
    public class BidBrowser : UserControl
    {
        public TableLayoutPanel tableLayoutPanelLeftSide = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 1 };
        public BrowserGridView dataGridView = new BrowserGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
        public ContextMenuStrip GridContextMenu = new ContextMenuStrip();
        public Button GenericButton = new Button { AutoSize = true, Visible = false };
        public Button buttonDrawTable = new Button { AutoSize = true, Visible = false };
        public Button buttonExport2Excel = new Button { AutoSize = true, Visible = false };

        public BidBrowser()
        {
            tableLayoutPanelLeftSide.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            tableLayoutPanelLeftSide.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tableLayoutPanelLeftSide.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            tableLayoutPanelLeftSide.Controls.Add(dataGridView, 0, 0);
            tableLayoutPanelLeftSide.SetColumnSpan(dataGridView, 2);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { GenericButton, buttonDrawTable, buttonExport2Excel });
            Controls.Add(tableLayoutPanelLeftSide);
            Controls.Add(buttons);

            GridContextMenu.Items.Add(new ToolStripMenuItem(Localization.GetString("menuItemCopyValue", "Copy value"), null,
                (s, e) => Clipboard.SetText(Convert.ToString(dataGridView.CurrentCell?.Value) ?? "")) { Name = "menuItemCopyValue" });
            GridContextMenu.Items.Add(new ToolStripMenuItem(Localization.GetString("menuItemDeleteRows", "Remove rows from the list"), null,
                (s, e) =>
                {
                    foreach (var row in dataGridView.SelectedCells.Cast<DataGridViewCell>().Select(c => c.OwningRow).Distinct().ToList())
                    {
                        dataGridView.Rows.Remove(row);
                    }
                }) { Name = "menuItemDeleteRows" });
            dataGridView.ContextMenuStrip = GridContextMenu;
        }
    }

    /// <summary>
    /// The browser's grid. Its rows are added from the table, not bound to it, so that Rows.Remove
    /// takes out the row it is given (under Mono a grid bound to a table drops its last row
    /// instead); each fill raises DataSourceChanged, as binding a new table does.
    /// </summary>
    public class BrowserGridView : DataGridView
    {
        public void Fill(DataTable table)
        {
            Rows.Clear();
            Columns.Clear();
            foreach (DataColumn column in table.Columns)
            {
                Columns[Columns.Add(column.ColumnName, column.ColumnName)].ValueType = column.DataType;
            }
            foreach (DataRow row in table.Rows)
            {
                Rows.Add(GetValues(row));
            }
            OnDataSourceChanged(EventArgs.Empty);
        }

        /// <summary>
        /// The values of a table row for the grid's cells, an empty one as null.
        /// </summary>
        public static object[] GetValues(DataRow row)
        {
            return row.ItemArray.Select(v => v is DBNull ? null : v).ToArray();
        }
    }

    /// <summary>
    /// The browser's controls for its parameter configurations, which the tools here do not show.
    /// </summary>
    public class FormMultiConfigurationController
    {
        public CheckBox _checkBoxUpdateParametersByFormulas = new CheckBox { AutoSize = true, Visible = false };
        public TableLayoutPanel _tableLayoutPanelConfigurationControls = new TableLayoutPanel { AutoSize = true, Visible = false };
    }

    /// <summary>
    /// The browser's options for the elements it lists; their state is kept with the window.
    /// </summary>
    public class BrowserElementsManager
    {
        public CheckBox CheckBoxDynamicSectionBox = new CheckBox { AutoSize = true, Visible = false };
    }
}

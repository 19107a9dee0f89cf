using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.Extentions.Common.Controls.Modify2.Controllers.ModifyModlessFormControls
{
    /// <summary>
    /// What the element browser shows of elements, and how an edit goes back to them: a table with a
    /// row per element, its id and name, a column per parameter any of them has, and two hidden
    /// columns with the row's element information and the names of the element's own parameters,
    /// the only cells of the row that can be edited.
    /// </summary>
    public class ElementInfoControlerModify2
    {
        public const string ElementColumn = "AGAElementHid";
        public const string ParametersColumn = "AGAElementHIDParameters";

        /// <summary>
        /// The elements of the categories that the filter lets through, whose name holds the search
        /// text (all with an empty one); their types only when asked. collectAdditionalInfo adds what
        /// a tool shows with each.
        /// </summary>
        public List<ElementInfoCS> GetElementInfos(Document doc, HashSet<int> categoryIds, string searchText, bool includeElementTypes, Func<Element, bool> filter, Action<ElementInfoCS> collectAdditionalInfo)
        {
            var infos = new List<ElementInfoCS>();
            foreach (Element element in new FilteredElementCollector(doc))
            {
                if (element.Category == null || !categoryIds.Contains(element.Category.Id.IntegerValue)
                    || (!includeElementTypes && element is ElementType)
                    || (!string.IsNullOrEmpty(searchText) && element.Name.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) < 0)
                    || (filter != null && !filter(element)))
                {
                    continue;
                }
                var info = new ElementInfoCS(element);
                collectAdditionalInfo?.Invoke(info);
                infos.Add(info);
            }
            return infos;
        }

        public DataTable CreateTable(List<ElementInfoCS> infos)
        {
            var table = new DataTable();
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("Name", typeof(string));
            foreach (string name in infos.SelectMany(i => i.Element.Parameters.Select(p => p.Definition.Name)).Distinct().OrderBy(n => n))
            {
                if (!table.Columns.Contains(name))
                {
                    table.Columns.Add(name, typeof(object));
                }
            }
            table.Columns.Add(ElementColumn, typeof(ElementInfoCS));
            table.Columns.Add(ParametersColumn, typeof(HashSet<string>));
            foreach (var info in infos)
            {
                DataRow row = table.NewRow();
                FillRow(row, info);
                table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>
        /// Writes the element's values into its row; a parameter without a column is left out.
        /// </summary>
        public void FillRow(DataRow row, ElementInfoCS info)
        {
            row["Id"] = info.Element.Id.IntegerValue;
            row["Name"] = info.Element.Name;
            var names = new HashSet<string>();
            foreach (Parameter parameter in info.Element.Parameters)
            {
                string name = parameter.Definition.Name;
                if (name != "Id" && name != "Name" && row.Table.Columns.Contains(name))
                {
                    row[name] = GetValue(parameter) ?? DBNull.Value;
                    names.Add(name);
                }
            }
            row[ElementColumn] = info;
            row[ParametersColumn] = names;
        }

        /// <summary>
        /// Writes an edited value to the element's parameter: in the transaction open in the
        /// document, else in one of its own. False, and nothing changed, when the element has no
        /// such parameter or the value does not read as the parameter's kind of value (numbers in the
        /// current culture).
        /// </summary>
        public bool ChangeValue(Element element, string parameterName, object value)
        {
            Document doc = element.Document;
            if (doc.IsModifiable)
            {
                return SetValue(element.LookupParameter(parameterName), Convert.ToString(value, CultureInfo.CurrentCulture));
            }
            using (var transaction = new Transaction(doc, parameterName))
            {
                transaction.Start();
                bool changed = SetValue(element.LookupParameter(parameterName), Convert.ToString(value, CultureInfo.CurrentCulture));
                if (changed)
                {
                    transaction.Commit();
                }
                else
                {
                    transaction.RollBack();
                }
                return changed;
            }
        }

        private static object GetValue(Parameter parameter)
        {
            switch (parameter.StorageType)
            {
                case StorageType.String: return parameter.AsString();
                case StorageType.Double: return parameter.AsDouble();
                case StorageType.Integer: return parameter.AsInteger();
                case StorageType.ElementId: return parameter.AsElementId().IntegerValue;
                default: return null;
            }
        }

        private static bool SetValue(Parameter parameter, string text)
        {
            switch (parameter?.StorageType)
            {
                case StorageType.String:
                    return parameter.Set(text);
                case StorageType.Double:
                    return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out double number) && parameter.Set(number);
                case StorageType.Integer:
                    return int.TryParse(text, out int integer) && parameter.Set(integer);
                case StorageType.ElementId:
                    return int.TryParse(text, out int id) && parameter.Set(new ElementId(id));
                default:
                    return false;
            }
        }
    }
}

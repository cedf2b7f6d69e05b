// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Brivelin.CyCore.Export
{
    /// <summary>A column of a table of report values: the property it shows, its header, whether it is read only.</summary>
    public class ColumnInfo
    {
        public ColumnInfo(string dataPropertyName, string headerText, bool readOnly)
        {
            DataPropertyName = dataPropertyName;
            HeaderText = headerText;
            ReadOnly = readOnly;
        }

        public string DataPropertyName { get; }
        public string HeaderText { get; }
        public bool ReadOnly { get; }

        /// <summary>Sets the grid's columns to these (in this order), bound to the properties they name.</summary>
        public static void InitDataGrid(List<ColumnInfo> columns, DataGridView grid)
        {
            grid.AutoGenerateColumns = false;
            grid.Columns.Clear();
            foreach (ColumnInfo info in columns)
                grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = info.DataPropertyName, HeaderText = info.HeaderText, ReadOnly = info.ReadOnly, Name = info.DataPropertyName });
        }
    }
}

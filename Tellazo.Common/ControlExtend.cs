using System.Windows.Forms;

namespace Tellazo.Common
{
    /// <summary>
    /// Grid set-up shared by the views.
    /// </summary>
    public static class ControlExtend
    {
        public static void SetGridViewAttribute(this DataGridView view)
        {
            view.AutoGenerateColumns = false;
            view.AllowUserToAddRows = false;
            view.AllowUserToDeleteRows = false;
            view.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            view.RowHeadersVisible = false;
        }

        /// <summary>
        /// One text column per row of cols: name and bound property [i,0], header [i,1], width [i,2].
        /// </summary>
        public static void SetGridViewColumns(this DataGridView view, string[,] cols)
        {
            for (int i = 0; i < cols.GetLength(0); i++)
            {
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                column.Name = cols[i, 0];
                column.DataPropertyName = cols[i, 0];
                column.HeaderText = cols[i, 1];
                column.Width = int.Parse(cols[i, 2]);
                view.Columns.Add(column);
            }
        }
    }
}

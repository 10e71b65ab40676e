/*
 * Lets the user choose an Excel file and one of its sheets, then copies that sheet into a new
 * table whose columns are the entries given to AddColumn. Setting FileName, from code or through
 * the file button, opens the file and fills the sheet list. The import button then reads the
 * chosen sheet, copies it row by row and column by column, and closes the dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Tellazo.Office;

namespace Tellazo.Dialog
{
	/// <summary>
	/// Imports one sheet of an Excel file: the user picks the file and the sheet, and Data holds
	/// one column per AddColumn entry, filled from the sheet column whose header is that entry's
	/// header text.
	/// </summary>
	public class ExcelImportDialog : Form
	{
		List<string[]> _columns = new List<string[]>();
		Excel _excel;
		DataTable _data;

		public ExcelImportDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Rows of name, header text, width and an unused fourth field.
		/// </summary>
		public void AddColumn(string[,] cols)
		{
			for (int i = 0; i < cols.GetLength(0); i++)
			{
				// Only the name and the header text of each row are kept. Arrays with fewer than
				// two columns throw here.
				_columns.Add(new string[] { cols[i, 0], cols[i, 1] });
			}
		}

		public DataTable Data
		{
			get { return _data; }
		}

		/// <summary>
		/// Setting it opens the file and lists its sheets.
		/// </summary>
		public string FileName
		{
			get { return textBoxFile.Text; }
			set
			{
				textBoxFile.Text = value;
				_excel = new Excel();
				_excel.FileName = value;
				comboBoxSheet.Items.Clear();
				if (_excel.SheetNames != null)
				{
					comboBoxSheet.Items.AddRange(_excel.SheetNames.ToArray());
				}
				if (comboBoxSheet.Items.Count > 0)
				{
					comboBoxSheet.SelectedIndex = 0;
				}
			}
		}

		private void buttonFile_Click(object sender, EventArgs e)
		{
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				FileName = openFileDialog.FileName;
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Without an opened file or a chosen sheet, the click does nothing and the dialog
			// stays open.
			if (_excel == null || comboBoxSheet.SelectedItem == null)
			{
				return;
			}
			DataTable sheet = _excel.Read(comboBoxSheet.SelectedItem.ToString());
			_data = new DataTable();
			foreach (string[] column in _columns)
			{
				// A name given twice makes Columns.Add throw, so names must be distinct.
				_data.Columns.Add(column[0]);
			}
			foreach (DataRow source in sheet.Rows)
			{
				DataRow row = _data.NewRow();
				foreach (string[] column in _columns)
				{
					// A header missing from the sheet leaves that column DBNull in every row
					// instead of failing.
					if (sheet.Columns.Contains(column[1]))
					{
						row[column[0]] = source[column[1]];
					}
				}
				_data.Rows.Add(row);
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		private void InitializeComponent()
		{
			this.textBoxFile = new TextBox();
			this.buttonFile = new Button();
			this.comboBoxSheet = new ComboBox();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.openFileDialog = new OpenFileDialog();
			this.SuspendLayout();
			this.textBoxFile.Location = new Point(12, 12);
			this.textBoxFile.ReadOnly = true;
			this.textBoxFile.Size = new Size(280, 21);
			this.buttonFile.Location = new Point(298, 11);
			this.buttonFile.Size = new Size(75, 23);
			this.buttonFile.Text = "选择文件";
			this.buttonFile.Click += new EventHandler(this.buttonFile_Click);
			this.comboBoxSheet.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxSheet.Location = new Point(12, 42);
			this.comboBoxSheet.Size = new Size(280, 20);
			this.buttonOK.Location = new Point(217, 75);
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.Text = "导入";
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(298, 75);
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.Text = "取消";
			this.openFileDialog.Filter = "Excel|*.xlsx;*.xls";
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(385, 110);
			this.Controls.Add(this.textBoxFile);
			this.Controls.Add(this.buttonFile);
			this.Controls.Add(this.comboBoxSheet);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "导入Excel";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private TextBox textBoxFile;
		private Button buttonFile;
		private ComboBox comboBoxSheet;
		private Button buttonOK;
		private Button buttonCancel;
		private OpenFileDialog openFileDialog;
	}
}

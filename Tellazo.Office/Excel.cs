/*
 * Builds .xlsx workbooks from headers, string rows or a DataGridView, and reads sheets of .xls or
 * .xlsx files into a DataTable. Writing works on the shared _workbook and _sheet. AddSheet picks
 * the target sheet and resets _row, SetHeaders fills row 1, each SetValues call writes the row at
 * _row and moves it down, and Save writes the file. Reading starts by setting FileName, which
 * chooses a path by extension, lists the sheet names and, for .xlsx, loads the file into
 * _workbook. Read(sheet) then fills _table, through the Jet OLE DB provider for .xls and through
 * ClosedXML for .xlsx.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using ClosedXML.Excel;

namespace Tellazo.Office
{
    public class Excel
    {
        /// <summary>
        /// Number of table columns found by the last .xlsx read; .xls reads leave it unchanged.
        /// </summary>
        public int ColumnCount
        {
            get { return _columnCount; }
        }
        public int RowCount
        {
            get { return _rowCount; }
        }

        public List<List<string>> Cells
        {
            get { return _cells; }
        }
        /// <summary>
        /// Holds the result of the latest Read, or null before any read has set it.
        /// </summary>
        public DataTable Table
        {
            get { return _table; }
        }
        /// <summary>
        /// Starts as an empty workbook for writing. Setting FileName to an .xlsx file replaces it
        /// with the loaded workbook, so sheets added afterwards go into that workbook and are saved
        /// with it.
        /// </summary>
        XLWorkbook _workbook = new XLWorkbook();
        /// <summary>
        /// Makes the new sheet the target of SetHeaders and SetValues; data rows begin at row 2,
        /// under the header row.
        /// </summary>
        public void AddSheet(string name)
        {
            _sheet = _workbook.Worksheets.Add(name);
            _row = 2;
        }

        /// <summary>
        /// Writes the names into row 1 from column A and styles only the cells written. With three
        /// names, j ends at 4, so the range is A1:C1 and columns 1 to 3 are sized to their
        /// contents.
        /// </summary>
        public void SetHeaders(IEnumerable<string> names)
        {
            int j = 1;
            foreach (var item in names)
            {
                _sheet.Cell(1, j++).Value = item;
            }
            var rg = _sheet.Range(1, 1, 1, j - 1);
            rg.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            rg.Style.Font.Bold = true;
            rg.Style.Fill.BackgroundColor = XLColor.BabyBlue;
            _sheet.Columns(1, j - 1).AdjustToContents();
        }
        /// <summary>
        /// Writes one row at _row starting in column A, then moves _row down, so consecutive calls
        /// fill consecutive rows.
        /// </summary>
        public void SetValues(IEnumerable<string> values)
        {
            int j = 1;
            foreach (var item in values)
            {
                _sheet.Cell(_row, j++).Value = item;
            }
            _row++;
        }
        /// <summary>
        /// Exports the grid's visible columns, writing each cell's formatted display text rather
        /// than its underlying value.
        /// </summary>
        public void AddSheet(string name, DataGridView grid)
        {
            // If the sheet already exists, only the grid rows are appended, without headers, under
            // its last used row.
            if (_workbook.Worksheets.TryGetWorksheet(name, out _sheet))
            {
                _row = _sheet.LastRowUsed().RowNumber() + 1;
            }
            else
            {
                _sheet = _workbook.Worksheets.Add(name);
                _sheetName = name;
                _row = 2;
                List<string> lst = new List<string>();
                foreach (DataGridViewColumn column in grid.Columns)
                {
                    if (column.Visible)
                    {
                        lst.Add(column.HeaderText);
                    }
                }
                // SetHeaders sizes the columns to the header text; the loop below then replaces
                // those widths with widths taken from the grid.
                SetHeaders(lst);
                {
                    int k = 1;
                    for (int i = 0; i < grid.Columns.Count; i++)
                    {
                        if (grid.Columns[i].Visible)
                        {
                            // The grid's pixel width divided by 6 gives the Excel width, so a 120
                            // px column becomes width 20. k advances only for visible columns, so
                            // hidden ones leave no gap.
                            _sheet.Column(k++).Width = grid.Columns[i].Width / 6.0;
                        }
                    }
                }
            }
            {
                for (int i = 0; i < grid.RowCount; i++)
                {
                    // The new-row placeholder of an editable grid holds no data.
                    if (grid.Rows[i].IsNewRow) continue;
                    List<string> lst = new List<string>();
                    for (int j = 0; j < grid.Columns.Count; j++)
                    {
                        // j indexes grid.Columns, and hidden columns are skipped here just as they
                        // were for the headers, so each value lands under its own header.
                        if (grid.Columns[j].Visible)
                        {
                            string value;
                            var obj = grid.Rows[i].Cells[j].FormattedValue;
                            // A cell without a formatted value becomes empty text, keeping one
                            // entry per visible column.
                            if (obj != null)
                            {
                                value = obj.ToString();
                            }
                            else
                            {
                                value = "";
                            }
                            lst.Add(value);
                        }
                    }
                    SetValues(lst);
                }
            }
        }
        /// <summary>
        /// Writes _workbook to fileName, including any sheets loaded through FileName.
        /// </summary>
        public void Save(string fileName)
        {
            _workbook.SaveAs(fileName);
        }

        string _fileName;
        /// <summary>
        /// Setting the path opens the file at once: its sheet names go into SheetNames, and an
        /// .xlsx file is also loaded into _workbook. A path with another extension changes nothing
        /// else.
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                openBook();
            }
        }
        /// <summary>
        /// Jet connection to the current .xls file; each .xls method opens and closes it within the
        /// call.
        /// </summary>
        OleDbConnection _connection;
        DataTable _table;
        string _sheetName;
        /// <summary>
        /// Sheet names of the last opened file; null until an .xls or .xlsx file has been opened.
        /// </summary>
        List<string> _sheetNames;
        public IEnumerable<string> SheetNames
        {
            get { return _sheetNames; }
        }
        /// <summary>
        /// Worksheet used by the writing methods and by readXLSX; AddSheet and readXLSX each
        /// replace it.
        /// </summary>
        IXLWorksheet _sheet;

        private void openBook()
        {
            // An extension other than .xls or .xlsx matches neither branch, so nothing is opened.
            if (fileType() == 1)
            {
                readSheetNameXLS();
            }
            if (fileType() == 2)
            {
                _workbook = new XLWorkbook(_fileName);
                readSheetNameXLSX();
            }
        }
        /// <summary>
        /// 文件类型：1：XLS;2:XLSX;其它:
        /// </summary>
        /// <returns></returns>
        int fileType()
        {
            // Only the extension is compared, lower-cased, so "Data.XLSX" gives 2 and "data.csv"
            // gives 0; the file's content is not examined.
            FileInfo fi = new FileInfo(_fileName);
            if (fi.Extension.ToLower() == ".xls")
            {
                return 1;
            }
            if (fi.Extension.ToLower() == ".xlsx")
            {
                return 2;
            }
            return 0;
        }
        /// <summary>
        /// Lists the sheet names in the order the workbook holds them.
        /// </summary>
        void readSheetNameXLSX()
        {
            _sheetNames = new List<string>();
            foreach (IXLWorksheet item in _workbook.Worksheets)
            {
                _sheetNames.Add(item.Name);
            }
        }
        void readSheetNameXLS()
        {
            string strConn = string.Format(" Provider = Microsoft.Jet.OLEDB.4.0 ; Data Source = {0};Extended Properties=\"Excel 8.0;HDR=Yes;IMEX=1;\"", _fileName);
            _connection = new OleDbConnection(strConn);
            _connection.Open();
            _sheetNames = new List<string>();
            // The restriction keeps schema entries of type TABLE, and column 2 of each row is the
            // table name. Worksheets are listed with a trailing $, so only those are kept, with
            // the $ trimmed: "Sales$" becomes "Sales".
            DataTable schemaTable = _connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
            foreach (DataRow dr in schemaTable.Rows)
            {
                string sheetName = dr[2].ToString();
                if (sheetName.EndsWith("$"))
                {
                    _sheetNames.Add(sheetName.TrimEnd('$'));
                }
            }
            _connection.Close();
        }
        /// <summary>
        /// FileName must be set first. firstName says whether row 1 holds column names. For a file
        /// that is neither .xls nor .xlsx, nothing is read and the previous table is returned.
        /// </summary>
        public DataTable Read(string sheetName, bool firstName = true)
        {
            if (fileType() == 1)
            {
                readXLS(sheetName, firstName);
            }
            if (fileType() == 2)
            {
                readXLSX(sheetName, firstName);
            }
            return _table;
        }

        /// <summary>
        /// Next row SetValues writes, 1-based, with row 1 kept for headers.
        /// </summary>
        int _row;
        int _columnCount = 0;
        int _rowCount = 0;
        List<List<string>> _cells;

        /// <summary>
        /// Copies a ClosedXML sheet into a new _table, storing every value as text.
        /// </summary>
        bool readXLSX(string sheetName, bool firstName)
        {
            _rowCount = 0;
            _columnCount = 0;
            _cells = new List<List<string>>();
            _sheet = _workbook.Worksheet(sheetName);
            _table = new DataTable();
            IXLRow row1 = _sheet.Row(1);
            // Row 1 is taken from column A to its last used cell, so an empty cell keeps its
            // column and the table's columns match the sheet's column numbers.
            IXLCells cells1 = row1.Cells(1, row1.LastCellUsed(XLCellsUsedOptions.All)?.Address.ColumnNumber ?? 1);
            if (firstName)
            {
                foreach (var item in cells1)
                {
                    // Header text becomes a column name; an empty or repeated header gets a
                    // generated name (Column1, Column2 and so on).
                    _table.Columns.Add(_table.Columns.Contains(item.GetString()) ? "" : item.GetString());
                    _columnCount++;
                }
            }
            else
            {
                // Without a header row, columns are named F0, F1, F2 and so on, one for each cell
                // in row 1's span, and row 1 is read as data below.
                int xh = 0;
                foreach (var item in cells1)
                {
                    string colName = string.Format("F{0}", xh++);
                    _table.Columns.Add(colName);
                    _columnCount++;
                }
            }
            {
                int xh = 0;
                // xh counts the rows visited, so that when row 1 is the header it is skipped on
                // the first pass.
                foreach (var row in _sheet.Rows())
                {
                    xh++;
                    if (firstName && xh == 1)
                    {
                        continue;
                    }
                    int col = 0;
                    var drow = _table.NewRow();
                    foreach (var cel in row.Cells())
                    {
                        // The table column is chosen by the cell's column number, not by its place
                        // in the loop. A row with cells in A and C fills columns 0 and 2 and
                        // leaves column 1 empty.
                        col = cel.Address.ColumnNumber;
                        // Column count runs to the last used cell of row 1; cells beyond it in
                        // later rows are dropped.
                        if (col <= _columnCount)
                        {
                            // For a formula cell the last calculated value is used. When that is
                            // null, and for a plain cell, GetString supplies the text.
                            string txt = cel.HasFormula ? cel.CachedValue?.ToString() : null;
                            if (txt == null)
                            {
                                txt = cel.GetString();
                            }
                            drow[col - 1] = txt;
                        }
                    }
                    _table.Rows.Add(drow);
                }
                return true;
            }
        }

        /// <summary>
        /// HDR tells Jet whether row 1 holds the column names. IMEX=1 makes it read columns of
        /// mixed types as text.
        /// </summary>
        void readXLS(string sheetName, bool firstName = true)
        {
            string header = "No";
            if (firstName)
            {
                header = "Yes";
            }
            string strConn = "Provider = Microsoft.Jet.OLEDB.4.0 ;"
                + @"  Data Source = " + _fileName +";Extended Properties=\"Excel 8.0;HDR="+header+";IMEX=1;\"";
            _connection = new OleDbConnection(strConn);
            _connection.Open();
            // Jet addresses a worksheet as [Name$]. Removing "]" keeps the name from closing the
            // bracket early, and a null name is treated as empty.
            string sql = string.Format(" SELECT * FROM [{0}$]", (sheetName ?? "").Replace("]", ""));
            OleDbDataAdapter oda = new OleDbDataAdapter(sql, _connection);
            DataSet ds = new DataSet();
            try
            {
                // The finally block closes the connection even when Fill throws. Open runs before
                // the try, so a failure there throws without reaching it.
                oda.Fill(ds, "table");
                _table = ds.Tables[0];
            }
            finally
            {
                _connection.Close();
            }
        }

        /// <summary>
        /// 演示:如何使用ClosedXML创建Excel文档,因为ClosedXML操作Excel基于Excel OpenXML,所以不需要安装Excel,
        /// 支持:XLSX文件格式
        /// </summary>
        /// <param name="fileName"></param>
        public static void Demo(string fileName)
        {
            // Writes a fixed contact list to fileName: a title in B2, headers in row 3 and three
            // data rows in B4:F6, with the date and amount columns formatted.
            var workBook = new XLWorkbook();
            var worksheet = workBook.Worksheets.Add("Contacts");
            worksheet.Cell("B2").Value = "Contacts";
            worksheet.Cell("B3").Value = "FName";
            worksheet.Cell("B4").Value = "John";
            worksheet.Cell("B5").Value = "Hank";
            worksheet.Cell("B6").Value = "Dagny";
            worksheet.Cell("C3").Value = "LName";
            worksheet.Cell("C4").Value = "Galt";
            worksheet.Cell("C5").Value = "Rearden";
            worksheet.Cell("C6").Value = "Taggart";
            worksheet.Cell("D3").Value = "Outcast";
            worksheet.Cell("D4").Value = true;
            worksheet.Cell("D5").Value = false;
            worksheet.Cell("D6").Value = false;
            worksheet.Cell("E3").Value = "DOB";
            worksheet.Cell("E4").Value = new DateTime(1919, 1, 21);
            worksheet.Cell("E5").Value = new DateTime(1907, 3, 4);
            worksheet.Cell("E6").Value = new DateTime(1921, 12, 15);
            worksheet.Cell("F3").Value = "Income";
            worksheet.Cell("F4").Value = 2000;
            worksheet.Cell("F5").Value = 40000;
            worksheet.Cell("F6").Value = 10000;
            var rngTable = worksheet.Range("B2:F6");
            // Column E (dates) and column F (income), rows 4 to 6.
            var rngDates = rngTable.Range("E4:E6");
            var rngMoney = rngTable.Range("F4:F6");
            rngDates.Style.NumberFormat.NumberFormatId = 15;
            rngMoney.Style.NumberFormat.Format = "$ #,##0";

            // Format the header row B3:F3 of the table
            var rngHeaders = rngTable.Range("B3:F3");
            rngHeaders.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            rngHeaders.Style.Font.Bold = true;
            rngHeaders.Style.Fill.BackgroundColor = XLColor.Aqua;
            // Add a border at the bottom of B2:F6
            rngTable.Style.Border.BottomBorder = XLBorderStyleValues.Thin;
            // Cell(1, 1) of rngTable is B2, the title cell, and merging the range's first row
            // spreads it across B2:F2.
            rngTable.Cell(1, 1).Style.Font.Bold = true;
            rngTable.Cell(1, 1).Style.Fill.BackgroundColor = XLColor.CornflowerBlue;
            rngTable.Cell(1, 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            rngTable.Row(1).Merge();
            // Add an outside border to B2:F6
            rngTable.Style.Border.OutsideBorder = XLBorderStyleValues.Thick;
            worksheet.Columns(2, 6).AdjustToContents();
            workBook.SaveAs(fileName);
        }
    }
}

/*
 * Covers the shared library pieces the tool builds on: the Excel reader and writer, the Excel
 * import dialog, the Word template filler, the folder-scanning tree control and the object/table
 * converters. Every file goes under Lab.Folder with a GUID prefix from temp, so no two tests share
 * a file. Sheets are written with the library's Excel class or directly with ClosedXML, Word files
 * with the Open XML SDK, and each is then read back for comparison.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Tellazo.Control;
using Tellazo.Dialog;
using Tellazo.Office;
using Xunit;
using TConvert = Tellazo.Common.Convert;

namespace AutoConfigTool.Tests
{
    public class LibraryTests
    {
        public LibraryTests() { Lab.Init(); }

        /// <summary>
        /// The file name is a new GUID as 32 hex digits followed by the given suffix.
        /// </summary>
        static string temp(string name) { return Path.Combine(Lab.Folder, Guid.NewGuid().ToString("N") + name); }

        /// <summary>
        /// writeSheet saves a single Sheet1 with one header row and one data row per string array.
        /// </summary>
        static string writeSheet(string[] headers, params string[][] rows)
        {
            string file = temp(".xlsx");
            Excel excel = new Excel();
            excel.AddSheet("Sheet1");
            excel.SetHeaders(headers);
            foreach (string[] row in rows) excel.SetValues(row);
            excel.Save(file);
            return file;
        }

        [Fact]
        public void Excel_writes_a_sheet_and_reads_it_back_by_header_or_as_F_columns()
        {
            string file = writeSheet(new[] { "Name", "IP" }, new[] { "cam1", "127.0.0.31" }, new[] { "cam2", "127.0.0.32" });
            Excel reader = new Excel();
            reader.FileName = file;
            Assert.Equal(new[] { "Sheet1" }, reader.SheetNames.ToArray());

            DataTable table = reader.Read("Sheet1");
            Assert.Equal(new[] { "Name", "IP" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("127.0.0.32", table.Rows[1]["IP"]);

            // Without a header row the columns are F0, F1... and row 1 is data.
            table = reader.Read("Sheet1", false);
            Assert.Equal(new[] { "F0", "F1" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(3, table.Rows.Count);
            Assert.Equal("Name", table.Rows[0]["F0"]);

            // A header row that starts after column A and repeats a header keeps each value under
            // its own header.
            file = temp(".xlsx");
            // ClosedXML writes this sheet directly, because the header row has to start at column
            // B and repeat IP.
            using (var book = new ClosedXML.Excel.XLWorkbook())
            {
                var sheet = book.AddWorksheet("Sheet1");
                sheet.Cell("B1").Value = "Name"; sheet.Cell("C1").Value = "IP"; sheet.Cell("D1").Value = "IP";
                sheet.Cell("B2").Value = "cam1"; sheet.Cell("C2").Value = "127.0.0.31"; sheet.Cell("D2").Value = "x";
                book.SaveAs(file);
            }
            reader.FileName = file;
            table = reader.Read("Sheet1");
            // The read gives four columns for the three header cells. The value under each header
            // must still sit under that header, including the repeated IP.
            Assert.Equal(4, table.Columns.Count);
            Assert.Equal("cam1", table.Rows[0]["Name"]);
            Assert.Equal("127.0.0.31", table.Rows[0]["IP"]);
        }

        [Fact]
        public void Excel_Demo_formats_the_dates_the_income_and_the_header_row_of_its_table()
        {
            string file = temp(".xlsx");
            Excel.Demo(file);
            using (var book = new ClosedXML.Excel.XLWorkbook(file))
            {
                var sheet = book.Worksheet("Contacts");
                // Built-in format 15 is a date format and 0 is General. The income column has a
                // custom currency format, and row 3 is the bold header.
                Assert.Equal(15, sheet.Cell("E6").Style.NumberFormat.NumberFormatId);
                Assert.Equal(0, sheet.Cell("D4").Style.NumberFormat.NumberFormatId);
                Assert.Equal("$ #,##0", sheet.Cell("F4").Style.NumberFormat.Format);
                Assert.True(sheet.Cell("F3").Style.Font.Bold);
                Assert.False(sheet.Cell("B4").Style.Font.Bold);
            }
        }

        [Fact]
        public void ExcelImportDialog_fills_its_columns_from_the_sheet_columns_of_the_same_header()
        {
            // The sheet's headers come in a different order from the dialog's columns and include
            // one the dialog does not ask for. ConfigTime has no matching sheet column, so it
            // stays empty.
            string file = writeSheet(new[] { "网关", "序号", "其它" }, new[] { "127.0.0.1", "1", "x" });
            ExcelImportDialog dialog = new ExcelImportDialog();
            // In each row of the column array the second entry is the sheet header it matches, and
            // the first is the resulting column name.
            dialog.AddColumn(new string[,] { { "SN", "序号", "60", "" }, { "Gate", "网关", "100", "" }, { "ConfigTime", "配置时间", "120", "" } });
            dialog.Show();
            dialog.FileName = file;
            dialog.AcceptButton.PerformClick();

            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Assert.Equal(file, dialog.FileName);
            DataTable data = dialog.Data;
            Assert.Equal(new[] { "SN", "Gate", "ConfigTime" }, data.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal("1", data.Rows[0]["SN"]);
            Assert.Equal("127.0.0.1", data.Rows[0]["Gate"]);
            Assert.Equal("", data.Rows[0]["ConfigTime"].ToString());
        }


        /// <summary>
        /// template builds a docx with one paragraph of three content controls tagged Name, Meters
        /// and Value, each holding the text ?.
        /// </summary>
        static string template()
        {
            string file = temp(".docx");
            using (WordprocessingDocument doc = WordprocessingDocument.Create(file, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                doc.AddMainDocumentPart();
                Paragraph paragraph = new Paragraph();
                foreach (string tag in new[] { "Name", "Meters", "Value" })
                {
                    paragraph.Append(new SdtRun(
                        new SdtProperties(new Tag { Val = tag }),
                        new SdtContentRun(new Run(new RunProperties(), new Text("?")))));
                }
                doc.MainDocumentPart.Document = new Document(new Body(paragraph));
            }
            return file;
        }

        /// <summary>
        /// chunkText opens an embedded part by relationship ID as its own Word document and joins
        /// all of its text runs with |.
        /// </summary>
        static string chunkText(MainDocumentPart part, string id)
        {
            using (var stream = part.GetPartById(id).GetStream())
            using (WordprocessingDocument chunk = WordprocessingDocument.Open(stream, false))
                return string.Join("|", chunk.MainDocumentPart.Document.Descendants<Text>().Select(t => t.Text));
        }

        public class Record { public string Name { get; set; } public string Meters { get; set; } public string Value { get; set; } }

        [Fact]
        public void WordTemplate_fills_copies_from_a_dictionary_and_an_object_and_writes_them_in_call_order()
        {
            string cover = temp(".docx");
            Word.Demo(cover);
            WordTemplate word = new WordTemplate();
            word.ReadTemplate(template());
            // Each SetContext call fills one copy of the template. Write then emits the copies as
            // AltChunkId1 and AltChunkId2, in call order.
            word.SetContext(new Dictionary<string, object> { { "Name", "first" }, { "Meters", 12345 }, { "Value", 12.345f } });
            // A null property keeps the template's text.
            word.SetContext(new Record { Name = "second", Meters = "5" });
            string result = temp(".docx");
            word.Write(result, cover);

            using (WordprocessingDocument doc = WordprocessingDocument.Open(result, false))
            {
                MainDocumentPart part = doc.MainDocumentPart;
                string[] ids = part.Document.Body.Elements<AltChunk>().Select(c => c.Id.Value).ToArray();
                Assert.Equal(new[] { "AltChunkId1", "AltChunkId2" }, ids);
                // The dictionary path formats Meters as a chainage and floats with one decimal.
                Assert.Equal("first|K12+345|12.3", chunkText(part, ids[0]));
                Assert.Equal("second|5|?", chunkText(part, ids[1]));
            }
        }

        [Fact]
        public void FolderTreeControl_keeps_the_folders_its_handler_accepts()
        {
            string root = temp("tree");
            foreach (string dir in new[] { "a/match1", "a/other/match2", "b/none" })
                Directory.CreateDirectory(Path.Combine(root, dir));
            FolderTreeControl tree = new FolderTreeControl();
            bool ended = false;
            var gate = new System.Threading.ManualResetEvent(true);
            // FolderDeal returns 0 to keep a folder and 1 to skip it. The gate lets the second
            // scan be held inside the handler.
            tree.FolderDeal += (info, parent) => { gate.WaitOne(); return info.Name.StartsWith("match") ? 0 : 1; };
            tree.EndScan += sender => { ended = true; return 0; };
            Form form = Lab.Host(tree);
            tree.AddCommonPath(root);
            // The first item of the first button's context menu starts a scan.
            tree.Controls.OfType<Button>().First().ContextMenuStrip.Items[0].PerformClick();
            Assert.True(Lab.Pump(() => ended));
            // A further 100 ms pump lets any late handler calls finish before the folders are
            // counted.
            Lab.Pump(() => false, 100);

            Assert.Equal(2, tree.FolderCount());
            Assert.Equal(new[] { Path.Combine(root, "a", "match1"), Path.Combine(root, "a", "other", "match2") }, tree.Folders());
            // ReplaceRootPath swaps the scanned root of a path for the given one.
            Assert.Equal(Path.Combine("E:", "a", "match1"), tree.ReplaceRootPath("E:", Path.Combine(root, "a", "match1")));

            // A second scan starts from an empty result, and a click while it runs starts no other.
            ended = false;
            gate.Reset();
            // Two clicks arrive while the handler is held. The count must still be two afterwards,
            // so the first scan cleared the old result and the second click added nothing.
            tree.Controls.OfType<Button>().First().ContextMenuStrip.Items[0].PerformClick();
            tree.Controls.OfType<Button>().First().ContextMenuStrip.Items[0].PerformClick();
            gate.Set();
            Assert.True(Lab.Pump(() => ended));
            Lab.Pump(() => false, 300);
            Assert.Equal(2, tree.FolderCount());
            Assert.Equal(2, tree.Folders().Count);
            form.Close();
        }

        /// <summary>
        /// Item mixes properties with a public field, to show which kinds of member each converter
        /// copies.
        /// </summary>
        public class Item { public int N { get; set; } public string Text { get; set; } public string Field; }

        [Fact]
        public void Convert_takes_table_column_types_from_the_first_row_and_copies_members_by_name()
        {
            var rows = new List<Dictionary<string, object>>
            {
                new Dictionary<string, object> { { "N", 1 }, { "Text", null } },
                new Dictionary<string, object> { { "N", 2 }, { "Text", "b" }, { "Late", "dropped" } },
            };
            // N takes its int type from the first row, and Text comes out as string even though
            // its first value is null. Late, present only in the second row, gets no column.
            DataTable table = TConvert.ToDataTable(rows);
            Assert.Equal(typeof(int), table.Columns["N"].DataType);
            Assert.Equal(typeof(string), table.Columns["Text"].DataType);
            Assert.False(table.Columns.Contains("Late"));
            Assert.Equal("b", table.Rows[1]["Text"]);

            Dictionary<string, object> single = TConvert.ToDictionary(new Item { N = 3, Text = "c", Field = "f" });
            Assert.Equal("f", single["Field"]);
            // ToDictionary includes the field, but ToObject leaves it null, while the properties
            // round-trip.
            Item back = TConvert.ToObject<Item>(single);
            Assert.Equal(3, back.N);
            Assert.Null(back.Field);
            Assert.Equal("c", TConvert.ToDataTable(new[] { back }).Rows[0]["Text"]);

            // A later null in a column typed int by the first row is stored as DBNull.
            rows = new List<Dictionary<string, object>> { new Dictionary<string, object> { { "N", 1 } }, new Dictionary<string, object> { { "N", null } } };
            Assert.Equal(DBNull.Value, TConvert.ToDataTable(rows).Rows[1]["N"]);
            // The anonymous type with int? shows that a null in a nullable property also becomes
            // DBNull.
            Assert.Equal(DBNull.Value, TConvert.ToDataTable(new[] { new { N = (int?)1 }, new { N = (int?)null } }).Rows[1]["N"]);
        }
    }
}

/*
 * Exercises several library calls in turn and prints one line of evidence for each. The working
 * folder, taken from the first argument or placed under the temp path, becomes the current
 * directory, so every relative file name below is created there. Excel and Word files are written
 * and read back, objects go through Convert into a DataTable, and FolderTreeControl scans a small
 * folder tree. DeviceServer is started before the video node and the telnet batch, so their 127.x
 * addresses are answered locally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using LordeTro.Model;
using Tellazo.Control;
using Tellazo.Office;

/// <summary>
/// Runs, in a folder of its own, each library call the program's screens do not make, and prints
/// what each produced. The device stand-in runs in-process for the video and telnet calls.
/// </summary>
static class LibraryExamples
{
    class Device { public int SN { get; set; } public string IP { get; set; } }

    /// <summary>
    /// The Windows Forms form and control shown below need a single-threaded apartment.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
        string folder = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "library-examples");
        Directory.CreateDirectory(folder);
        Environment.CurrentDirectory = folder;
        Console.WriteLine("folder: " + folder);

        // Excel: the demo workbook, its formats read back.
        Excel.Demo("demo.xlsx");
        using (var book = new ClosedXML.Excel.XLWorkbook("demo.xlsx"))
        {
            var contacts = book.Worksheet("Contacts");
            Console.WriteLine("Excel.Demo: E4 number format {0}, F4 number format \"{1}\", B3 bold: {2}",
                contacts.Cell("E4").Style.NumberFormat.NumberFormatId, contacts.Cell("F4").Style.NumberFormat.Format,
                contacts.Cell("B3").Style.Font.Bold);
        }

        // Word: the demo document, Merge of D:\report1.docx into D:\report.docx, a template fill.
        Word.Demo("D:\\report.docx");
        // Both demo documents are written before Merge, which takes no arguments. The altChunk
        // count read from report.docx afterwards is the only check of what it did.
        Word.Demo("D:\\report1.docx");
        Word.Merge();
        using (var doc = WordprocessingDocument.Open("D:\\report.docx", false))
            Console.WriteLine("Word.Merge: report.docx holds {0} altChunk(s)", doc.MainDocumentPart.Document.Body.Elements<AltChunk>().Count());
        // Builds a minimal template by hand: one paragraph holding a content control tagged Meters
        // with placeholder text, so ReadTemplate has one tag to find.
        using (var doc = WordprocessingDocument.Create("template.docx", DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
        {
            doc.AddMainDocumentPart();
            doc.MainDocumentPart.Document = new Document(new Body(new Paragraph(new SdtRun(
                new SdtProperties(new Tag { Val = "Meters" }), new SdtContentRun(new Run(new RunProperties(), new Text("?")))))));
        }
        WordTemplate template = new WordTemplate();
        template.ReadTemplate("template.docx");
        template.SetContext(new Dictionary<string, object> { { "Meters", 12345 } });
        // SetContext is called twice, first with a dictionary and then with an anonymous object
        // carrying the same key, so both kinds of context are passed in.
        template.SetContext(new { Meters = "second" });
        template.Write("filled.docx", "D:\\report1.docx");
        Console.WriteLine("WordTemplate.Write: filled.docx ({0} bytes)", new FileInfo("filled.docx").Length);

        // Convert.
        IEnumerable<Device> devices = new[] { new Device { SN = 1, IP = "127.0.0.11" }, new Device { SN = 2, IP = "127.0.0.12" } };
        var rows = Tellazo.Common.Convert.ToDictionary(devices);
        var data = Tellazo.Common.Convert.ToDataTable(rows);
        // The printed column names and the DataType of SN show how the property names and types
        // came through the dictionary step.
        Console.WriteLine("Convert.ToDataTable: columns {0}, {1} rows, SN is {2}",
            string.Join(",", data.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName)), data.Rows.Count, data.Columns["SN"].DataType);

        // FolderTreeControl: folders holding a .txt file qualify.
        Directory.CreateDirectory("scan/a/b");
        Directory.CreateDirectory("scan/c");
        File.WriteAllText("scan/a/b/x.txt", "x");
        FolderTreeControl tree = new FolderTreeControl();
        bool ended = false;
        // Returns 0 for a folder holding a .txt file and 1 otherwise. Of the folders made above,
        // only scan/a/b holds one.
        tree.FolderDeal += (info, parent) => info.GetFiles("*.txt").Length > 0 ? 0 : 1;
        tree.EndScan += sender => { ended = true; return 0; };
        Form form = new Form();
        form.Controls.Add(tree);
        form.Show();
        tree.AddCommonPath(Path.GetFullPath("scan"));
        // Starts the scan the way a user would: by clicking the first item of the context menu on
        // the control's first button.
        tree.Controls.OfType<Button>().First().ContextMenuStrip.Items[0].PerformClick();
        // Pumps the message loop every 20 ms until the EndScan handler sets ended. There is no
        // time limit, so a scan that never raises EndScan keeps this loop running.
        while (!ended) { Application.DoEvents(); Thread.Sleep(20); }
        Application.DoEvents();
        Console.WriteLine("FolderTreeControl: {0} folder(s): {1}", tree.FolderCount(), string.Join(", ", tree.Folders()));
        form.Close();

        // The camera side: the device stand-in, a video stream from the NVR SDK, a telnet batch.
        new DeviceStandIn.DeviceServer(Console.Out).Start();
        LordeTroNode node = new LordeTroNode();
        int frames = 0;
        // Interlocked keeps the count right if the callback runs on other threads.
        node.OnVideoStream += (buffer, length, timestamp) => Interlocked.Increment(ref frames);
        Console.WriteLine("LordeTroNode.Login: {0}", node.Login("127.0.0.21"));
        node.Start("127.0.0.21");
        // Frames are counted over roughly the one second between Start and Stop.
        Thread.Sleep(1000);
        node.Stop();
        Console.WriteLine("LordeTroNode: {0} frames in a second", frames);

        // This address, like the device IPs above, is answered by the DeviceServer started
        // earlier, which listens on every local address.
        QVTelnetCmd telnet = new QVTelnetCmd { IP = "127.0.0.11" };
        ManualResetEvent finished = new ManualResetEvent(false);
        telnet.Message += msg => Console.WriteLine(msg.Trim());
        telnet.Finish += msg => finished.Set();
        telnet.Add("cat /proc/version");
        telnet.Add("reboot");
        telnet.Execute();
        // Waits at most 20 seconds for Finish. Main then returns either way, and the server's
        // background threads end with the process.
        finished.WaitOne(20000);
    }
}

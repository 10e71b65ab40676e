/*
 * Two standalone OpenXML examples. Demo creates a new .docx holding one paragraph, and Merge
 * appends one fixed .docx to the end of another as an imported chunk.
 */
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Tellazo.Office
{
    public class Word
    {
        public static void Demo(string fileName)
        {
            using (WordprocessingDocument wordDocument =
                WordprocessingDocument.Create(fileName, WordprocessingDocumentType.Document))
            {
                // A newly created package has no main part, so one must be added before its
                // Document is set.
                wordDocument.AddMainDocumentPart();

                wordDocument.MainDocumentPart.Document =
                  new Document(
                    new Body(
                      new Paragraph(
                        new Run(
                          new Text("Hello World!")))));

            }
        }
        public static void Merge()
        {
            using (WordprocessingDocument doc = WordprocessingDocument.Open(@"D:\report.docx", true))
            {
                string altChunkId = "AltChunkId1";
                MainDocumentPart mainPart = doc.MainDocumentPart;

                // The second file is stored as an alternative-format part and referenced by an
                // AltChunk placed after the last body paragraph; Word merges its content in when
                // it opens the document. Last() throws if the body has no paragraph.
                AlternativeFormatImportPart chunk = mainPart.AddAlternativeFormatImportPart(
                    AlternativeFormatImportPartType.WordprocessingML, altChunkId);
                using (FileStream fileStream = File.Open(@"D:\report1.docx", FileMode.Open))
                    chunk.FeedData(fileStream);
                AltChunk altChunk = new AltChunk();
                altChunk.Id = altChunkId;
                mainPart.Document.Body.InsertAfter<AltChunk>(altChunk, mainPart.Document.Body.Elements<Paragraph>().Last());
                mainPart.Document.Save();
            }
        }

    }
}

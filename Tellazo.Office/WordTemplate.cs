/*
 * Fills the tagged inline content controls of a Word template from an object or a dictionary, then
 * combines the filled copies into one document. ReadTemplate loads the template bytes and drops
 * earlier copies. Each SetContext call copies those bytes into a memory stream, indexes the copy's
 * controls by tag in _contextControls, writes text or replaces pictures, and queues the stream.
 * Write then copies a cover document to the output path and appends every queued copy, in call
 * order, as an AltChunk. ReadTemplate must come before SetContext, and Write after the copies are
 * queued.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Drawing.Pictures;
using DocumentFormat.OpenXml.Drawing.Wordprocessing;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Text = DocumentFormat.OpenXml.Wordprocessing.Text;
using Run = DocumentFormat.OpenXml.Wordprocessing.Run;
using Paragraph = DocumentFormat.OpenXml.Wordprocessing.Paragraph;
using Drawing = DocumentFormat.OpenXml.Wordprocessing.Drawing;
using Picture = DocumentFormat.OpenXml.Drawing.Pictures.Picture;
using BlipFill = DocumentFormat.OpenXml.Drawing.Pictures.BlipFill;
using Image = System.Drawing.Image;

namespace Tellazo.Office
{
    /// <summary>
    /// 基于WordML的报告模版
    /// </summary>
    public class WordTemplate
    {
        /// <summary>
        /// Template bytes; each SetContext works on its own copy, so these bytes are not modified.
        /// </summary>
        byte[] _data;
        byte[] _result;
        /// <summary>
        /// Maps each content-control tag to the Text or Drawing element inside it, for the document
        /// most recently parsed. When several controls share a tag, only the last one found is
        /// kept, so only that control gets a value.
        /// </summary>
        Dictionary<string, OpenXmlElement> _contextControls = new Dictionary<string, OpenXmlElement>();
        /// <summary>
        /// Filled copies, one per SetContext call, kept in call order; Write appends them in that
        /// order.
        /// </summary>
        List<MemoryStream> _listMS = new List<MemoryStream>();

        /// <summary>
        /// Starts a new batch: copies queued from earlier calls are dropped.
        /// </summary>
        public void ReadTemplate(string fileName)
        {
            _data = File.ReadAllBytes(fileName);
            _listMS.Clear();
        }

        /// <summary>
        /// obj is either an IDictionary&lt;string, object&gt; keyed by tag, or any object whose
        /// public properties are named like the tags.
        /// </summary>
        public void SetContext(object obj)
        {
            MemoryStream ms = new MemoryStream();
            ms.Write(_data, 0, _data.Length);
            WordprocessingDocument doc = WordprocessingDocument.Open(ms, true);
            // Marks the copy as a document, so the stored package is a document even when the
            // template file is a .dotx.
            doc.ChangeDocumentType(WordprocessingDocumentType.Document);
            MainDocumentPart part = doc.MainDocumentPart;
            Document document = part.Document;
            // Tags must be indexed before values are set, because SetContext(part, obj) writes
            // through the indexed elements.
            SearchSdtRun(document);
            SetContext(part, obj);
            document.Save();
            // Closing the package writes it into ms; the stream itself stays open.
            doc.Close();
            ms.Position = 0;
            _listMS.Add(ms);
        }

        /// <summary>
        ///合并文件
        /// </summary>
        /// <param name="fileName"></param>
        public void Write(string fileName, string coverName)
        {
            try
            {
                File.Delete(fileName);
            }
            catch (Exception)
            {
            }
            File.Copy(coverName, fileName);
            using (WordprocessingDocument doc = WordprocessingDocument.Open(fileName, true))
            {
                MainDocumentPart part = doc.MainDocumentPart;
                int id = 1;
                OpenXmlElement anchor = null;
                foreach (var ms in _listMS)
                {
                    // Ids run AltChunkId1, AltChunkId2 and so on, so each import part gets its own
                    // relationship id.
                    string altChunkId = string.Format("AltChunkId{0}", id++);
                    AlternativeFormatImportPart chunk = part.AddAlternativeFormatImportPart(
                        AlternativeFormatImportPartType.WordprocessingML, altChunkId);
                    // SetContext rewound each stream to 0, so the whole filled copy is fed into
                    // the part.
                    chunk.FeedData(ms);
                    AltChunk altChunk = new AltChunk();
                    altChunk.Id = altChunkId;
                    // The first chunk goes after the last body paragraph and each later one after
                    // the chunk before it, so filled copies keep call order. An empty body makes
                    // Last() throw.
                    anchor = part.Document.Body.InsertAfter<AltChunk>(altChunk, anchor ?? part.Document.Body.Elements<Paragraph>().Last());
                }
                part.Document.Save();
            }
        }

        /// <summary>
        /// A dictionary is looked up by tag and its branch returns early, so the dictionary's own
        /// properties are never read. Any other object is read through reflection, one public
        /// property per tag.
        /// </summary>
        void SetContext(MainDocumentPart mainPart, object context)
        {
            Type type = context.GetType();
            {
                IDictionary<string, object> dict = context as IDictionary<string, object>;
                if (dict != null)
                {
                    foreach (var item in _contextControls)
                    {
                        string key = item.Key;
                        PropertyInfo pInfo = type.GetProperty(key);
                        if (dict.ContainsKey(key))
                        {
                            var text = item.Value as Text;
                            if (text != null && dict[key] != null)
                            {
                                object objValue = dict[key];
                                text.Text = dict[key].ToString();
                                // A float is shown with one decimal, so 3.14159f becomes "3.1".
                                if (objValue is float)
                                {
                                    float value = (float)objValue;
                                    text.Text = value.ToString("0.0");
                                }
                                // A Meters value is split into kilometres and metres: 12345
                                // becomes "K12+345" and 5007 becomes "K5+007". A float already has
                                // a decimal point by this step, so 12345f stays "12345.0".
                                if (key == "Meters")
                                {
                                    int mileage;
                                    if (int.TryParse(text.Text, out mileage))
                                    {
                                        text.Text = string.Format("K{0}+{1:000}", mileage / 1000, mileage % 1000);
                                    }
                                }
                            }
                            // An Image value replaces the picture in a Drawing control; a value of
                            // any other type leaves the picture as it is.
                            Drawing draw = item.Value as Drawing;
                            if (draw != null)
                            {
                                var img = dict[key] as Image;
                                if (img != null)
                                {
                                    SetImageContext(draw, mainPart, img);
                                }
                            }
                        }
                    }
                    return;
                }
            }
            foreach (var item in _contextControls)
            {
                string key = item.Key;
                PropertyInfo pInfo = type.GetProperty(key);
                // GetProperty matches the tag name case-sensitively against public properties; a
                // tag with no such property is skipped.
                if (pInfo != null)
                {
                    var text = item.Value as Text;
                    // A property that is null, like a tag with no matching property, leaves the
                    // template's text unchanged.
                    if (text != null && pInfo.GetValue(context, null) != null)
                    {
                        text.Text = pInfo.GetValue(context, null).ToString();
                    }
                    Drawing draw = item.Value as Drawing;
                    if (draw != null)
                    {
                        var img = pInfo.GetValue(context, null) as Image;
                        if (img != null)
                        {
                            SetImageContext(draw, mainPart, img);
                        }
                    }
                }
            }
        }

        void SetImageContext(PropertyInfo pInfo, Drawing draw, MainDocumentPart mainPart, object context)
        {
            // Does the same replacement as the Image overload below, but takes the image from a
            // property of context; a null value leaves the picture unchanged.
            Inline inLine = draw.Elements<Inline>().FirstOrDefault();
            if (inLine == null)
            {
                return;
            }
            Graphic graphic = inLine.Elements<Graphic>().FirstOrDefault();
            if (graphic == null)
            {
                return;
            }
            GraphicData graphicDataBlock = graphic.GraphicData;
            Picture picture = graphicDataBlock.Elements<Picture>().FirstOrDefault();
            if (picture == null)
            {
                return;
            }
            BlipFill blipFill = picture.BlipFill;
            if (blipFill == null)
            {
                return;
            }
            Blip blip = blipFill.Blip;
            if (blip == null)
            {
                return;
            }
            string originalID = blip.Embed;
            ImagePart imagePart = (ImagePart)mainPart.GetPartById(originalID);
            if (imagePart == null)
            {
                return;
            }
            MemoryStream ms = new MemoryStream();
            Image image = (Image)pInfo.GetValue(context, null);
            if (image == null)
            {
                return;
            }
            image.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
            ms.Position = 0;
            imagePart.FeedData(ms);
            ms.Close();
        }

        void SetImageContext(Drawing draw, MainDocumentPart mainPart, Image image)
        {
            // Follows an inline picture's chain from Inline through Graphic, Picture and BlipFill
            // to Blip. A missing link, or a floating picture with no Inline, leaves the drawing
            // unchanged.
            Inline inLine = draw.Elements<Inline>().FirstOrDefault();
            if (inLine == null)
            {
                return;
            }
            Graphic graphic = inLine.Elements<Graphic>().FirstOrDefault();
            if (graphic == null)
            {
                return;
            }
            GraphicData graphicDataBlock = graphic.GraphicData;
            Picture picture = graphicDataBlock.Elements<Picture>().FirstOrDefault();
            if (picture == null)
            {
                return;
            }
            BlipFill blipFill = picture.BlipFill;
            if (blipFill == null)
            {
                return;
            }
            Blip blip = blipFill.Blip;
            if (blip == null)
            {
                return;
            }
            // The blip's embed id names the image part holding the placeholder picture. Its bytes
            // are overwritten, so the picture keeps the template's size and position, and the new
            // data is JPEG whatever the part held before.
            string originalID = blip.Embed;
            ImagePart imagePart = (ImagePart)mainPart.GetPartById(originalID);
            if (imagePart == null)
            {
                return;
            }
            MemoryStream ms = new MemoryStream();
            if (image == null)
            {
                return;
            }
            image.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
            ms.Position = 0;
            imagePart.FeedData(ms);
            ms.Close();
        }

        /// <summary>
        /// Walks the whole element tree depth-first and indexes every run-level content control,
        /// nested ones included; block-level controls are not matched.
        /// </summary>
        void SearchSdtRun(OpenXmlElement element)
        {
            if (element is SdtRun)
            {
                SdtRun sdt = element as SdtRun;
                AddControl(sdt);
            }
            if (element.HasChildren)
            {
                var elements = element.Elements();
                foreach (var item in elements)
                {
                    SearchSdtRun(item);
                }
            }

        }
        void AddControl(SdtRun sdt)
        {
            DocumentFormat.OpenXml.Wordprocessing.Tag tag = GetTag(sdt);
            SdtContentRun content = sdt.SdtContentRun;
            Run runText = content.Elements<Run>().FirstOrDefault();
            // Takes the child after the run properties, or the first child of a run without them,
            // which assumes a Text or Drawing there. A control with no tag or no run throws here.
            _contextControls[tag.Val.Value] = runText.ElementAt(runText.RunProperties == null ? 0 : 1);
        }
        /// <summary>
        /// Returns the first Tag in the control's properties, or null when it has none.
        /// </summary>
        DocumentFormat.OpenXml.Wordprocessing.Tag GetTag(SdtElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            return element.SdtProperties.Elements<DocumentFormat.OpenXml.Wordprocessing.Tag>().FirstOrDefault();
        }

    }
}

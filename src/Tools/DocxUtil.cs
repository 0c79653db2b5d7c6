/*
 * Loads a Word .docx with NPOI, edits its text runs in place, and writes it back out. Open must
 * run first, because it is the only place that sets doc. ReplaceText and InsertPic both go through
 * EachParagraph. EachParagraph offers every run to a callback, body paragraphs first and then
 * paragraphs inside table cells. It stops at the first run the callback accepts, so each call
 * changes at most one placeholder.
 */
using NPOI.OpenXmlFormats.Dml.WordProcessing;
using NPOI.XWPF.UserModel;
using System;
using System.IO;

namespace DalnoRio.Tools
{
    public class DocxUtil
    {
        public XWPFDocument doc;

        public bool Open(string fileName)
        {
            using (var fs = File.OpenRead(fileName))
            {
                doc = new XWPFDocument(fs);
            }
            return true;
        }

        public void Save(string fileName)
        {
            // File.OpenWrite does not truncate an existing file. Deleting it first keeps stale
            // trailing bytes from a longer old file out of the output.
            File.Delete(fileName);
            using (var fs = File.OpenWrite(fileName))
            {
                doc.Write(fs);

                fs.Flush();
            }
        }

        public void insertTable(string insertkey)
        {
        }

        public bool InsertPic(string insertkey, int w, int h, Stream picture)
        {
            return EachParagraph(insertkey, (run) =>
            {
                var text = run.ToString();
                // The "$key" marker may sit anywhere in the run's text. Only the marker is
                // removed, and any other text in the run stays.
                if (text.Contains("$"+insertkey))
                {
                    text = text.Replace("$"+insertkey, "");
                    run.SetText(text, 0);

                    // 9525 is the number of EMUs per pixel at 96 DPI, the unit AddPicture takes.
                    // For example, w = 587 gives 587/587.0 × 38.4 × 9525 = 365760.
                    w = (int)(w / 587.0 * 38.4 * 9525);
                    h = (int)(h / 587.0 * 38.4 * 9525);
                    // The picture is always declared as PNG, whatever the stream holds.
                    run.AddPicture(picture, (int)NPOI.XWPF.UserModel.PictureType.PNG, "", w, h);
                    return true;
                }
                return false;
            });
        }

        public bool ReplaceText(string key,string value)
        {
            return EachParagraph(key, (x) =>
            {
                var text = x.ToString();
                // The match needs the run's whole text to equal «key». A placeholder split across
                // runs, or with other text in the same run, is not replaced.
                if (text.Equals("«"+ key+"»"))
                {
                    text = text.Replace("«"+ key + "»", value);
                    x.SetText(text, 0);
                    return true;
                }
                return false;
            });
        }

        /// <summary>
        /// Returns true at the first run the callback accepts, and the remaining runs are not
        /// visited.
        /// </summary>
        private bool eachParagraph(XWPFParagraph para,string key, Func<XWPFRun, bool> OnRun)
        {
            var items = para.Runs;
            for (int i = 0; i < items.Count; i++)
            {
                if (OnRun(items[i]))
                {
                    return true;
                }
            }
            return false;
        }

        private bool EachParagraph(string key, Func<XWPFRun, bool> OnRun)
        {
            foreach (var para in doc.Paragraphs)
            {
                if(eachParagraph(para, key, OnRun))
                {
                    return true;
                }
            }

            foreach (var table in doc.Tables)
            {
                foreach (var row in table.Rows)
                {
                    foreach (var cell in row.GetTableCells())
                    {
                        foreach (var item in cell.Paragraphs)
                        {
                            if (eachParagraph(item, key, OnRun))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }
    }
}

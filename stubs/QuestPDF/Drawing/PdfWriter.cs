// Stand-in for QuestPDF (not served): writes the recorded pages with PDFsharp, each text and picture down the page in the order it was
// composed, starting a new page when the next one does not fit.
using System;
using System.Collections.Generic;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using QuestPDF.Elements;
using QuestPDF.Elements.Text;
using QuestPDF.Fluent;
using QuestPDF.Infrastructure;
using QuestPDF.Skia;

namespace QuestPDF.Drawing
{
    internal class PdfWriter
    {
        private readonly PdfDocument document = new PdfDocument();
        private PageDescriptor descriptor;
        private XGraphics graphics;
        private double y;

        static PdfWriter()
        {
            GlobalFontSettings.FontResolver = new SystemFontResolver();
        }

        internal static void Write(List<PageDescriptor> pages, string filePath)
        {
            var writer = new PdfWriter();
            foreach (PageDescriptor page in pages)
            {
                writer.descriptor = page;
                writer.NewPage();
                writer.WriteContent(page.Container.Content);
            }
            writer.graphics?.Dispose();
            writer.document.Save(filePath);
        }

        private double Margin => descriptor.MarginPoints;
        private double ContentWidth => descriptor.PageSize.Width - 2 * Margin;
        private double ContentHeight => descriptor.PageSize.Height - 2 * Margin;
        private double Bottom => descriptor.PageSize.Height - Margin;

        private void NewPage()
        {
            graphics?.Dispose();
            PdfPage page = document.AddPage();
            page.Width = XUnit.FromPoint(descriptor.PageSize.Width);
            page.Height = XUnit.FromPoint(descriptor.PageSize.Height);
            graphics = XGraphics.FromPdfPage(page);
            if (descriptor.Color is Color color)
            {
                graphics.DrawRectangle(new XSolidBrush(ToXColor(color)), 0, 0, descriptor.PageSize.Width, descriptor.PageSize.Height);
            }
            y = Margin;
        }

        private void WriteContent(List<object> content)
        {
            foreach (object item in content)
            {
                switch (item)
                {
                    case TextItem text:
                        WriteText(text);
                        break;
                    case ImageItem image:
                        WriteImage(image);
                        break;
                    case DynamicItem dynamic:
                        WriteDynamic(dynamic.Component);
                        break;
                }
            }
        }

        /// <summary>
        /// The component is composed with the space left on the page; while it reports more content,
        /// the rest goes on new pages.
        /// </summary>
        private void WriteDynamic(IDynamicComponent component)
        {
            while (true)
            {
                var context = new DynamicContext(new Size((float)ContentWidth, (float)(Bottom - y)));
                DynamicComponentComposeResult result = component.Compose(context);
                if (result.Content is DynamicElement element)
                {
                    WriteContent(element.Container.Content);
                }
                if (!result.HasMoreContent)
                {
                    return;
                }
                NewPage();
            }
        }

        private void WriteText(TextItem item)
        {
            // Every text is drawn in the regular face of the one resolved font at the item's size,
            // whereas QuestPDF's text styles can also set family, weight and italics.
            var font = new XFont(SystemFontResolver.FamilyName, item.Size, XFontStyleEx.Regular, new XPdfFontOptions(PdfFontEncoding.Unicode));
            var brush = new XSolidBrush(ToXColor(item.Color));
            double lineHeight = font.GetHeight();
            foreach (string line in Wrap(item.Text ?? string.Empty, font))
            {
                if (y + lineHeight > Bottom)
                {
                    NewPage();
                }
                graphics.DrawString(line, font, brush, new XRect(Margin, y, ContentWidth, lineHeight), XStringFormats.TopLeft);
                y += lineHeight;
            }
        }

        /// <summary>Breaks the text into lines that fit the content width, character by character.</summary>
        private List<string> Wrap(string text, XFont font)
        {
            var lines = new List<string>();
            foreach (string paragraph in text.Replace("\r\n", "\n").Split('\n'))
            {
                string line = string.Empty;
                foreach (char c in paragraph)
                {
                    // A line breaks at whichever character overflows, even inside a word, whereas
                    // QuestPDF breaks between words.
                    if (line.Length > 0 && graphics.MeasureString(line + c, font).Width > ContentWidth)
                    {
                        lines.Add(line);
                        line = string.Empty;
                    }
                    line += c;
                }
                lines.Add(line);
            }
            return lines;
        }

        private void WriteImage(ImageItem item)
        {
            XImage image = XImage.FromStream(new MemoryStream(item.Data));
            // A picture is scaled down to fit the content area but never enlarged, whereas
            // QuestPDF's Image by default scales to fill the available width.
            double scale = Math.Min(1, Math.Min(ContentWidth / image.PointWidth, ContentHeight / image.PointHeight));
            double width = image.PointWidth * scale;
            double height = image.PointHeight * scale;
            if (y + height > Bottom)
            {
                NewPage();
            }
            graphics.DrawImage(image, Margin, y, width, height);
            y += height;
        }

        private static XColor ToXColor(Color color) => XColor.FromArgb(color.Alpha, color.Red, color.Green, color.Blue);
    }
}

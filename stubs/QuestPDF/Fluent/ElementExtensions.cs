// Stand-in for QuestPDF (not served): the fluent members the report code calls. Texts, images and dynamic components are recorded in the
// order they are composed; sizing, borders, backgrounds, alignment, padding and table positions only pass the container
// on, since the pages are written plainly down the page.
using System;
using System.IO;
using QuestPDF.Elements;
using QuestPDF.Elements.Table;
using QuestPDF.Elements.Text;
using QuestPDF.Infrastructure;
using QuestPDF.Skia;

namespace QuestPDF.Fluent
{
    public static class ElementExtensions
    {
        public static IContainer Width(this IContainer container, float value) => container;
        public static IContainer Border(this IContainer container, float value) => container;
        public static IContainer BorderColor(this IContainer container, Color color) => container;
        public static IContainer Background(this IContainer container, Color color) => container;
        public static IContainer AlignCenter(this IContainer container) => container;
        public static IContainer AlignMiddle(this IContainer container) => container;
        public static IContainer AlignLeft(this IContainer container) => container;
        public static IContainer Padding(this IContainer container, float value) => container;
        public static IContainer MinHeight(this IContainer container, float value, Unit unit = Unit.Point) => container;

        public static IContainer Element(this IContainer container, Func<IContainer, IContainer> handler) => handler(container);

        public static void Dynamic(this IContainer container, IDynamicComponent dynamicElement)
        {
            ((Container)container).Content.Add(new DynamicItem { Component = dynamicElement });
        }

        public static void Table(this IContainer container, Action<TableDescriptor> handler)
        {
            handler(new TableDescriptor((Container)container));
        }

        public static TextSpanDescriptor Text(this IContainer container, string text)
        {
            var item = new TextItem { Text = text };
            ((Container)container).Content.Add(item);
            return new TextSpanDescriptor(item);
        }

        public static ImageDescriptor Image(this IContainer container, string filePath) => AddImage(container, File.ReadAllBytes(filePath));

        public static ImageDescriptor Image(this IContainer container, byte[] imageData) => AddImage(container, imageData);

        /// <summary>The stream is read now, so the caller may close it afterwards.</summary>
        public static ImageDescriptor Image(this IContainer container, Stream fileStream)
        {
            using (var memory = new MemoryStream())
            {
                fileStream.CopyTo(memory);
                return AddImage(container, memory.ToArray());
            }
        }

        private static ImageDescriptor AddImage(IContainer container, byte[] data)
        {
            ((Container)container).Content.Add(new ImageItem { Data = data });
            return new ImageDescriptor();
        }
    }

    public class TextSpanDescriptor
    {
        private readonly TextItem item;

        internal TextSpanDescriptor(TextItem item)
        {
            this.item = item;
        }

        public TextSpanDescriptor FontSize(float value)
        {
            item.Size = value;
            return this;
        }

        public TextSpanDescriptor FontColor(Color color)
        {
            item.Color = color;
            return this;
        }
    }

    public class ImageDescriptor
    {
        /// <summary>Pictures are always scaled down to fit the page, keeping their proportions.</summary>
        public ImageDescriptor FitArea() => this;
    }

    public class TableDescriptor
    {
        private readonly Container container;

        internal TableDescriptor(Container container)
        {
            this.container = container;
        }

        /// <summary>
        /// Column definitions are dropped in this stub, so cells are written one after another.
        /// QuestPDF lays the table's columns out from these widths and sizes.
        /// </summary>
        public void ColumnsDefinition(Action<TableColumnsDefinitionDescriptor> handler) => handler(new TableColumnsDefinitionDescriptor());

        /// <summary>
        /// Each cell writes straight into the table's own content list, in the order the cells are
        /// created. In QuestPDF a cell is placed in the table grid instead.
        /// </summary>
        public ITableCellContainer Cell() => new Container(container.Content);
    }

    public class TableColumnsDefinitionDescriptor
    {
        public void ConstantColumn(float width)
        {
        }

        public void RelativeColumn(float size = 1)
        {
        }
    }

    public static class TableExtensions
    {
        public static ITableCellContainer Row(this ITableCellContainer cell, uint value) => cell;
        public static ITableCellContainer Column(this ITableCellContainer cell, uint value) => cell;
        public static ITableCellContainer RowSpan(this ITableCellContainer cell, uint value) => cell;
        public static ITableCellContainer ColumnSpan(this ITableCellContainer cell, uint value) => cell;
    }

    public static class GenerateExtensions
    {
        public static void GeneratePdf(this IDocument document, string filePath)
        {
            var container = new DocumentContainer();
            document.Compose(container);
            Drawing.PdfWriter.Write(container.Pages, filePath);
        }
    }
}

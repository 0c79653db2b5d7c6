// Stand-in for QuestPDF (not served): documents, merged documents and their pages.
using System;
using System.Collections.Generic;
using System.Linq;
using QuestPDF.Elements;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;

namespace QuestPDF.Fluent
{
    public class Document : IDocument
    {
        private readonly Action<IDocumentContainer> handler;

        private Document(Action<IDocumentContainer> handler)
        {
            this.handler = handler;
        }

        public static Document Create(Action<IDocumentContainer> handler) => new Document(handler);

        public static MergedDocument Merge(IEnumerable<IDocument> documents) => new MergedDocument(documents.ToList());

        public static MergedDocument Merge(params IDocument[] documents) => new MergedDocument(documents.ToList());

        public void Compose(IDocumentContainer container) => handler(container);
    }

    /// <summary>Its documents' pages, one document after the other.</summary>
    public class MergedDocument : IDocument
    {
        private readonly List<IDocument> documents;

        internal MergedDocument(List<IDocument> documents)
        {
            this.documents = documents;
        }

        public void Compose(IDocumentContainer container)
        {
            foreach (IDocument document in documents)
            {
                document.Compose(container);
            }
        }
    }

    internal class DocumentContainer : IDocumentContainer
    {
        internal List<PageDescriptor> Pages { get; } = new List<PageDescriptor>();

        public void Page(Action<PageDescriptor> handler)
        {
            var page = new PageDescriptor();
            handler(page);
            Pages.Add(page);
        }
    }

    public class PageDescriptor
    {
        internal PageSize PageSize { get; private set; } = PageSizes.A4;
        internal float MarginPoints { get; private set; }
        internal Color? Color { get; private set; }
        internal Container Container { get; } = new Container(new List<object>());

        public void Size(PageSize pageSize) => PageSize = pageSize;

        public void Margin(float value, Unit unit = Unit.Point) => MarginPoints = value.ToPoints(unit);

        public void PageColor(Color color) => Color = color;

        public IContainer Content() => Container;
    }
}

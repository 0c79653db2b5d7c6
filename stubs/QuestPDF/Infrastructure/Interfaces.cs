// Stand-in for QuestPDF (not served): a container records, in order, what is put into it; a document composes its pages into a document container.
using System;
using QuestPDF.Fluent;

namespace QuestPDF.Infrastructure
{
    public interface IContainer
    {
    }

    public interface IDocument
    {
        void Compose(IDocumentContainer container);
    }

    public interface IDocumentContainer
    {
        void Page(Action<PageDescriptor> handler);
    }
}

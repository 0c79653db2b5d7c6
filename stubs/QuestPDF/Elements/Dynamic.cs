// Stand-in for QuestPDF (not served): dynamic components, composed when the PDF is written with the space left on the page.
using System;
using System.Collections.Generic;
using QuestPDF.Infrastructure;

namespace QuestPDF.Elements
{
    public interface IDynamicComponent
    {
        DynamicComponentComposeResult Compose(DynamicContext context);
    }

    public interface IDynamicElement
    {
    }

    public class DynamicComponentComposeResult
    {
        public IDynamicElement Content { get; set; }

        /// <summary>True when the component has more to show on a following page.</summary>
        public bool HasMoreContent { get; set; }
    }

    public class DynamicContext
    {
        internal DynamicContext(Size availableSize)
        {
            AvailableSize = availableSize;
        }

        public Size AvailableSize { get; }

        public IDynamicElement CreateElement(Action<IContainer> content)
        {
            var container = new Container(new List<object>());
            content(container);
            return new DynamicElement(container);
        }
    }

    internal class DynamicElement : IDynamicElement
    {
        internal DynamicElement(Container container)
        {
            Container = container;
        }

        internal Container Container { get; }
    }
}

// Stand-in for QuestPDF (not served): the recorded content of a page: texts, images and dynamic components in the order they are composed.
using System.Collections.Generic;
using QuestPDF.Elements.Table;
using QuestPDF.Infrastructure;

namespace QuestPDF.Elements
{
    internal class Container : ITableCellContainer
    {
        internal Container(List<object> content)
        {
            Content = content;
        }

        /// <summary>Shared by a container and everything composed inside it.</summary>
        internal List<object> Content { get; }
    }

    internal class DynamicItem
    {
        internal IDynamicComponent Component { get; set; }
    }
}

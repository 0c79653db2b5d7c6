// Stand-in for QuestPDF (not served): one recorded text with its size and colour.
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;

namespace QuestPDF.Elements.Text
{
    internal class TextItem
    {
        internal string Text { get; set; }
        internal float Size { get; set; } = 12;
        internal Color Color { get; set; } = Colors.Black;
    }
}

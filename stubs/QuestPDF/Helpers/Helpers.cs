// Stand-in for QuestPDF (not served): the colours and page sizes the report code names.
using QuestPDF.Infrastructure;

namespace QuestPDF.Helpers
{
    public static class Colors
    {
        public static readonly Color Black = Color.FromRGB(0, 0, 0);
        public static readonly Color White = Color.FromRGB(255, 255, 255);
    }

    public class PageSize
    {
        public PageSize(float width, float height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>In points.</summary>
        public float Width { get; }
        public float Height { get; }
    }

    public static class PageSizes
    {
        public static PageSize A4 => new PageSize(595.4f, 842f);
    }
}

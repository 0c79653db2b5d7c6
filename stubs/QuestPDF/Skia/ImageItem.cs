// Stand-in for QuestPDF (not served): one recorded picture (its encoded bytes, read when it is composed).
namespace QuestPDF.Skia
{
    internal class ImageItem
    {
        internal byte[] Data { get; set; }
    }
}

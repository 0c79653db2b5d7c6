// Stand-in for QuestPDF (not served): the value types the report code names.
namespace QuestPDF.Infrastructure
{
    public enum LicenseType
    {
        Community
    }

    /// <summary>
    /// QuestPDF's Unit has further members, such as inches and millimetres. This stub knows only
    /// points and centimetres.
    /// </summary>
    public enum Unit
    {
        Point,
        Centimetre
    }

    public readonly struct Color
    {
        private Color(byte alpha, byte red, byte green, byte blue)
        {
            Alpha = alpha;
            Red = red;
            Green = green;
            Blue = blue;
        }

        public byte Alpha { get; }
        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }

        public static Color FromRGB(byte red, byte green, byte blue) => new Color(255, red, green, blue);
    }

    public readonly struct Size
    {
        public Size(float width, float height)
        {
            Width = width;
            Height = height;
        }

        public float Width { get; }
        public float Height { get; }
    }

    internal static class UnitExtensions
    {
        internal static float ToPoints(this float value, Unit unit) => unit == Unit.Centimetre ? value * 72f / 2.54f : value;
    }
}

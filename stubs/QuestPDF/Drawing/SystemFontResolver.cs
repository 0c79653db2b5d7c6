// Stand-in for QuestPDF (not served): hands PDFsharp one TrueType font file of the system for every text: SimHei (Latin
// and Chinese) on Windows where it is installed, else Arial; DejaVu Sans elsewhere (no Chinese glyphs).
using System;
using System.IO;
using System.Linq;
using PdfSharp.Fonts;

namespace QuestPDF.Drawing
{
    internal class SystemFontResolver : IFontResolver
    {
        internal const string FamilyName = "Report";

        private static readonly string WindowsFonts = Path.Combine(Environment.GetEnvironmentVariable("WINDIR") ?? @"C:\Windows", "Fonts");

        private static readonly string[] Candidates =
        {
            Path.Combine(WindowsFonts, "simhei.ttf"),
            Path.Combine(WindowsFonts, "arial.ttf"),
            "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf"
        };

        private byte[] font;

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic) => new FontResolverInfo(FamilyName);

        public byte[] GetFont(string faceName)
        {
            if (font == null)
            {
                string path = Candidates.FirstOrDefault(File.Exists)
                    ?? throw new FileNotFoundException("No font for the PDF found; looked for: " + string.Join(", ", Candidates));
                font = File.ReadAllBytes(path);
            }
            return font;
        }
    }
}

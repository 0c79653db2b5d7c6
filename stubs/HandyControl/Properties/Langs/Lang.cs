// Stand-in for HandyControl's Lang resources (not served): only the culture the program sets.
using System.Globalization;

namespace HandyControl.Properties.Langs
{
    public class Lang
    {
        public static CultureInfo Culture { get; set; }
    }
}

/*
 * Provides one shared static brush, a light gray parsed from a hex colour string.
 */
using System.Windows.Media;

namespace DalnoRio.Tools
{
    public static class ColorConstDefine
    {
        public static  SolidColorBrush EcCurrPageBackGroundColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#C8C8C8"));
    }
}

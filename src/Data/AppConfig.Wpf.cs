/*
 * Adds a WPF brush for each entry of GlobalColors, built on first read.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace DalnoRio.Data
{
    public partial class AppConfig
    {
        /// <summary>
        /// Null until the first read, then kept; later changes to GlobalColors do not reach it.
        /// </summary>
        private List<SolidColorBrush> solidColorBrushs;

        /// <summary>
        /// GlobalColors as brushes.
        /// </summary>
        [JsonIgnore]
        public List<SolidColorBrush> SolidColorBrushs => solidColorBrushs ??= GlobalColors.Select(c => (SolidColorBrush)new BrushConverter().ConvertFromString(c)).ToList();
    }
}

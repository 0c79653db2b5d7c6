/*
 * Holds one result row for binding. Only Checked, FanInstallImage and WallInstallLayoutImageUrl
 * raise change notification, through ViewModelBase.Set. Every other property is a plain
 * auto-property whose setter raises nothing, so a bound view keeps the value it read when it
 * bound.
 */
using GalaSoft.MvvmLight;
using System.Windows.Media;
using DalnoRio.Dll.Model;

namespace DalnoRio.Model
{
    /// <summary>
    /// One EC selection result row: the formatted values with their highlight brushes, the wall
    /// layout and the source item, plus the installation pictures drawn for the chosen row.
    /// </summary>
    public class FanDisplayModel : ViewModelBase
    {
        /// <summary>
        /// The raw result behind the formatted strings below; those strings are not recomputed from
        /// it when it changes.
        /// </summary>
        public SelectionItem SelectionItem { get; set; }
        public int Index { get; set; }

        /// <summary>
        /// Backing field for Checked; changed only through Set so bindings hear of it.
        /// </summary>
        private bool isChecked;

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool Checked
        {
            get => isChecked;
            // Set stores the value and raises PropertyChanged only when it differs from the stored
            // one, so assigning the same value leaves the view untouched.
            set => Set(ref isChecked, value);
        }

        public string Name { get; set; }
        public string FanType { get; set; }
        public string FanSeries { get; set; }
        public string PowerVoltageRange { get; set; }
        /// <summary>
        /// Each displayed value pairs a string with a separate brush property; no brush is derived
        /// from its value here.
        /// </summary>
        public SolidColorBrush NameSolidColor { get; set; }
        public string LineColor { get; set; }
        public string NameColor { get; set; }

        public string Density { get; set; }
        public string Altitude { get; set; }
        public string Temperature { get; set; }

        public string ControlVoltage { get; set; }
        public SolidColorBrush CVColor { get; set; }
        public string Q { get; set; }
        public string QUnit { get; set; }
        public SolidColorBrush QColor { get; set; }
        public string Pt { get; set; }
        public SolidColorBrush PtColor { get; set; }
        public string Pv { get; set; }
        public SolidColorBrush PvColor { get; set; }
        public string Ps { get; set; }
        public string PsUnit { get; set; }
        public SolidColorBrush PsColor { get; set; }
        public string Wcmi { get; set; }
        public SolidColorBrush WcmiColor { get; set; }
        public string Ntcmi { get; set; }
        public SolidColorBrush NtcmiColor { get; set; }
        public string Nscmi { get; set; }
        public SolidColorBrush NscmiColor { get; set; }
        public string I { get; set; }
        public SolidColorBrush IColor { get; set; }
        /// <summary>
        /// N is an int, unlike the other displayed values, which are preformatted strings.
        /// </summary>
        public int N { get; set; }
        public SolidColorBrush NColor { get; set; }
        public string LpAIn { get; set; }
        public SolidColorBrush LpAInColor { get; set; }
        public string LpAOut { get; set; }
        public SolidColorBrush LpAOutColor { get; set; }
        public string LwAIn { get; set; }
        public SolidColorBrush LwAInColor { get; set; }
        public string LwAOut { get; set; }
        public SolidColorBrush LwAOutColor { get; set; }

        /// <summary>
        /// The wall fields are plain properties, so a non-wall row keeps false, 0 and null.
        /// </summary>
        public bool IsWall { get; set; }
        public int FanCount { get; set; }
        public int FanHorizontalCount { get; set; }
        public int FanVerticalCount { get; set; }
        public string WallLayOut { get; set; }
        public double WallSpaceWidth { get; set; }
        public double WallSpaceHeight { get; set; }

        private string fanInstallImage;

        /// <summary>
        /// Absolute path of the drawn installation picture.
        /// </summary>
        public string FanInstallImage
        {
            get => fanInstallImage;
            // Raises PropertyChanged only when the path actually changes.
            set => Set(ref fanInstallImage, value);
        }

        private string wallInstallLayoutImageUrl;

        /// <summary>
        /// Absolute path of the drawn wall layout picture.
        /// </summary>
        public string WallInstallLayoutImageUrl
        {
            get => wallInstallLayoutImageUrl;
            set => Set(ref wallInstallLayoutImageUrl, value);
        }
    }
}

/*
 * Describes outlet and linkage options: a request with a scheme name and a language, an outlet
 * item paired with a linkage, and a display item that groups linkage items under one outlet. Both
 * item types raise a change only for BorderColor, which starts transparent. Picture paths join the
 * application base directory, Resource\Img\Install\ and the picture name plus ".bmp". When the
 * configured language is "en" in any case, every "CH" in the name is replaced by "EN".
 */
using GalaSoft.MvvmLight;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using DalnoRio.Data;

namespace DalnoRio.Model.AC
{
    public class ACOutletModeInfoRequest
    {
        public string StructuralSchemeName { get; set; }



        public string Language { get; set; } = "cn";
    }

    public class ACOutletModelInfoItem : ViewModelBase
    {
        public string OutletName { get; set; }
        public string OutletPic { get; set; }
        public string OutletCode { get; set; }
        public string LinkageName { get; set; }
        public string LinkagePic { get; set; }
        public string LinkageCode { get; set; }
        public bool IsBorderVisible { get; set; }

        private SolidColorBrush _borderColor = Brushes.Transparent;
        public SolidColorBrush BorderColor
        {
            get => _borderColor;
            set
            {
                _borderColor = value; RaisePropertyChanged(nameof(BorderColor));
            }
        }
        public string LinkagePicSource
        {
            get
            {
                // Config.Lang must be non-null here, since Equals is called on it.
                if (GlobalData.Instance.Config.Lang.Equals("en",System.StringComparison.OrdinalIgnoreCase))
                {
                    // For example, LinkagePic "A_CH" gives Resource\Img\Install\A_EN.bmp under the
                    // base directory. A null name gives just ".bmp" after the folder, since the
                    // null result concatenates as empty.
                    return System.AppDomain.CurrentDomain.BaseDirectory + "Resource\\Img\\Install\\" + LinkagePic?.Replace("CH","EN") + ".bmp";
                }
                return System.AppDomain.CurrentDomain.BaseDirectory + "Resource\\Img\\Install\\" + LinkagePic + ".bmp";
            }
        }
    }

    /// <summary>
    /// “出风口”包含带的联轴器
    /// </summary>
    public class ACOutletModelInfoShowItem : ViewModelBase
    {
        public bool IsBorderVisible { get; set; }
        private SolidColorBrush _borderColor = Brushes.Transparent;
        public SolidColorBrush BorderColor
        {
            get => _borderColor;
            set
            {
                _borderColor = value; RaisePropertyChanged(nameof(BorderColor));
            }
        }
        public string OutletName { get; set; }
        public string OutletPic { get; set; }
        public string OutletPicSource
        {
            get
            {
                if (GlobalData.Instance.Config.Lang.Equals("en",System.StringComparison.OrdinalIgnoreCase))
                {
                    return System.AppDomain.CurrentDomain.BaseDirectory + "Resource\\Img\\Install\\" + OutletPic?.Replace("CH","EN") + ".bmp";
                }
                return System.AppDomain.CurrentDomain.BaseDirectory + "Resource\\Img\\Install\\" + OutletPic + ".bmp";
            }
        }
        public string OutletCode { get; set; }
        public List<ACOutletModelInfoItem> LinkItems { get; set; }
        public Visibility Visibility
        {
            get
            {
                // Recomputed on each read but never announced, so a binding sees a change in
                // LinkItems only if something else raises PropertyChanged for Visibility.
                if (LinkItems != null && LinkItems.Count() != 0)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
    }



}

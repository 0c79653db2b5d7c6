/*
 * Holds motor accessory data from the service and the view models that show it grouped by type and
 * brand. ACMotorAccessoryItem keeps every value as a string, and ACMotorAccessoryResult wraps one
 * item under Parameters. A type group shows or hides its brands when its check state changes. A
 * brand group turns a chosen spec name into the frame size of the matching item in Specs.
 */
using GalaSoft.MvvmLight;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace DalnoRio.Model.AC
{

    public class ACMotorAccessoryItem
    {
        public string Brand { get; set; }
        public string MotorFrameSize { get; set; }
        public string Specs { get; set; }
        public string TypeCnName { get; set; }
        public string TypeCode { get; set; }
        public string TypeEnName { get; set; }
        public string Weight { get; set; }
        public string IsDefault { get; set; } = "";
        public string MotorSpeed { get; set; }
    }

    public class ACMotorAccessoryResult
    {
        public ACMotorAccessoryItem Parameters { get; set; }
    }



    public class ACMotorAccessortItemGroupModel : ViewModelBase
    {
        public string TypeName { get; set; }

        private Visibility showBrandVisibility;

        public Visibility ShowBrandtVisibility
        {
            get => showBrandVisibility;
            // MvvmLight Set stores the value and raises PropertyChanged only when it differs from
            // the old one.
            set => Set(ref showBrandVisibility, value);
        }



        private bool _IsCheckedType;
        public bool IsCheckedType
        {
            get => _IsCheckedType;
            // After updating the brand visibility, this setter always raises PropertyChanged, even
            // when the value is unchanged; it is what keeps the check state and the visibility in
            // step.
            set
            {
                _IsCheckedType = value;
                ShowBrandtVisibility = value ? Visibility.Visible : Visibility.Collapsed;
                RaisePropertyChanged(nameof(IsCheckedType));
            }
        }


        /// <summary>
        /// 电机品牌信息
        /// </summary>
        public ObservableCollection<ACMotorBrandGroupModel> Brands { get; set; }
    }

    public class ACMotorBrandGroupModel : ViewModelBase
    {
        /// <summary>
        /// /电机品牌信息
        /// </summary>
        public string GroupName { get; set; }
        /// <summary>
        /// 电机厂家
        /// </summary>
        public string BrandName { get; set; }
        /// <summary>
        /// Plain property: changes raise no notification.
        /// </summary>
        public bool Checked { get; set; }
        /// <summary>
        /// 电机厂家详细内容
        /// </summary>
        public List<ACMotorAccessoryItem> Specs { get; set; }

        /// <summary>
        /// 电机厂家详细描述（6310-2RS、6305-2Z等）
        /// </summary>
        public List<string> SpecsName { get; set; }

        private string _CurrSpecsName;
        /// <summary>
        /// 当前所选厂家
        /// </summary>
        public string CurrSpecsName
        {
            get => _CurrSpecsName;
            set
            {
                _CurrSpecsName = value;
                // A null or empty choice clears the field but keeps CurrMotorName and raises
                // nothing.
                if (!string.IsNullOrEmpty(value))
                {
                    // Specs must be set and must hold an entry whose Specs equals the value. If
                    // none matches, FirstOrDefault returns null and reading MotorFrameSize throws.
                    CurrMotorName = Specs.FirstOrDefault(p => p.Specs == value).MotorFrameSize;
                    RaisePropertyChanged(nameof(CurrSpecsName));
                    RaisePropertyChanged(nameof(CurrMotorName));
                }

            }
        }

        public string CurrMotorName { get; set; }
    }
}

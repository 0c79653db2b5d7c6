using GalaSoft.MvvmLight;
using Newtonsoft.Json;

namespace DalnoRio.Model.AC
{

    /// <summary>
    /// 皮带轮选型服务接口请求model
    /// </summary>
    public class BeltPulleySelectionRequestModel : ViewModelBase
    {
        /// <summary>
        /// 风机系列名称
        /// </summary>
        public string SeriesName { get; set; }
        /// <summary>
        /// 风机类型
        /// </summary>
        public string SubType { get; set; }
        /// <summary>
        /// 风机型号
        /// </summary>
        public string ModelName { get; set; }
        /// <summary>
        /// 电机频率
        /// </summary>
        public string HzDataType { get; set; }
        /// <summary>
        /// 风机转速
        /// </summary>
        public string FanSpeed { get; set; }
        /// <summary>
        /// 功率，电机功率（千瓦）
        /// </summary>
        public string MotorPower { get; set; }
        /// <summary>
        /// 指定额定风量（m³/h）
        /// </summary>
        public string StdFlow { get; set; }
        /// <summary>
        /// 指定全压
        /// </summary>
        public string TotalPress { get; set; }
        /// <summary>
        /// SJ风机静压（1000倍Pa）
        /// </summary>
        public string StaticPress { get; set; }   
        /// <summary>
        /// 通风机D级噪声值
        /// </summary>
        public string NormalSdBA { get; set; }
        /// <summary>
        /// 通风机效率
        /// </summary>
        public string TEFF { get; set; }
        /// <summary>
        /// 电机品牌
        /// </summary>
        public string Brand { get; set; }
        /// <summary>
        /// 电机类型
        /// </summary>
        public string MotorType { get; set; }
        /// <summary>
        /// 电机极数
        /// </summary>
        public string Poles { get; set; }
        /// <summary>
        /// 皮带口径 @皮带口径  (ABCD)
        /// </summary>
        public string BeltTypes { get; set; }
        /// <summary>
        /// 电机型号
        /// </summary>
        public string Motor { get; set; }

        /// <summary>
        /// Stays a string and is copied to BeltPulleySelectionRequest unchanged.
        /// </summary>
        public string BeSetFanSped { get; set; } = "true";
        /// <summary>
        /// A bool here. In BeltPulleySelectionRequest it becomes "True" or "False", with a
        /// capital letter.
        /// </summary>
        public bool BeSetFanSpedRt { get; set; }//是否自己设置转速
        /// <summary>
        /// 自己设置的转速
        /// </summary>
        public string FanSpedRt_User { get; set; } = "50";
        /// <summary>
        /// 是否自行设置皮带线速度
        /// </summary>
        public bool BeSetBeltMoveSped { get; set; }

        /// <summary>
        /// 自行设置的皮带线速度
        /// </summary>
        public string BeltMoveSped_User { get; set; } = "0";//20.17
        /// <summary>
        /// 皮带中心距
        /// </summary>
        public string CenterDistance { get; set; } = "250";
        /// <summary>
        /// 电机安全系数
        /// </summary>
        public string MotorSafeCof { get; set; }
        /// <summary>
        /// 是否自动安全系数
        /// </summary>
        public string UserSetMotorSafeCoff { get; set; }
        /// <summary>
        /// 最小皮带系数
        /// </summary>
        public string MinL10 { get; set; } = "0"; //elt_factor_system
        /// <summary>
        /// BeltPulleySelectionRequest has no such field, so this value is not copied into it.
        /// </summary>
        public string MinL50 { get; set; } = "0";
        /// <summary>
        /// 是否是智能型选型【默认false】
        /// </summary>
        public bool IsSmart { get; set; } //默认false
        public string NormalSpeedFlow { get; set; }
    }

    /// <summary>
    /// 皮带轮选型服务接口请求model
    /// </summary>
    public class BeltPulleySelectionRequest
    {
        /// <summary>
        /// 风机系列名称
        /// </summary>
        public string SeriesName { get; set; }
        /// <summary>
        /// 风机类型
        /// </summary>
        public string SubType { get; set; }
        /// <summary>
        /// 风机型号
        /// </summary>
        public string ModelName { get; set; }
        /// <summary>
        /// 电机频率
        /// </summary>
        public string HzDataType { get; set; }
        /// <summary>
        /// 风机转速
        /// </summary>
        public string FanSpeed { get; set; }
        /// <summary>
        /// 功率，电机功率（千瓦）
        /// </summary>
        public string MotorPower { get; set; }
        /// <summary>
        /// 指定额定风量（m³/h）
        /// </summary>
        public string StdFlow { get; set; }
        /// <summary>
        /// 指定全压
        /// </summary>
        public string TotalPress { get; set; }
        /// <summary>
        /// SJ风机静压（1000倍Pa）
        /// </summary>
        public string StaticPress { get; set; }
        /// <summary>
        /// 通风机D级噪声值
        /// </summary>
        public string NormalSdBA { get; set; }
        /// <summary>
        /// 通风机效率
        /// </summary>
        public string TEFF { get; set; }
        /// <summary>
        /// 电机品牌
        /// </summary>
        public string Brand { get; set; }
        /// <summary>
        /// 电机类型
        /// </summary>
        public string MotorType { get; set; }
        /// <summary>
        /// 电机极数
        /// </summary>
        public string Poles { get; set; }
        /// <summary>
        /// 皮带口径 @皮带口径  (ABCD)
        /// </summary>
        public string BeltTypes { get; set; }
        /// <summary>
        /// 电机型号
        /// </summary>
        public string Motor { get; set; }
        /// <summary>
        /// This type is sent to the service. Its flags are strings, and a converted bool reads
        /// "True" or "False".
        /// </summary>
        public string BeSetFanSped { get; set; } = "true";
        /// <summary>
        /// 是否自己设置转速
        /// </summary>
        public string BeSetFanSpedRt { get; set; }
        /// <summary>
        /// 自己设置的转速
        /// </summary>
        public string FanSpedRt_User { get; set; }
        /// <summary>
        /// 是否自行设置皮带线速度
        /// </summary>
        public string BeSetBeltMoveSped { get; set; }

        /// <summary>
        /// 自行设置的皮带线速度
        /// </summary>
        public string BeltMoveSped_User { get; set; }//20.17
        /// <summary>
        /// 皮带中心距
        /// </summary>
        public string CenterDistance { get; set; }
        /// <summary>
        /// 电机安全系数
        /// </summary>
        public string MotorSafeCof { get; set; }
        /// <summary>
        /// 是否自动安全系数
        /// </summary>
        public string UserSetMotorSafeCoff { get; set; }
        /// <summary>
        /// 最小皮带系数
        /// </summary>
        public string MinL10 { get; set; } //elt_factor_system
        /// <summary>
        /// 是否是智能型选型【默认false】
        /// </summary>
        public string IsSmart { get; set; } //默认false
        public string NormalSpeedFlow { get; set; }

        public BeltPulleySelectionRequest()
        {


        }
        /// <summary>
        /// Field-by-field copy. bool.ToString() gives capitalized text, unlike the lower-case
        /// "true"/"false" used elsewhere.
        /// </summary>
        public BeltPulleySelectionRequest(BeltPulleySelectionRequestModel model)
        {
            SeriesName = model.SeriesName;
            SubType = model.SubType;
            ModelName = model.ModelName;
            HzDataType = model.HzDataType;
            FanSpeed = model.FanSpeed;
            MotorPower = model.MotorPower;
            StdFlow = model.StdFlow;
            TotalPress = model.TotalPress;
            StaticPress = model.StaticPress;
            NormalSdBA = model.NormalSdBA;
            TEFF = model.TEFF;
            Brand = model.Brand;
            MotorType = model.MotorType;
            Poles = model.Poles;
            BeltTypes = model.BeltTypes;
            Motor = model.Motor;
            BeSetFanSped = model.BeSetFanSped;
            // Gives "True" or "False", not "true" or "false".
            BeSetFanSpedRt = model.BeSetFanSpedRt.ToString();
            FanSpedRt_User = model.FanSpedRt_User;
            BeSetBeltMoveSped = model.BeSetBeltMoveSped.ToString();
            BeltMoveSped_User = model.BeltMoveSped_User;
            CenterDistance = model.CenterDistance;
            MotorSafeCof = model.MotorSafeCof;
            UserSetMotorSafeCoff = model.UserSetMotorSafeCoff;
            MinL10 = model.MinL10;
            // Same capitalized text as above.
            IsSmart = model.IsSmart.ToString();
            NormalSpeedFlow = model.NormalSpeedFlow;
        }
    }

    /// <summary>
    /// /皮带加风轮选型列表详情
    /// </summary>
    public class BeltPulleySelectionResponse
    {
        /// <summary>
        /// Binds the JSON key "Datas", the same pattern as AcSelectionResultItem.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Datas")]
        public BeltPulleySelectionItem BeltPulleySelectionItem { get; set; }
        public System.Collections.Generic.List<string> StrDatas { get; set; }
        public System.Collections.Generic.List<decimal> DoubleDatas { get; set; }
        public AcSelectionFanItem Descriptions { get; set; }

    }
}

/*
 * Holds one row of a smart selection list and its JSON form for Newtonsoft.Json. Every property
 * carries one of two attributes. JsonProperty fixes its wire name, mostly with a Design_ prefix.
 * JsonIgnore keeps list-only data such as Index, EquipmentNo, Remark and Cnt out of the request.
 * All values except Index are strings, so numbers and flags have to be turned into text before
 * they are set.
 */
using Newtonsoft.Json;
using System;

namespace DalnoRio.Model.AC
{
    /// <summary>
    /// The wire names dbPLimitRS, dbMotorSpdMin, dbMotorSpdMax, AirDensity, HzDataType1,
    /// HzDataType2, IsProjectFan, MotorSafeCoff and UserSetMotorSafeCoff equal property names of
    /// ACFanSelectionRequestModel, so both models send these values under the same JSON keys.
    /// </summary>
    public class AcSmartSelectionRequestModel
    {
        #region data

        /// <summary>
        /// 列表序号
        /// </summary>
        [Newtonsoft.Json.JsonIgnore()]
        public int Index { get; set; }
        /// <summary>
        /// 设备编号
        /// </summary>
        [Newtonsoft.Json.JsonIgnore()]
        public string EquipmentNo { get; set; }
        /// <summary>
        /// 设计类型
        /// </summary>
        [JsonProperty("Design_Catergory")]
        public string DesignCatergory { get; set; }

        /// <summary>
        /// 设计用途
        /// </summary>
        [JsonProperty("Design_Usage")]
        public string DesignUsage { get; set; }

        /// <summary>
        /// 设计流量（m^3/h）
        /// </summary>
        [JsonProperty("Design_Flow")]
        public string DesignFlow { get; set; }

        /// <summary>
        /// 设计全压
        /// </summary>
        [JsonProperty("Design_TPress")]
        public string DesignTPress { get; set; }
        
        /// <summary>
        /// 设计静压
        /// </summary>
        [JsonProperty("Design_SPress")]
        public string DesignSPress { get; set; }

        /// <summary>
        /// 设计系列
        /// </summary>
        [JsonProperty("Design_Series")]
        public string DesignSeries { get; set; }


        /// <summary>
        /// 设计风机型号
        /// </summary>
        [JsonProperty("Design_FanModel")]
        public string DesignFanModel { get; set; }

        /// <summary>
        /// 设计电机品牌
        /// </summary>
        [JsonProperty("Design_MotorBrand")]
        public string DesignMotorBrand { get; set; }

        /// <summary>
        /// 设计电机规格
        /// </summary>
        [Newtonsoft.Json.JsonIgnore()]
        public string DesignMotorSpec { get; set; }

        /// <summary>
        /// 设计电机功率
        /// </summary>
        [JsonProperty("Design_MotorPower")]
        public string DesignMotorPower { get; set; }

        /// <summary>
        /// 设计中心距
        /// </summary>
        [JsonProperty("Design_CentreDistance")]
        public string DesignCentreDistance { get; set; }

        /// <summary>
        /// 设计中心距Limitaion
        /// </summary>
        [JsonProperty("Design_CentreDistance_Limitation")]
        public string DesignCentreDistanceLimitation { get; set; }

        /// <summary>
        /// 设计功率
        /// </summary>
        [JsonProperty("Design_Power")]
        public string DesignPower { get; set; }


        /// <summary>
        /// 设计噪音
        /// </summary>
        [JsonProperty("Design_Noise")]
        public string DesignNoise { get; set; }

        /// <summary>
        /// 设计双机
        /// </summary>
        [JsonProperty("Design_DoubleFan")]
        public string DesignDoubleFan { get; set; }
        /// <summary>
        /// 设计双机显示
        /// </summary>
        [Newtonsoft.Json.JsonIgnore()]
        public string DesignDoubleFanDisplay { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [Newtonsoft.Json.JsonIgnore()]
        public string Remark { get; set; }

        /// <summary>
        /// 台数
        /// </summary>
        [Newtonsoft.Json.JsonIgnore()]
        public string Cnt { get; set; }

        /// <summary>
        /// 普通防爆风机转速(此参数无意义)
        /// </summary>
        [JsonProperty("NormalFanSpeed")]
        public string NormalFanSpeed { get; set; }

        /// <summary>
        /// The attribute sits above the doc comment but still applies to ExplosionProofFanSpeed,
        /// sending it under that same name.
        /// </summary>
        [JsonProperty("ExplosionProofFanSpeed")]
        /// <summary>
        /// 是否防爆风机转速(此参数无意义)
        /// </summary>
        public string ExplosionProofFanSpeed { get; set; }
        /// <summary>
        /// 空气密度
        /// </summary>
        [JsonProperty("AirDensity")]
        public string AirDensity { get; set; }
        /// <summary>
        /// 低速电机频率
        /// </summary>
        [JsonProperty("HzDataType1")]
        public string HzDataType1 { get; set; }
        /// <summary>
        /// 高速电机频率
        /// </summary>
        [JsonProperty("HzDataType2")]
        public string HzDataType2 { get; set; }
        /// <summary>
        /// 是否工程选型
        /// </summary>
        [JsonProperty("IsProjectFan")]
        public string IsProjectFan { get; set; }
        /// <summary>
        /// 风机安全系数
        /// </summary>
        [JsonProperty("MotorSafeCoff")]
        public string MotorSafeCoff { get; set; }
        /// <summary>
        /// 是否自动设置安全系数
        /// </summary>
        [JsonProperty("UserSetMotorSafeCoff")]
        public string UserSetMotorSafeCoff { get; set; }
        /// <summary>
        /// 报警范围上限
        /// </summary>
        [JsonProperty("dbPLimitRS")]
        public string DbPLimitRS { get; set; }
        /// <summary>
        /// 报警范围下限
        /// </summary>
        [JsonProperty("dbMotorSpdMin")]
        public string DbMotorSpdMin { get; set; }
        /// <summary>
        /// 报警范围下限
        /// </summary>
        [JsonProperty("dbMotorSpdMax")]
        public string DbMotorSpdMax { get; set; }


        #endregion

        /// <summary>
        /// These three keys use lower camel case, unlike the Design_ keys. Because the attribute
        /// text fixes each key, renaming a property leaves the JSON unchanged, but editing the
        /// attribute changes what is sent.
        /// </summary>
        [JsonProperty("outVelocityIndex")]
        public string OutVelocityIndex { get; set; }
        /// <summary>
        /// Index values are sent as given; nothing here checks their range.
        /// </summary>
        [JsonProperty("efficiencyIndex")]
        public string EfficiencyIndex { get; set; }
        [JsonProperty("noiseIndex")]
        public string NoiseIndex { get; set; }
    }
}

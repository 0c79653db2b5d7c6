/*
 * Describes the response of a fan selection query: a BaseResponse with status and message, plus a
 * list of result items. Each item reads one fan's data from the JSON key "Datas" into an
 * AcSelectionFanItem. Alongside it sit a list of strings, a list of decimals and a Descriptions
 * object of the same fan-item type. The fan item keeps nearly every value as a string, with Price
 * the only decimal. Without attributes, its JSON names have to match the property names, ignoring
 * case.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DalnoRio.Model.AC
{
    public class ACFanSelectionResultResponse
    {
        public BaseResponse Base { get; set; }
        /// <summary>
        /// Stays null when the response has no Items key.
        /// </summary>
        public List<AcSelectionResultItem> Items { get; set; }
    }
    public class AcSelectionResultItem
    {
        /// <summary>
        /// The attribute binds the JSON key "Datas" to this differently named property; the
        /// property can be renamed, but the key text must stay.
        /// </summary>
        [JsonProperty("Datas")] public AcSelectionFanItem AcSelectionFanItem { get; set; }
        public List<string> StrDatas { get; set; }
        public List<decimal> DoubleDatas { get; set; }
        /// <summary>
        /// Uses the same type as Datas, so a Descriptions object is read field by field under the
        /// same names.
        /// </summary>
        public AcSelectionFanItem Descriptions { get; set; }

    }

    public class AcSelectionFanItem
    {
        public string Agio { get; set; }
        public string BaseWeight { get; set; }
        public string RecommendPower { get; set; }
        public string BearLoad { get; set; }
        public string CatergoryName { get; set; }
        public string Diameter { get; set; }
        public string DynamicPress { get; set; }
        public string FullName { get; set; }
        public string ImplDiam { get; set; }
        public string LaminaCount { get; set; }
        /// <summary>
        /// LpA, dBA and dB each come as a base field plus eight numbered fields, _1 to _8, bound by
        /// name like the rest.
        /// </summary>
        public string LpA { get; set; }
        public string LpA_1 { get; set; }
        public string LpA_2 { get; set; }
        public string LpA_3 { get; set; }
        public string LpA_4 { get; set; }
        public string LpA_5 { get; set; }
        public string LpA_6 { get; set; }
        public string LpA_7 { get; set; }
        public string LpA_8 { get; set; }
        public string MaxSpeed { get; set; }
        public string MaxTempture { get; set; }
        public string MaxWindSpeed { get; set; }
        public string MinTempture { get; set; }
        public string MinWindSpeed { get; set; }
        public string ModelName { get; set; }
        public string MotorSafeCoff { get; set; }
        public string NormalSdBA { get; set; }
        public string NormalSpeedFlow { get; set; }
        public string NormaldBA { get; set; }
        public string Pole { get; set; }
        /// <summary>
        /// The only non-string field. A JSON value that cannot be read as a decimal fails
        /// deserialization, while the string fields accept any primitive value.
        /// </summary>
        public decimal Price { get; set; }
        public string SEFF { get; set; }
        public string SameSpedLineData { get; set; }
        public string SelectionMode { get; set; }
        public string MotorName { get; set; }
        public string SeriesName { get; set; }
        public string RatedCurrent { get; set; }
        public string Current { get; set; }
        public string DynamicPressure { get; set; }
        public string DefaultCenterDistance { get; set; }
        public string ElectricalCharacteristics { get; set; }
        public string AirVolume { get; set; }
        public string TotalPressure { get; set; }
        public string StaticPressure { get; set; }
        public string FanSpeed { get; set; }
        public string FanNoise { get; set; }
        public string TEFF { get; set; }
        public string IsDoubleSpeed { get; set; }
        public string OutVelocity { get; set; }
        public string InnerPower { get; set; }
        public string MotorPower { get; set; }
        public string Weight { get; set; }
        public string SubType { get; set; }
        public string UltimateAbsorptionPower { get; set; }
        public string Volt { get; set; }
        public string dB { get; set; }
        public string dBA { get; set; }
        public string dBA_1 { get; set; }
        public string dBA_2 { get; set; }
        public string dBA_3 { get; set; }
        public string dBA_4 { get; set; }
        public string dBA_5 { get; set; }
        public string dBA_6 { get; set; }
        public string dBA_7 { get; set; }
        public string dBA_8 { get; set; }
        public string dB_1 { get; set; }
        public string dB_2 { get; set; }
        public string dB_3 { get; set; }
        public string dB_4 { get; set; }
        public string dB_5 { get; set; }
        public string dB_6 { get; set; }
        public string dB_7 { get; set; }
        public string dB_8 { get; set; }
        public string CurveParameters { get; set; }
        /// <summary>
        /// Same name as the field sent in ACOutletModeInfoRequest; FanModelPartNames and
        /// CatergoryCode below match fields of ACOtherAccessoryRequestModel.
        /// </summary>
        public string StructuralSchemeName { get; set; }
        public string FanModelPartNames { get; set; }
        public string CatergoryCode { get; set; }
        public string DefaultMotorTypeCode { get; set; }
    }


}

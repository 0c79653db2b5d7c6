/*
 * Holds the parameters of a fan selection request, mostly as strings with default values, and
 * wraps them in a class whose Parameters property carries the model. Properties marked JsonIgnore
 * stay out of the JSON that Newtonsoft.Json writes, but the getter-only display properties without
 * that mark are written too. ConvertParams turns the UI-side inputs into the string fields the
 * request sends: the bool safety flag, the pressure label, the flow and pressure values with their
 * units, and the frequency values. It has to run after those inputs are set and before
 * serializing, or Pres, Flow, PresType and the Hz codes keep their defaults or earlier values.
 */
using System;
using DalnoRio.Data;
using DalnoRio.Properties.Langs;
using DalnoRio.Tools;

namespace DalnoRio.Model.AC
{
    public class ACFanSelectionRequst
    {
        /// <summary>
        /// Keeps a reference to the given model, not a copy, so later changes to it, such as those
        /// made by ConvertParams, show up in this request.
        /// </summary>
        public ACFanSelectionRequst(ACFanSelectionRequestModel request)
        {
            Parameters = request;
        }

        public ACFanSelectionRequestModel Parameters { get; set; }
    }

    public class ACFanSelectionRequestModel
    {

        public string EquipmentNo { get; set; }
        /// <summary>
        /// 是否工程选型
        /// </summary>
        [Newtonsoft.Json.JsonIgnore()]
        public bool IsEngineeringSelection => EngineeringSelection == "true";

        /// <summary>
        /// 工程选型参数
        /// </summary>
        public string EngineeringSelection { get; set; } = "false";



        public string FanSeriesNameDisplay { get; set; }//显示的系列名称
        public string FanTypeDisplayEn { get; set; } = "";
        public string FanTypeDisplayCn { get; set; } = "";
        /// <summary>
        /// 风机类型（单机，双机，项目）
        /// </summary>
        public string FanTypeDisplay { get; set; } = "";
        /// <summary>
        /// 设计类型
        /// </summary>
        [Newtonsoft.Json.JsonIgnore()]
        public string DesignCatergory { get; set; } = "";

        /// <summary>
        /// 风机类别编码
        /// </summary>
        public string CatergoryCode { get; set; } = "";//风机类型编码（工程选型接口查询获得）
        #region 基准参数(默认值)
        /// <summary>
        /// 空气密度
        /// </summary>
        public string AirDensity { get; set; } = "1.2";
        /// <summary>
        /// 风机系列名称
        /// </summary>
        public string SeriesNames { get; set; } = "";

        /// <summary>
        /// 是否是双速
        /// </summary>
        public string DoubleSped { get; set; } = "false";
        /// <summary>
        /// 低速电机频率值
        /// </summary>
        public string HzDataType1Value { get; set; } = "50";
        /// <summary>
        /// 【Hz_DataType1】低速电机频率
        /// </summary>
        public string HzDataType1 { get; set; } = "";//低速电机频率（界面选项）
        /// <summary>
        /// 电机电压（单机为单相电机，双速为低速电机）
        /// </summary>
        public string SinglePower { get; set; } = "220";
        /// <summary>
        /// 高速电机频率
        /// </summary>
        public string HzDataType2Value { get; set; } = "50";
        /// <summary>
        /// 【Hz_DataType2】高速电机频率
        /// </summary>
        public string HzDataType2 { get; set; } = "";//高速电机频率（界面选项）
        public string ThreePower { get; set; } = "380";//电机电压（双速为高速电机）
        /// <summary>
        /// 双机类型【0、贯流双机混流；1、环保双机混流】
        /// </summary>
        public string FanDoubleType { get; set; } = "0";
        /// <summary>
        /// 是否自行设置电机安全系数【true,false】
        /// </summary>
        public string UserSetMotorSafeCoff { get; set; } = "true";
        /// <summary>
        /// 流量（排气量）
        /// </summary>
        public string Flow { get; set; } = "5000";
        /// <summary>
        /// ConvertParams never updates this, so it stays "0" while Flow is filled from InputQValue
        /// converted out of QUnit.
        /// </summary>
        public string FlowUnitType { get; set; } = "0";
        /// <summary>
        /// 完整型号名称
        /// </summary>
        public string FullModelName { get; set; } = "";//完整型号名称
        /// <summary>
        /// 是否是智能型选型【默认false】
        /// </summary>
        public string IsSmart { get; set; } = "false";//默认false

        /// <summary>
        /// 电机安全系数（传入具体数字，如1.15、1.25，在UserSetMotorSafeCoff参数传入true才有效）
        /// </summary>
        public string MotorSafeCoff { get; set; } = "0"; //电机安全系数，只在UserSetMotorSafeCoff参数传为true时有效

        /// <summary>
        /// 风机风压【只能传入Pa数字】
        /// </summary>
        public string Pres { get; set; } = "500";
        /// <summary>
        /// 输入值的类型（0:Pt,1:Ps）
        /// </summary>
        public string PresType { get; set; } = "0";
        /// <summary>
        /// ConvertParams does not update this either; Pres is filled from InputPsOrPtValue
        /// converted out of PsOrPtUnit.
        /// </summary>
        public string PresUnitType { get; set; } = "0";
        /// <summary>
        /// 用途
        /// </summary>
        public string Usage { get; set; } = "";
        /// <summary>
        /// 关系、选型模式
        /// </summary>
        public string dbMotorSpdMax { get; set; } = "110";
        /// <summary>
        /// 关系、选型模式
        /// </summary>
        public string dbMotorSpdMin { get; set; } = "85";
        /// <summary>
        /// 噪问D级报价报警下限
        /// </summary>
        public string dbPLimitRS { get; set; } = "85";
        public string InputQ { get; set; } = "0";//【QInOutputType】流量计算选项（0:Q,1:Qh,2:Qs)
        public string InputQValue { get; set; } = "5000";
        [Newtonsoft.Json.JsonIgnore()]
        public string QDisplayAndUnit => InputQValue + " " + QUnit;
        /// <summary>
        /// 流量单位
        /// </summary>
        public string QUnit { get; set; } = "m³/h";//流量单位（cmh）:m³/h、CMS="m³/s"、CFM="CFM(ft³/min)",
        /// <summary>
        /// Ps、Pt输入类型
        /// </summary>
        public string InputPs { get; set; } = "0";//【SPtInOutputType】压力计算选项（0:Pt,1:Ps)
        /// <summary>
        /// ConvertParams only checks whether this text contains Lang.Ps. If it does, the request is
        /// sent as static pressure; otherwise it is sent as total pressure. A null value throws at
        /// that check.
        /// </summary>
        public string InputPsOrPt { get; set; } = Lang.Ps;//动全压描述（Ps、Pt、Pd）
        public string InputPsOrPtDisplay { get; set; } = Lang.Ps;//动全静压 显示文本内容
        public string InputPsOrPtValue { get; set; } = "500";//动全压输入内容
        /// <summary>
        /// Getter-only and without JsonIgnore, so unlike QDisplayAndUnit it is written to the JSON;
        /// with the defaults it reads "500 Pa".
        /// </summary>
        public string PsDisplayAndUnit => InputPsOrPtValue + " " + PsOrPtUnit;
        public string PsOrPtUnit { get; set; } = "Pa";
        //动全压单位
        #endregion  
        /// <summary>
        /// 海拔
        /// </summary>
        public string Altitude { get; set; } = "0";


        public string AltitudeDisplayUnit => Altitude + " " + ConstDefine.MUnit;

        /// <summary>
        /// 环境温度
        /// </summary>
        public string Temperature { get; set; } = "20";//

        public string DensityDisplayUnit => AirDensity + " " + ConstDefine.DentisyUnit;

        /// <summary>
        /// Always "false": it has no setter and does not follow EngineeringSelection.
        /// </summary>
        public string IsProjectFan => "false";




        /// <summary>
        /// UI-side flag, false by default. ConvertParams copies it into UserSetMotorSafeCoff, so
        /// that field's "true" default becomes "false" unless this flag is set first.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore()]
        public bool IsUserSetMotorSafeCoff { get; set; }

        /// <summary>
        /// 【功能】转换UserSetMotorSafeCoff等参数状态，与接口参数一致
        /// 参数格式化
        /// </summary>
        public void ConvertParams()
        {

            UserSetMotorSafeCoff = IsUserSetMotorSafeCoff ? "true" : "false";

            // With the default InputPsOrPt of Lang.Ps this branch is taken and PresType becomes
            // "1", replacing its own default of "0".
            if (InputPsOrPt.Contains(Lang.Ps))
            {
                InputPsOrPtDisplay = Lang.Ps;
                PresType = "1";
            }
            else
            {
                InputPsOrPtDisplay = Lang.Pt;
                PresType = "0";
            }
            // The result of UnitHelper.ConvertPs is multiplied by 1000 before it becomes text, so
            // a converted value of 0.5 is sent as "500". ToString uses the current culture's
            // number format.
            Pres = (UnitHelper.ConvertPs(Convert.ToDouble(InputPsOrPtValue), PsOrPtUnit) * 1000).ToString();
            // Unlike Pres, Flow takes the converted value without scaling.
            Flow = UnitHelper.ConvertQ(Convert.ToDouble(InputQValue), QUnit).ToString();


            // Only the exact text "50" maps to code "0"; any other value, such as "60" or an empty
            // string, maps to "1". The two frequencies are mapped independently.
            HzDataType2 = HzDataType2Value == "50" ? "0" : "1";
            HzDataType1 = HzDataType1Value == "50" ? "0" : "1";
        }
    }


}

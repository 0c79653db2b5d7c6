/*
 * Holds the shared settings of a smart selection with defaults: motor frequencies and voltages,
 * working conditions, air density and running limits. Unlike ACFanSelectionRequestModel, it has no
 * conversion step. The HzDataType1 and HzDataType2 codes stay empty unless set elsewhere, and the
 * motor speed limits start null.
 */
using DalnoRio.Data;
using DalnoRio.Properties.Langs;

namespace DalnoRio.Model.AC
{
    public class AcSmartSelectionBaseRequest
    {
        public string InputQAndPsContent { get;  set; }
        public string dbMotorSpdMin { get; set; }
        public string dbMotorSpdMax { get; set; }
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

        #region 基准参数(默认值)

        #region 工况条件

        public string Altitude { get; set; } = "0";
        public string Temperature { get; set; } = "20";

        #region 空气密度
        public string AirDensity { get; set; } = "1.2";
        #endregion

        #endregion

        #region 运行限制 
        /// <summary>
        /// The three indexes are ints here with a default of 5, while AcSmartSelectionRequestModel
        /// holds them as strings, so copying needs a conversion such as 5 to "5".
        /// </summary>
        public int OutVelocityIndex { get; set; } = 5;
        public int EfficiencyIndex { get; set; } = 5;
        public int NoiseIndex { get; set; } = 5;
        public string DbPLimitRS { get; set; } = "85";
        public string NormalFanSpeed { get; set; } = "14";
        #endregion

        #endregion



    }
}

namespace DalnoRio.Model.AC
{
    /// <summary>
    /// Request for the motor options that suit one selected fan. The values are normally copied
    /// from a result item.
    /// </summary>
    public class ACMotorAccessoryRequestModel
    {

        /// <summary>
        /// 风机系列名
        /// </summary>
        public string SeriesName { get; set; }
        /// <summary>
        /// 风机系列
        /// </summary>
        public string CatergoryName { get; set; }
        /// <summary>
        /// 是否是双速风机
        /// </summary>
        public string IsDoubleSpeed { get; set; }
        /// <summary>
        /// 【MotorPower3】电机功率
        /// </summary>
        public string MotorPower { get; set; } //电机功率（安全功率）0.55KW

        /// <summary>
        /// 电机极数
        /// </summary>
        public string Pole { get; set; }
        /// <summary>
        /// 计算后的电机转速
        /// </summary>
        public string Speed { get; set; }
        /// <summary>
        /// 电机安全系数
        /// </summary>
        public string MotorSafeCoff { get; set; }
        /// <summary>
        /// 内功率
        /// </summary>
        public string InnerPower { get; set; }
        /// <summary>
        /// 选型模式
        /// </summary>
        public string SelectionMode { get; set; }
        /// <summary>
        /// 电机型号
        /// </summary>
        public string MotorName { get; set; }
        #region 界面参数
        /// <summary>
        /// 低速电机频率【Hz_DataType1】
        /// </summary>
        public string HzDataType { get; set; }//低速电机频率
        #endregion

    }

}

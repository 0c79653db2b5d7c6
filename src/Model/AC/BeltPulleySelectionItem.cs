using System;

namespace DalnoRio.Model.AC
{
    /// <summary>
    /// 三角带距离平皮带选型返回值
    /// </summary>
    public class BeltPulleySelectionItem
    {
        /// <summary>
        /// 电机和风机联动时调节装置的动压增量（Pa）
        /// </summary>
        public string ActualDynamicPress { get; set; }

        /// <summary>
        /// 实际风机转速，电机和风机联动时，为调整后的转速
        /// </summary>
        public string ActualFanSpeed { get; set; }
        /// <summary>
        /// The value is rounded to two decimals, for example "1450.456" gives "1450.46"; a null
        /// ActualFanSpeed gives "0.00".
        /// </summary>
        public string ActualFanSpeedDisplay => Convert.ToDouble(ActualFanSpeed).ToString("F2");
        /// <summary>
        /// Same rounding as ActualFanSpeedDisplay with the unit appended without a space, for
        /// example "1450.46r/min".
        /// </summary>
        public string ActualFanSpeedDisplayAndUnit => Convert.ToDouble(ActualFanSpeed).ToString("F2")+"r/min";

        /// <summary>
        /// 风量，当前工况风量即为设计风量
        /// </summary>
        public string ActualFlow { get; set; }
        /// <summary>
        /// Rounds the stored flow to two decimals for display; a null value gives "0.00".
        /// </summary>
        public string ActualFlowDisplay => Convert.ToDouble(ActualFlow).ToString("F2");

        /// <summary>
        /// 输入风机的轴功率，电机和风机联动的情况下需调整
        /// </summary>
        public string ActualInnerPow { get; set; }

        /// <summary>
        /// 电机和风机联动需要增加功率储备系数，此时电机功率需大于输入风机的轴功率，动态更新
        /// </summary>
        public string ActualMotorPow { get; set; }
        /// <summary>
        /// Rounds the stored motor power to two decimals; non-numeric text throws when this getter
        /// is read.
        /// </summary>
        public string ActualMotorPowDisplay => Convert.ToDouble(ActualMotorPow).ToString("F2");

        /// <summary>
        /// 实际风机噪声，电机和风机联动时，噪声随风机转速调整
        /// </summary>
        public string ActualSdBA { get; set; }
        public string ActualSdBADisplay => Convert.ToDouble(ActualSdBA).ToString("F2");

        /// <summary>
        /// 实际工况静压，电机和风机联动时为调整后的静压
        /// </summary>
        public string ActualStaticPress { get; set; }
        public string ActualStaticPressDisplay => Convert.ToDouble(ActualStaticPress).ToString("F2");

        /// <summary>
        /// 实际工况全压，电机和风机联动时为调整后的全压
        /// </summary>
        public string ActualTotalPress { get; set; }
        public string ActualTotalPressDisplay => Convert.ToDouble(ActualTotalPress).ToString("F2");

        /// <summary>
        /// 调整时的角速度，随风机转速和带轮直径调整的实时转速
        /// </summary>
        public string AngularVelocity { get; set; }

        public string AppliedLoad { get; set; }

        public string BearingLife { get; set; }

        public string BearingLife4 { get; set; }

        /// <summary>
        /// 胶带根数
        /// </summary>
        public string BeltCount { get; set; }

        /// <summary>
        /// 三角带长度
        /// </summary>
        public string BeltLength { get; set; }
        /// <summary>
        /// Parses and rounds the belt length, for example "2240.5" gives "2240.50".
        /// </summary>
        public string BeltLengthDisplay => Convert.ToDouble(BeltLength).ToString("F2");
        /// <summary>
        /// Same rounding as BeltLengthDisplay with "mm" appended, for example "2240.50mm".
        /// </summary>
        public string BeltLengthDisplayAndUnit => Convert.ToDouble(BeltLength).ToString("F2")+ "mm";

        /// <summary>
        /// 三角带心轴线速度
        /// </summary>
        public string BeltMoveSpeed { get; set; }
        public string BeltMoveSpeedDisplay => Convert.ToDouble(BeltMoveSpeed).ToString("F2");

        public string BeltPulleyDynamicLoad { get; set; }

        public string BeltType { get; set; }
        public string BetlTypeIndex { get; set; }

        /// <summary>
        /// 三角带轮中心距，安装中心距、标准展长下的中心距
        /// </summary>
        public string CenterDistance { get; set; }

        /// <summary>
        /// 风机锥套孔径	
        /// </summary>
        public string FanConeSleeve { get; set; }

        /// <summary>
        /// 风机带轮直径
        /// </summary>
        public string FanDiam { get; set; }
        /// <summary>
        /// The raw string is inserted without parsing, so its digits appear exactly as stored, and
        /// a null FanDiam produces just "mm".
        /// </summary>
        public string FanDiamDisplayAndUnit => $"{FanDiam}mm";

        /// <summary>
        /// 风机轴径
        /// </summary>
        public string FanShaftDiameter { get; set; }
        /// <summary>
        /// Same raw insertion as FanDiamDisplayAndUnit, so no rounding is applied.
        /// </summary>
        public string FanShaftDiameterDisplayAndUnit => $"{FanShaftDiameter}mm";

        /// <summary>
        /// 风机转速差
        /// </summary>
        public string FanSpeedDiff { get; set; }
        public string FanSpeedDiffDisplay => Convert.ToDouble(FanSpeedDiff).ToString("F2");
        /// <summary>
        /// For example, a FanSpeedDiff of "-12.345" gives "-12.35r/min" when "F2" rounds away from
        /// zero.
        /// </summary>
        public string FanSpeedDiffDisplayAndUnit => Convert.ToDouble(FanSpeedDiff).ToString("F2")+"r/min";

        public string LpA { get; set; }

        /// <summary>
        /// 最大中心距
        /// </summary>
        public string MaxCenterSpace { get; set; }

        public string MaxTorque { get; set; }

        /// <summary>
        /// 最小中心距
        /// </summary>
        public string MinCenterSpace { get; set; }

        /// <summary>
        /// 电机锥套孔径
        /// </summary>
        public string MotorConeSleeve { get; set; }

        /// <summary>
        /// 电机带轮直径
        /// </summary>
        public string MotorDiam { get; set; }
        public string MotorDiamDisplayAndUnit => $"{MotorDiam}mm";

        /// <summary>
        /// 电机 0:50Hz 1:60Hz
        /// </summary>
        public string MotorFrequencyIndex { get; set; }
        public string MotorFrequencyIndexDisplayAndUnit 
        {
            get 
            {
                // Only the exact string "0" maps to 50Hz; any other value, including "1", null or
                // an empty string, falls through to 60Hz.
                if (MotorFrequencyIndex == "0")
                {
                    return "50Hz";
                }
                return "60Hz";
            }
        }

        /// <summary>
        /// 电机型号
        /// </summary>
        public string MotorName { get; set; }

        /// <summary>
        /// 综合工况电机选择中电机功率
        /// </summary>
        public string MotorPower { get; set; }
        /// <summary>
        /// The stored power string is shown unparsed with a lowercase "kw" suffix.
        /// </summary>
        public string MotorPowerDisplayAndUnit => $"{MotorPower}kw";

        public string MotorSafeCoff { get; set; }

        /// <summary>
        /// 电机轴径
        /// </summary>
        public string MotorShaftDiameter { get; set; }
        public string MotorShaftDiameterDisplayAndUnit => $"{MotorShaftDiameter}mm";

        /// <summary>
        /// 实际电机转速，调整带轮后的同步机转速
        /// </summary>
        public string MotorSpeed { get; set; }
        public string MotorSpeedDisplay => Convert.ToDouble(MotorSpeed).ToString("F2");
        /// <summary>
        /// "F0" rounds to a whole number, so "1450.6" shows as "1451r/min" here, while
        /// MotorSpeedDisplay gives "1450.60".
        /// </summary>
        public string MotorSpeedDisplayAndUnit => Convert.ToDouble(MotorSpeed).ToString("F0")+"r/min";

        public string Pole { get; set; }

        public string SpeedRt { get; set; }

        /// <summary>
        /// 标准三角带长度
        /// </summary>
        public string StdBeltLength { get; set; }

        /// <summary>
        /// 标准中心距
        /// </summary>
        public string StdCenterSpace { get; set; }

        /// <summary>
        /// 高速轴轴承基本额定寿命 L10h
        /// </summary>
        public string L10 { get; set; }
        /// <summary>
        /// The stored life value is rounded to two decimals, and a null L10 shows as "0.00".
        /// </summary>
        public string L10Display => (Convert.ToDouble(L10)).ToString("F2")??"";

        /// <summary>
        /// 低速轴轴承基本额定寿命 L50h
        /// </summary>
        public string L50 { get; set; }
        /// <summary>
        /// Formatted the same way as L10Display, so a null L50 also shows as "0.00".
        /// </summary>
        public string L50Display => (Convert.ToDouble(L50)).ToString("F2") ?? "";
    }
}

/*
 * Holds a flat set of public static string fields in LangKeys. Each field is initialized to a
 * string spelled exactly like the field's own name, with the same letters, case and digits. Code
 * elsewhere reaches a value by member access: for example, LangKeys.SaveSuccess yields
 * "SaveSuccess", so a mistyped member name is caught at compile time where a mistyped literal
 * would not be. The class has no methods and no instance state, only an empty constructor. Every
 * field is static and not readonly, so it is set before first use, any code may assign it, and
 * later reads then return the new string.
 */
namespace DalnoRio.Properties.Langs
{
    /// <summary>
    /// Callers never need an instance, since static members are reached through the type name.
    /// Every value contains only letters and digits, with no spaces, separators or format
    /// placeholders.
    /// </summary>
    public class LangKeys
    {
        /// <summary>
        /// The body is empty because there are no instance fields to set. Constructing a LangKeys
        /// object gives nothing extra, as C# does not let an instance be used to reach static
        /// fields.
        /// </summary>
        public LangKeys() { }
        /// <summary>
        /// These are fields rather than const, so callers read each string from this class at run
        /// time instead of having it copied into their own compiled code. A changed value is
        /// therefore picked up by other assemblies without rebuilding them. The same fact keeps
        /// these members out of switch case labels and attribute arguments, which accept only
        /// compile-time constants.
        /// </summary>
        public static string AddFan = "AddFan";
        /// <summary>
        /// The compiler rejects two members with the same name in one class, and each value repeats
        /// its member's name. So no two fields here hold the same string, and every value stays
        /// distinct from every other.
        /// </summary>
        public static string About = "About";
        public static string AccessorySelection = "AccessorySelection";
        /// <summary>
        /// AcFan and ACFanSelection differ in the case of the C as well as in length. The strings
        /// keep that case exactly, so any comparison that respects case treats Ac and AC as
        /// different prefixes.
        /// </summary>
        public static string AcFan = "AcFan";
        public static string ACFanSelection = "ACFanSelection";
        /// <summary>
        /// The value keeps the member's spelling exactly, Remaind included. A rename tool changes
        /// the member name and its references but not the literal, so renaming one without the
        /// other breaks the pattern that each member returns its own name.
        /// </summary>
        public static string AcSelectSeriesRemaind = "AcSelectSeriesRemaind";
        public static string ActualParameters = "ActualParameters";
        public static string AirFan = "AirFan";
        public static string AirOutletMethod = "AirOutletMethod";
        public static string AirVolume = "AirVolume";
        public static string Altitude = "Altitude";
        public static string ApproxWeight = "ApproxWeight";
        public static string AtmoParameters = "AtmoParameters";
        public static string Authentication = "Authentication";
        public static string Back = "Back";
        public static string BackupMachine = "BackupMachine";
        public static string BeltParameters = "BeltParameters";
        public static string BeltPulley = "BeltPulley";
        public static string BeltSelection = "BeltSelection";
        public static string BeltSpeed = "BeltSpeed";
        /// <summary>
        /// BeltSpeed and BeltSpeed1 are two separate entries holding "BeltSpeed" and "BeltSpeed1".
        /// The trailing digit is a literal character of the value, not an index, and this class
        /// does not relate the two in any way. RatedSpeed and RatedSpeed1 further down follow the
        /// same rule.
        /// </summary>
        public static string BeltSpeed1 = "BeltSpeed1";
        public static string BeltType = "BeltType";
        public static string Cancel = "Cancel";
        public static string CenterDistance = "CenterDistance";
        public static string Certification = "Certification";
        /// <summary>
        /// The Check...Tips members share a prefix and a suffix only through their names. The class
        /// holds no collection or count of them, so nothing here enumerates them or ties them
        /// together.
        /// </summary>
        public static string CheckAirVolumeTips = "CheckAirVolumeTips";
        public static string CheckAltitudeTips = "CheckAltitudeTips";
        public static string CheckDensityTips = "CheckDensityTips";
        public static string CheckFanCombinationsTips = "CheckFanCombinationsTips";
        public static string CheckFanSelectResultTips = "CheckFanSelectResultTips";
        public static string CheckQ = "CheckQ";
        public static string CheckSelectFanTips = "CheckSelectFanTips";
        public static string CheckSelectOperatingInfo = "CheckSelectOperatingInfo";
        public static string CheckSpaceHeightTips = "CheckSpaceHeightTips";
        public static string CheckSpaceWidthTips = "CheckSpaceWidthTips";
        public static string CheckStaticPressureTips = "CheckStaticPressureTips";
        public static string CheckTemperatureTips = "CheckTemperatureTips";
        public static string Cn = "Cn";
        public static string Complete = "Complete";
        public static string ConeSleeveNumber = "ConeSleeveNumber";
        public static string ControlVoltage = "ControlVoltage";
        /// <summary>
        /// Pairs such as ControlVoltage and ControlVoltageAndUnit differ by the literal suffix
        /// AndUnit. Neither string is derived from the other in this class, so code wanting the
        /// suffixed form must name the suffixed field. PtAndUnit, WeightAndUnit and the other
        /// AndUnit members follow the same rule.
        /// </summary>
        public static string ControlVoltageAndUnit = "ControlVoltageAndUnit";
        public static string CreateFan = "CreateFan";
        public static string CustomInfo = "CustomInfo";
        public static string CustomInfoRemind = "CustomInfoRemind";

        /// <summary>
        /// Blank lines split this first, roughly alphabetical run of members into groups but have
        /// no effect at run time. The position of a field in the class does not change its value or
        /// how it is reached.
        /// </summary>
        public static string Default = "Default";
        public static string DefaultEntry = "DefaultEntry";

        public static string DefaultExport = "DefaultExport";
        public static string DefaultTips = "DefaultTips";
        public static string DelFan = "DelFan";
        public static string DelFanTips = "DelFanTips";
        public static string Density = "Density";

        public static string DistanceMotorAndFan = "DistanceMotorAndFan";

        /// <summary>
        /// The EcFan run shares one prefix, yet EcFanWall and FanWall further down hold different
        /// values. The same holds for EcSingleFan and SingleFan near the end of the class.
        /// </summary>
        public static string EcFan = "EcFan";
        public static string EcFanDetail = "EcFanDetail";
        public static string EcFanDetailNoiseChart = "EcFanDetailNoiseChart";
        public static string EcFanDetailPQChart = "EcFanDetailPQChart";
        public static string EcFanList = "EcFanList";
        public static string EcFanResult = "EcFanResult";
        public static string EcFanType = "EcFanType";
        public static string EcFanWall = "EcFanWall";

        public static string EcPqGraph = "EcPqGraph";
        public static string EcProtectionGrade = "EcProtectionGrade";
        public static string EcSingleFan = "EcSingleFan";
        public static string EcSpeed = "EcSpeed";
        public static string En = "En";
        public static string EngineeringFan = "EngineeringFan";
        public static string Export = "Export";
        public static string ExportFanlist = "ExportFanlist";
        public static string ExportSuccess = "ExportSuccess";
        public static string Fan = "Fan";
        public static string FanAndAtmoParameters = "FanAndAtmoParameters";
        public static string FanCombinCount = "FanCombinCount";

        /// <summary>
        /// FanConvertFanWall and FanWallConvertFan contain the same words in reverse order and hold
        /// different strings. Swapping one field for the other in calling code changes which value
        /// is passed on.
        /// </summary>
        public static string FanConvertFanWall = "FanConvertFanWall";
        public static string FanCount = "FanCount";
        public static string FanCountAndInstallSpace = "FanCountAndInstallSpace";
        public static string FanDetail = "FanDetail";
        public static string FanDetailPage = "FanDetailPage";
        public static string FanInformation = "FanInformation";
        public static string FanName = "FanName";
        public static string FanNameDetail = "FanNameDetail";
        public static string FanParameters = "FanParameters";
        public static string FanQty = "FanQty";
        public static string FanSelectResult = "FanSelectResult";
        public static string FanSeries = "FanSeries";
        public static string FanSpeed = "FanSpeed";
        public static string FanType = "FanType";
        public static string FanTypeDetail = "FanTypeDetail";
        public static string FanWall = "FanWall";
        public static string FanWallAndOperating = "FanWallAndOperating";
        public static string FanWallConvertFan = "FanWallConvertFan";
        public static string FanWallLayout = "FanWallLayout";
        public static string FanWheelDiameter = "FanWheelDiameter";
        public static string Filter = "Filter";
        public static string Frequency = "Frequency";
        public static string Height = "Height";
        public static string HomePage = "HomePage";

        public static string I = "I";
        public static string IAndUnit = "IAndUnit";
        /// <summary>
        /// ImpellerBlades, NumberOfBlads and EcReportBlades are three distinct strings, and so are
        /// ImpellerDiameter, FanWheelDiameter and MotorWheelDiameter. Nothing in this class maps
        /// one to another, so each caller must pick the exact field it wants.
        /// </summary>
        public static string ImpellerBlades = "ImpellerBlades";
        public static string ImpellerDiameter = "ImpellerDiameter";
        public static string In = "In";
        public static string Index = "Index";
        public static string InnerPowerAndUnit = "InnerPowerAndUnit";
        public static string InputParameter = "InputParameter";
        public static string InSPL = "InSPL";
        public static string InstallationLayoutDiagram = "InstallationLayoutDiagram";
        public static string InstallSpace = "InstallSpace";
        public static string InSWL = "InSWL";
        public static string IntelligentSelection = "IntelligentSelection";
        public static string InternalEfficiency = "InternalEfficiency";
        public static string LanguageChoose = "LanguageChoose";
        public static string Length = "Length";
        public static string LinkageMethod = "LinkageMethod";

        public static string LpaInAndUnit = "LpaInAndUnit";
        public static string LpaOutAndUnit = "LpaOutAndUnit";
        public static string Lwa = "Lwa";
        public static string LwaAndUnit = "LwaAndUnit";
        public static string LwaIn = "LwaIn";
        public static string LwaInAndUnit = "LwaInAndUnit";
        public static string LwAndUnit = "LwAndUnit";
        public static string LwaOutAndUnit = "LwaOutAndUnit";
        public static string MaximumWindSpeed = "MaximumWindSpeed";
        public static string MaxNChart = "MaxNChart";
        public static string Model = "Model";
        public static string MotorCapacity = "MotorCapacity";
        public static string MotorInformation = "MotorInformation";
        public static string MotorModel = "MotorModel";
        public static string MotorParameters = "MotorParameters";
        public static string MotorPower = "MotorPower";
        public static string MotorWheelDiameter = "MotorWheelDiameter";
        public static string MulFile = "MulFile";
        public static string MultipleCurveChart = "MultipleCurveChart";

        public static string N = "N";
        public static string NAndUnit = "NAndUnit";
        public static string Next = "Next";
        public static string No = "No";

        public static string NoiseAndUnit = "NoiseAndUnit";
        public static string NoiseBarChart = "NoiseBarChart";
        public static string Nscmi = "Nscmi";
        public static string NscmiAndUnit = "NscmiAndUnit";
        public static string Ntcmi = "Ntcmi";
        public static string NtcmiAndUnit = "NtcmiAndUnit";
        public static string NumberOfBlads = "NumberOfBlads";
        public static string NumberOfPoles = "NumberOfPoles";
        public static string NumberOfRoots = "NumberOfRoots";
        public static string NumberUnit = "NumberUnit";
        public static string NumOfCombine = "NumOfCombine";

        public static string OctaveFreq = "OctaveFreq";
        public static string Open = "Open";
        public static string OperaInput = "OperaInput";
        public static string Operate = "Operate";
        public static string OperatingEnvironment = "OperatingEnvironment";
        public static string OperatingPointInfo = "OperatingPointInfo";
        public static string OtherAccessories = "OtherAccessories";
        public static string Out = "Out";
        public static string OutFanReport = "OutFanReport";
        public static string OutputReport = "OutputReport";
        public static string OutputReportTechnica = "OutputReportTechnica"; //输出技术报告
        public static string OutputTechnicalReportRemind = "OutputTechnicalReportRemind"; //输出技术报告提醒
        public static string OutReportRemind = "OutReportRemind";
        public static string OutSPL = "OutSPL";
        public static string OutSWL = "OutSWL";
        public static string OutTechnicalRemind = "OutTechnicalRemind";
        public static string OutVelocityAndUnit = "OutVelocityAndUnit";
        public static string OverallWeight = "OverallWeight";

        public static string ParamInfo = "ParamInfo";
        public static string Power = "Power";
        public static string PowerAndOperating = "PowerAndOperating";
        public static string PowerFreq = "PowerFreq";
        public static string PowerInfo = "PowerInfo";
        public static string PowerParamInfo = "PowerParamInfo";
        public static string PowerSelect = "PowerSelect";
        public static string ProductNumber = "ProductNumber";
        public static string ProjectFan = "ProjectFan";
        public static string ProjectInfo = "ProjectInfo";
        public static string ProjectInfoRemind = "ProjectInfoRemind";
        public static string ProtectionClass = "ProtectionClass";

        public static string Ps = "Ps";
        public static string PsAndUnit = "PsAndUnit";
        public static string PsList = "PsList";
        public static string Pt = "Pt";
        public static string PtAndUnit = "PtAndUnit";
        public static string PtList = "PtList";
        public static string PulleyInformation = "PulleyInformation";

        public static string Q = "Q";
        public static string QAndUnit = "QAndUnit";
        public static string QList = "QList";

        public static string RatedFreq = "RatedFreq";
        public static string RatedI = "RatedI";
        public static string RatedPower = "RatedPower";
        public static string RatedSpeed = "RatedSpeed";
        public static string RatedSpeed1 = "RatedSpeed1";
        public static string RatedVoltage = "RatedVoltage";
        public static string RecommBearingL1 = "RecommBearingL1";
        public static string RecommBearingL5 = "RecommBearingL5";
        public static string RecommendPower = "RecommendPower";
        public static string RecommendPowerAndUnit = "RecommendPowerAndUnit";
        public static string Remind = "Remind";
        public static string ReportNscmi = "ReportNscmi";
        public static string ReportNtcmi = "ReportNtcmi";
        public static string RequireParameters = "RequireParameters";
        public static string ResetSelectFan = "ResetSelectFan";
        public static string Return = "Return";

        public static string Save = "Save";
        public static string SEFF = "SEFF";
        public static string SEFFAndUnit = "SEFFAndUnit";
        public static string Selected = "Selected";
        public static string SelectFan = "SelectFan";
        public static string Selection = "Selection";
        public static string SelectionMethod = "SelectionMethod";
        public static string SelectionOfEngineeringFans = "SelectionOfEngineeringFans";
        public static string SelectTheBaffle = "SelectTheBaffle";
        public static string SetFanSpeed = "SetFanSpeed";
        public static string SetMaximumBeltSpeed = "SetMaximumBeltSpeed";
        public static string Setting = "Setting";
        public static string ShaftDiameter = "ShaftDiameter";
        public static string ShaftPower = "ShaftPower";
        public static string SingleCurveChart = "SingleCurveChart";
        public static string SingleFile = "SingleFile";
        public static string SinglePower = "SinglePower";
        public static string SoftTitle = "SoftTitle";
        public static string Speed = "Speed";
        /// <summary>
        /// SpeedDifference and AcRemindOfFanSpeedDifference share wording but are separate strings,
        /// as are SetMaximumBeltSpeed and AcRemindOfSetMaxBeltSpeed. Using one where the other was
        /// meant passes a different value without any compile error.
        /// </summary>
        public static string SpeedDifference = "SpeedDifference";
        public static string SPL = "SPL";

        public static string StandardData = "StandardData";
        public static string Start = "Start";
        public static string StaticPressureInternalEffect = "StaticPressureInternalEffect";
        public static string StructuralDimensionDiagram = "StructuralDimensionDiagram";
        public static string SupplyVoltage = "SupplyVoltage";
        public static string Sure = "Sure";
        public static string SWL = "SWL";

        public static string TEFF = "TEFF";
        public static string TEFFAndUnit = "TEFFAndUnit";
        public static string ThreePower = "ThreePower";
        public static string TotalPressureInternalEffect = "TotalPressureInternalEffect";

        /// <summary>
        /// The value "Unlmited" matches the member name letter for letter, so changing either one
        /// alone makes them differ.
        /// </summary>
        public static string Unlmited = "Unlmited";
        public static string UsageEnvironment = "UsageEnvironment";

        public static string View = "View";
        public static string Voltage = "Voltage";

        public static string Wcmi = "Wcmi";
        public static string WcmiAndUnit = "WcmiAndUnit";
        public static string WeightAndUnit = "WeightAndUnit";
        public static string Width = "Width";
        public static string WindSpeed = "WindSpeed";

        public static string Y = "Y";

        #region 用于报告生成器 使用的参数
        // Ec 风机
        public static string EcReportCustomer = "EcReportCustomer";

        /// <summary>
        /// Members in this Ec run repeat words used by shorter members, for instance
        /// EcReportApproxWeight beside ApproxWeight and EcReportCertification beside Certification.
        /// The EcReport prefix still makes every value distinct, so these strings never collide
        /// with the general ones.
        /// </summary>
        public static string EcReportProjectInfo = "EcReportProjectInfo";
        public static string EcReportDate = "EcReportDate";
        public static string EcReportRatedVoltage = "EcReportRatedVoltage";
        public static string EcReportFrequency = "EcReportFrequency";
        public static string EcReportRatedCurrent = "EcReportRatedCurrent";

        public static string EcReportRatedSpeed = "EcReportRatedSpeed";
        public static string EcReportTemperature = "EcReportTemperature";
        public static string EcReportCertification = "EcReportCertification";
        public static string EcReportBlades = "EcReportBlades";
        public static string EcReportApproxWeight = "EcReportApproxWeight";

        public static string EcReportFanType = "EcReportFanType";
        public static string EcReportERP2015 = "EcReportERP2015";
        public static string EcReportEnergyLevel = "EcReportEnergyLevel";
        public static string EcReportEnergyValue = "EcReportEnergyValue";
        public static string EcReportRealityEnergyLevel = "EcReportRealityEnergyLevel";

        /// <summary>
        /// Spellings in this run, such as Operationg, Signle and ControVlotage, are part of both
        /// the member names and the values. A rename of the member alone leaves the old letters in
        /// the string.
        /// </summary>
        public static string EcReportOperationgPoint = "EcReportOperationgPoint";
        public static string EcReportPerformanceCurve = "EcReportPerformanceCurve";
        public static string EcReportQ = "EcReportQ";
        public static string EcReportSignleQ = "EcReportSignleQ";
        public static string EcReportFanQty = "EcReportFanQty";

        public static string EcReportTotalPressure = "EcReportTotalPressure";
        public static string EcReportStaticPressure = "EcReportStaticPressure";
        public static string EcReportSpeed = "EcReportSpeed";
        public static string EcReportControVlotage = "EcReportControVlotage";
        public static string EcReportWcmi = "EcReportWcmi";

        public static string EcReportI = "EcReportI";
        public static string EcReportTotalPressEff = "EcReportTotalPressEff";
        public static string EcReportStaticPressEffic = "EcReportStaticPressEffic";

        public static string EcReportFanNoise = "EcReportFanNoise";
        public static string EcReportElectric = "EcReportElectric";
        public static string EcReportActualAir = "EcReportActualAir";
        public static string EcReportExperimentalAir = "EcReportExperimentalAir";

        public static string EcReportFanParamInfo = "EcReportFanParamInfo";
        public static string EcReportDimensionChart = "EcReportDimensionChart";

        //AC Fran
        public static string AcReportProject = "AcReportProject";

        public static string AcReportRemark = "AcReportRemark";
        public static string AcReportInputQ = "AcReportInputQ";
        public static string AcReportOutVelocit = "AcReportOutVelocit";
        public static string AcReportMotorSpeed = "AcReportMotorSpeed";

        public static string AcReportElectricalCharact = "AcReportElectricalCharact";
        public static string AcReportBeltType = "AcReportBeltType";
        public static string AcReportBeltLength = "AcReportBeltLength";
        public static string AcReportRecommendedBearingLife = "AcReportRecommendedBearingLife";

        public static string AcReportMaxWindSpeed = "AcReportMaxWindSpeed";
        public static string AcReportMaxPower = "AcReportMaxPower";
        public static string AcReportRangeTempture = "AcReportRangeTempture";
        public static string AcReportBearingUltimateLoad = "AcReportBearingUltimateLoad";
        public static string AcReportExtremeParameters = "AcReportExtremeParameters";

        public static string AcReportCompound = "AcReportCompound";
        /// <summary>
        /// From here to the end of the region the members carry no report prefix. A region only
        /// affects folding in the editor, so being inside one changes nothing about how these
        /// fields are reached or what they hold.
        /// </summary>
        public static string DynamicPressure = "DynamicPressure";
        public static string AcFanMaximumShaftPower = "AcFanMaximumShaftPower"; // 最大轴功率
        public static string Count = "Count"; // 部

        public static string AcMotorPulley = "AcMotorPulley";
        public static string FanPulley = "FanPulley";
        public static string Belt = "Belt";
        public static string Noise = "Noise";
        public static string UsingCurrent = "UsingCurrent";
        #endregion

        #region 界面提醒使用
        /// <summary>
        /// Most members in this region begin with AcRemindOf, while RemaindOfSubSeries, the Auth
        /// entries and several entries after the region begin differently. A text search on one
        /// prefix therefore does not find every string written in this style.
        /// </summary>
        public static string RemaindOfSubSeries = "RemaindOfSubSeries";
        public static string AcRemindOfWindSpeedNormalRange = "AcRemindOfWindSpeedNormalRange";
        public static string AcRemindOfNoDimensionDiagram = "AcRemindOfNoDimensionDiagram";
        public static string AcRemindOfNoDimensionDiagramResource = "AcRemindOfNoDimensionDiagramResource";
        public static string AcRemindOfNoAccessoryInfo = "AcRemindOfNoAccessoryInfo";
        public static string AcRemindOfNoMotorInfo = "AcRemindOfNoMotorInfo";
        public static string AcRemindOfSetMaxBeltSpeed = "AcRemindOfSetMaxBeltSpeed";
        public static string AcRemindOfFanSpeedDifference = "AcRemindOfFanSpeedDifference";
        public static string AcRemindOfPleaseSelectMotorInfo = "AcRemindOfPleaseSelectMotorInfo";
        public static string AcRemindOfNoSelectionResult = "AcRemindOfNoSelectionResult";

        public static string AcRemindOfPleaseSelectPulleyInformation = "AcRemindOfPleaseSelectPulleyInformation";
        public static string AcRemindOfActualRequiredPower = "AcRemindOfActualRequiredPower";
        public static string AcRemindOfExceedingThePower = "AcRemindOfExceedingThePower";
        public static string CenterDistanceRange = "CenterDistanceRange";
        public static string CurrentValue = "CurrentValue";

        /// <summary>
        /// Activation, AuthRemindOfPwd and AuthRemindOfAgree close the region. The Auth prefix is
        /// part of both name and value, so these strings do not collide with Authentication in the
        /// first group.
        /// </summary>
        public static string Activation = "Activation";
        public static string AuthRemindOfPwd = "AuthRemindOfPwd";
        public static string AuthRemindOfAgree = "AuthRemindOfAgree";
        #endregion

        /// <summary>
        /// Members after the last region belong to no region and do not follow the alphabetical
        /// order used above. Because each field is set from its own literal, a new field placed
        /// anywhere in the class gives the same result.
        /// </summary>
        public static string SmartTemplateImport = "SmartTemplateImport";
        public static string CuttingBoardImport = "CuttingBoardImport";
        public static string PriorityLevel = "PriorityLevel";
        public static string Efficiency = "Efficiency";
        public static string FanSmartSpeedLimit = "FanSmartSpeedLimit";
        public static string FanWindSpeedNormal = "FanWindSpeedNormal";

        /// <summary>
        /// Members from EquipmentNumber to Baffle repeat words found elsewhere, such as Baffle
        /// beside SelectTheBaffle and MotorType beside MotorModel, but each is its own string.
        /// </summary>
        public static string EquipmentNumber = "EquipmentNumber";
        public static string DesignatedUse = "DesignatedUse";
        public static string DesignatedType = "DesignatedType";
        public static string DesignSeries = "DesignSeries";
        public static string DesignPower = "DesignPower";
        public static string DoubleFan = "DoubleFan";
        public static string StartSelection = "StartSelection";
        public static string DesignNoise = "DesignNoise";
        public static string MotorType = "MotorType";
        public static string Del = "Del";
        public static string SelectSmartDataFile = "SelectSmartDataFile";
        public static string Have = "Have";
        public static string Nothing = "Nothing";
        public static string Baffle = "Baffle";

        public static string Version = "Version";
        public static string Price = "Price";
        public static string RemindOfSelectionFan = "RemindOfSelectionFan";
        public static string SaveSuccess = "SaveSuccess";
        public static string RemindOfOutVelocity = "RemindOfOutVelocity";
        public static string RemindOfDrawLaoutDiagram = "RemindOfDrawLaoutDiagram";
        public static string RemindOfDelFan = "RemindOfDelFan";
        /// <summary>
        /// ReminOfNoFanSelectionResult holds Remin, not Remind, in both name and value. A search
        /// for the RemindOf prefix used by its neighbours therefore misses it.
        /// </summary>
        public static string ReminOfNoFanSelectionResult = "ReminOfNoFanSelectionResult";
        public static string RemindOfFanSelectionException = "RemindOfFanSelectionException";
        public static string RemindOfFanWallParam = "RemindOfFanWallParam";
        public static string RemindOfFanSeries = "RemindOfFanSeries";
        public static string TemplateDownload = "TemplateDownload";
        public static string FanWallParameters = "FanWallParameters";
        public static string RemindOfVersionInstall = "RemindOfVersionInstall";
        public static string RemindOfVersionUpdate = "RemindOfVersionUpdate";
        public static string TotalSoundLevel = "TotalSoundLevel";
        public static string Clear = "Clear";
        public static string MultiFan = "MultiFan";
        public static string SingleFan = "SingleFan";
        public static string RemindOfCopy = "RemindOfCopy";
        public static string DownloadSuccess = "DownloadSuccess";
        public static string RemindOfExportFanResult = "RemindOfExportFanResult";
        public static string OperatingFrequency = "OperatingFrequency";
        public static string MaximumFrequency = "MaximumFrequency";
        /// <summary>
        /// Theme, Theme1, Theme2 and Theme3 are four separate strings whose digits are literal
        /// characters. The class keeps no list or count of them, so adding another one means adding
        /// another field, with nothing else here to update.
        /// </summary>
        public static string Theme = "Theme";
        public static string Theme1 = "Theme1";
        public static string Theme2 = "Theme2";
        public static string Theme3 = "Theme3";
    }
}

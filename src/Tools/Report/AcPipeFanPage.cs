using System.Collections.Generic;
using DalnoRio.Model.AC;
using DalnoRio.Properties.Langs;

namespace DalnoRio.Tools.Report
{
    /// <summary>
    /// Page of a pipe fan (SelectionMode "3"): adds the supply, the speed and temperature limits,
    /// the impeller and the assembled weight.
    /// </summary>
    public class AcPipeFanPage : AcFanPageBase
    {
        public AcPipeFanPage(ACFanDisplayModel basicInfo) : base(basicInfo) { }

        protected override (string title, List<(string label, string value)> rows) KindSection()
        {
            return (Lang.AcReportExtremeParameters, new List<(string, string)>
            {
                (Lang.RatedVoltage, _info.VoltDisplayAndUnit),
                (Lang.AcFanMaximumShaftPower, _info.SelectionFanItem.AcSelectionFanItem.UltimateAbsorptionPower + " " + ConstDefine.KwUnit),
                (Lang.AcReportMaxWindSpeed, _info.MaxSpeedDisplayAndUnit),
                (Lang.AcReportRangeTempture, _info.TemptureDisplayAndUnit),
                (Lang.ImpellerDiameter, _info.ImplDiamDisplayAndUnit),
                (Lang.OverallWeight, _info.ActualWeightDisplayAndUnit),
            });
        }
    }
}

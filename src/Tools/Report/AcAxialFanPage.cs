using System.Collections.Generic;
using DalnoRio.Model.AC;
using DalnoRio.Properties.Langs;

namespace DalnoRio.Tools.Report
{
    /// <summary>
    /// Page of an axial fan (SelectionMode "2"): adds the impeller, the outlet velocity and its
    /// limits, and the assembled weight.
    /// </summary>
    public class AcAxialFanPage : AcFanPageBase
    {
        public AcAxialFanPage(ACFanDisplayModel basicInfo) : base(basicInfo) { }

        protected override (string title, List<(string label, string value)> rows) KindSection()
        {
            var fan = _info.SelectionFanItem.AcSelectionFanItem;
            return (Lang.AcReportExtremeParameters, new List<(string, string)>
            {
                (Lang.ImpellerDiameter, _info.ImplDiamDisplayAndUnit),
                (Lang.NumberOfBlads, fan.LaminaCount),
                (Lang.AcReportOutVelocit, _info.OutVelocityDisplayAndUnit),
                (Lang.AcReportMaxWindSpeed, _info.MaxSpeedDisplayAndUnit),
                (Lang.AcReportRangeTempture, _info.TemptureDisplayAndUnit),
                (Lang.OverallWeight, _info.ActualWeightDisplayAndUnit),
            });
        }
    }
}

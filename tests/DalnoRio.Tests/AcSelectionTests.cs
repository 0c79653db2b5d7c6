/*
 * Drives AC selection through IxbedorAcDll. Request builds a converted query of 1.5 m³/s at 60
 * mmH2O static pressure, and AllSeries passes every menu series. BeltFan takes the first selected
 * fan whose SelectionMode is "0". That fan feeds the curve, motor and accessory tests, and through
 * BeltRequest the belt pulley tests, so those tests depend on a plain selection succeeding first.
 * Row builds smart selection rows in which an empty pressure string leaves that pressure out. The
 * constructor runs TestStart.Init before every test.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using DalnoRio.Dll;
using DalnoRio.Dll.Model;
using DalnoRio.Model.AC;
using DalnoRio.Properties.Langs;
using Xunit;

namespace DalnoRio.Tests
{
    /// <summary>
    /// AC selection, accessories, belt pulleys, outline, curve and smart selection through
    /// IxbedorAcDll and the native stand-in, after the data are loaded as the program loads them.
    /// </summary>
    public class AcSelectionTests
    {
        public AcSelectionTests()
        {
            TestStart.Init();
        }

        /// <summary>
        /// Parses with the invariant culture, so a string such as "1.5" reads as one and a half
        /// even where the current culture uses a comma for decimals.
        /// </summary>
        private static double D(string s) => double.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>
        /// Lang.Ps marks the pressure input as static. ConvertParams then fills Flow, Pres and
        /// PresType from the unit and value strings, and the first test checks these fields.
        /// </summary>
        private static ACFanSelectionRequestModel Request(string seriesNames)
        {
            var request = new ACFanSelectionRequestModel
            {
                SeriesNames = seriesNames,
                QUnit = "m³/s",
                InputQValue = "1.5",
                PsOrPtUnit = "mmH2O",
                InputPsOrPtValue = "60",
                InputPsOrPt = Lang.Ps,
            };
            request.ConvertParams();
            return request;
        }

        /// <summary>
        /// Series keys are joined with commas. An empty string, as in
        /// Selection_WithoutSeries_Fails, names no series at all.
        /// </summary>
        private static string AllSeries() => string.Join(",", IxbedorAcDll.LoadMenu().Series.Keys);

        /// <summary>
        /// First throws when no selected fan has SelectionMode "0", which fails every test that
        /// calls this.
        /// </summary>
        private static AcSelectionFanItem BeltFan() =>
            IxbedorAcDll.Selection(Request(AllSeries())).Items.Select(i => i.AcSelectionFanItem).First(f => f.SelectionMode == "0");

        [Fact]
        public void Selection_MeetsConvertedFlowAndPressure()
        {
            var request = Request(AllSeries());

            var response = IxbedorAcDll.Selection(request);

            Assert.True(response.Base.Success, response.Base.Message);
            // "1" is the PresType that ConvertParams gives for the static-pressure input Request
            // sets.
            Assert.Equal("1", request.PresType);
            Assert.NotEmpty(response.Items);
            foreach (var fan in response.Items.Select(i => i.AcSelectionFanItem))
            {
                // Each fan must reach the converted flow and pressure. The 0.01 allowance absorbs
                // rounding in the strings, so 5399.995 against 5400 still passes.
                Assert.True(D(fan.AirVolume) >= D(request.Flow) - 0.01, fan.ModelName);
                Assert.True(D(fan.StaticPressure) >= D(request.Pres) - 0.01, fan.ModelName);
            }
        }

        [Fact]
        public void Selection_WithoutSeries_Fails()
        {
            var response = IxbedorAcDll.Selection(Request(""));

            Assert.False(response.Base.Success);
            Assert.False(string.IsNullOrEmpty(response.Base.Message));
        }

        [Fact]
        public void DrawCurveBytes_ReturnsPngOfRequestedSize()
        {
            var fan = BeltFan();
            var request = new ACDrawCurveRequest
            {
                Width = 430, Height = 500, DrawSystemLine = true, YName = "TPRES", XUnit = "m3/h", YUnit = "Pa", Density = 1.2,
                InputX = D(fan.AirVolume), InputY = D(fan.TotalPressure), FactX = D(fan.AirVolume), FactY = D(fan.TotalPressure),
                Fans = new List<ACCurveFanParameter> { new ACCurveFanParameter { CurveParameters = fan.CurveParameters, SelectionMode = fan.SelectionMode, LineWidth = 2 } },
            };

            // The response and the picture bytes come back together as a tuple.
            var (response, png) = IxbedorAcDll.DrawCurveBytes(request);

            Assert.True(response.Success, response.Message);
            // A PNG begins with 0x89 and the letters PNG. Its IHDR chunk keeps the width at bytes
            // 16 to 19 and the height at 20 to 23, big-endian, which the shifts put back together.
            // For example, 430 is stored as 00 00 01 AE.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
            Assert.Equal(430, (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19]);
            Assert.Equal(500, (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23]);
        }

        [Fact]
        public void MotorAndOtherAccessories_OfBeltFan()
        {
            var fan = BeltFan();

            var motors = IxbedorAcDll.MotorAccessoryItem(new ACMotorAccessoryRequestModel
            {
                SeriesName = fan.SeriesName, CatergoryName = fan.CatergoryName, IsDoubleSpeed = fan.IsDoubleSpeed, SelectionMode = fan.SelectionMode,
                MotorName = fan.MotorName, Pole = fan.Pole, InnerPower = fan.InnerPower, MotorPower = fan.MotorPower, Speed = fan.FanSpeed,
                MotorSafeCoff = fan.MotorSafeCoff, HzDataType = "0",
            });
            var others = IxbedorAcDll.OtherAccessoryItem(new ACOtherAccessoryRequestModel { CatergoryCode = fan.CatergoryCode, FanModelPartNames = fan.FanModelPartNames });

            Assert.True(motors.Base.Success, motors.Base.Message);
            // Each Specs string must carry a power such as "7.5kW" that is at least the fan's
            // InnerPower. A Specs without a match gives an empty group, so D("") throws and the
            // test fails.
            Assert.All(motors.Items, m => Assert.True(D(Regex.Match(m.Parameters.Specs, @"([\d.]+)kW").Groups[1].Value) >= D(fan.InnerPower), m.Parameters.Specs));
            // At least one motor must be the default. Its type code is the fan's
            // DefaultMotorTypeCode, its brand is the default brand listed for that code, and
            // IsDefault is "T". The dictionary index throws if that code has no default brand.
            Assert.Contains(motors.Items, m => m.Parameters.TypeCode == fan.DefaultMotorTypeCode && m.Parameters.Brand == motors.DefaultBrandCodes[fan.DefaultMotorTypeCode] && m.Parameters.IsDefault == "T");
            Assert.True(others.Base.Success, others.Base.Message);
            Assert.NotEmpty(others.Items);
        }

        /// <summary>
        /// Copies the fan's own data into a belt pulley request. BeSetFanSpedRt and the belt types
        /// SPA, SPB, SPC and SPZ are fixed here. CenterDistance is the fan's default, which the
        /// test below expects back unchanged.
        /// </summary>
        private static BeltPulleySelectionRequestModel BeltRequest(AcSelectionFanItem fan) => new BeltPulleySelectionRequestModel
        {
            BeSetFanSpedRt = true, SeriesName = fan.SeriesName, SubType = fan.SubType, ModelName = fan.ModelName, HzDataType = "0",
            FanSpeed = fan.FanSpeed, MotorPower = fan.MotorPower, StdFlow = fan.AirVolume, NormalSdBA = fan.NormalSdBA, TotalPress = fan.TotalPressure,
            StaticPress = fan.StaticPressure, TEFF = fan.TEFF, Poles = fan.Pole, BeltTypes = "SPA,SPB,SPC,SPZ", UserSetMotorSafeCoff = "false",
            CenterDistance = fan.DefaultCenterDistance, IsSmart = true, MotorSafeCof = fan.MotorSafeCoff, NormalSpeedFlow = fan.NormalSpeedFlow,
        };

        [Fact]
        public void BeltPulleys_MeetRequestedFanSpeedAndCentreDistance()
        {
            var fan = BeltFan();

            var response = IxbedorAcDll.BeltPulleySelection(BeltRequest(fan));

            Assert.True(response.Base.Success, response.Base.Message);
            Assert.NotEmpty(response.Items);
            foreach (var belt in response.Items.Select(i => i.BeltPulleySelectionItem))
            {
                // A pulley pair only approximates the fan speed, so each result may miss it by up
                // to 50 in either direction.
                Assert.True(Math.Abs(D(belt.ActualFanSpeed) - D(fan.FanSpeed)) <= 50);
                Assert.Equal(D(fan.DefaultCenterDistance), D(belt.CenterDistance));
            }
        }

        [Fact]
        public void BeltPulleys_OfUnknownModel_Fail()
        {
            var request = BeltRequest(BeltFan());
            // Only the model name changes, so the failure can come from the unknown model alone.
            request.ModelName = "no such model";

            var response = IxbedorAcDll.BeltPulleySelection(request);

            Assert.False(response.Base.Success);
            Assert.False(string.IsNullOrEmpty(response.Base.Message));
        }

        /// <summary>
        /// An empty pressure string leaves that pressure out. The first call below therefore
        /// selects by total pressure and the second by static pressure, and each is checked against
        /// the pressure it gave.
        /// </summary>
        private static AcSmartSelectionRequestModel Row(string flow, string totalPressure, string staticPressure) => new AcSmartSelectionRequestModel
        {
            DesignFlow = flow, DesignTPress = totalPressure, DesignSPress = staticPressure, AirDensity = "1.2", HzDataType1 = "0", HzDataType2 = "0",
            IsProjectFan = "false", MotorSafeCoff = "0", UserSetMotorSafeCoff = "false", DbPLimitRS = "85", DbMotorSpdMin = "85", DbMotorSpdMax = "110",
            OutVelocityIndex = "5", EfficiencyIndex = "5", NoiseIndex = "5",
        };

        [Fact]
        public void SmartSelection_GivesEachRowAFanMeetingIt()
        {
            var pt = IxbedorAcDll.SmartSelection(Row("4000", "700", ""));
            var ps = IxbedorAcDll.SmartSelection(Row("9000", "", "350"));

            // Assert.Single shows that each row yields exactly one fan.
            var totalPressureFan = Assert.Single(pt.Items).AcSelectionFanItem;
            var staticPressureFan = Assert.Single(ps.Items).AcSelectionFanItem;
            Assert.True(D(totalPressureFan.AirVolume) >= 4000 - 0.01 && D(totalPressureFan.TotalPressure) >= 700 - 0.01);
            Assert.True(D(staticPressureFan.AirVolume) >= 9000 - 0.01 && D(staticPressureFan.StaticPressure) >= 350 - 0.01);
        }

        [Fact]
        public void SmartSelection_RowNoFanMeets_GivesMessage()
        {
            // No fan meets 90000 of flow at 3500 of static pressure. The response may carry null
            // Items here, which the ?? treats as an empty list.
            var response = IxbedorAcDll.SmartSelection(Row("90000", "", "3500"));

            Assert.Empty(response.Items ?? new List<AcSelectionResultItem>());
            Assert.False(string.IsNullOrEmpty(response.Base.Message));
        }
    }
}

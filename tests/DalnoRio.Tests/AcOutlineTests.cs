/*
 * Runs the AC chain from fan selection to outline drawing. SelectedFanOutline selects a fan with
 * IxbedorAcDll, reads the first outlet and linkage from the outlet info and asks for that fan's
 * outline dimension. Template finds the dimension's DXF file beside the test binaries.
 * DxfConvertHelper.Convert fills the template with the dimension's parameters and returns success
 * in Item1 and a file path or a message in Item2. The file is the filled text by default, or a
 * bitmap of the requested size when isShowDxf is false. Before each test the constructor readies
 * the data and puts the binaries folder on PATH.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using DalnoRio.Dll;
using DalnoRio.Model.AC;
using DalnoRio.Tools;
using Xunit;

namespace DalnoRio.Tests
{
    /// <summary>
    /// The AC outline drawing: a selected fan's outline dimension filled into its shipped DXF
    /// template and rendered through the dxfshow.exe stand-in.
    /// </summary>
    public class AcOutlineTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test. The Contains
        /// check finds the folder already on PATH after the first run, so it is prepended only once
        /// per process.
        /// </summary>
        public AcOutlineTests()
        {
            TestStart.Init();
            // dxfshow.exe is started by bare name, as on the program's machine where it lies beside
            // the program.
            var path = Environment.GetEnvironmentVariable("PATH") ?? "";
            if (!path.Split(Path.PathSeparator).Contains(AppContext.BaseDirectory))
                Environment.SetEnvironmentVariable("PATH", AppContext.BaseDirectory + Path.PathSeparator + path);
        }

        /// <summary>
        /// A selected fan and its outline dimension for its first outlet and linkage, as the AC
        /// right content requests it. The outlet items are read as plain JSON, since
        /// ACOutletModelInfoItem builds a WPF brush.
        /// </summary>
        private static (AcSelectionFanItem fan, ACOutlineDimensionItem dimension) SelectedFanOutline()
        {
            // The request takes the first series key of the loaded menu and is converted with
            // ConvertParams before Selection reads it. The fan of the first result is the one
            // whose outline is drawn.
            var request = new ACFanSelectionRequestModel { SeriesNames = IxbedorAcDll.LoadMenu().Series.Keys.First() };
            request.ConvertParams();
            var fan = IxbedorAcDll.Selection(request).Items.First().AcSelectionFanItem;
            var outlets = IxbedorDllInterface.Invoke<BaseRequest<ACOutletModeInfoRequest>, JObject>(IxbedorDllInterface.AC_GetOutletModeInfo,
                new BaseRequest<ACOutletModeInfoRequest> { Parameters = new ACOutletModeInfoRequest { StructuralSchemeName = fan.StructuralSchemeName } });
            // Only the first outlet item is used. An empty Items array makes this index throw,
            // which fails the test rather than skipping it.
            var outlet = outlets["Items"][0];
            return (fan, IxbedorAcDll.GetOutlineDimension(new ACOutlineDimensionRequest
            {
                OutletCode = (string)outlet["OutletCode"],
                LinkageCode = (string)outlet["LinkageCode"],
                MotorName = fan.MotorName,
                FanModelPartNames = fan.FanModelPartNames,
            }));
        }

        /// <summary>
        /// Templates are looked up under Resource/Img/dxf in the app domain's base folder, by the
        /// file name the dimension response gives.
        /// </summary>
        private static string Template(ACOutlineDimensionItem dimension)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resource", "Img", "dxf", dimension.FileName);
        }

        [Fact]
        public void SelectedFanOutlineFillsEveryPlaceholder()
        {
            var (fan, dimension) = SelectedFanOutline();
            // The file name is the assertion message, so a missing template names itself in the
            // failure.
            Assert.True(File.Exists(Template(dimension)), dimension.FileName);
            // Key M must hold the motor name sent in the request, which ties the dimension to this
            // fan.
            Assert.Equal(fan.MotorName, dimension.Parameters["M"]);

            // With isShowDxf left at its default, Item2 names the filled text read below. 800 and
            // 300 are the width and height, as the bitmap test shows with 640 by 240.
            var result = DxfConvertHelper.Convert(Template(dimension), dimension.Parameters, 800, 300);

            Assert.True(result.Item1, result.Item2);
            var filled = File.ReadAllText(result.Item2, Encoding.GetEncoding("GB2312"));
            // No bracketed word such as [M] may remain once every placeholder is replaced.
            Assert.DoesNotMatch(new Regex(@"\[\w+\]"), filled);
            // Beyond the brackets being gone, every parameter value must actually appear in the
            // filled text.
            Assert.All(dimension.Parameters.Values, value => Assert.Contains(value, filled));
        }

        [Fact]
        public void RenderedOutlineHasRequestedSize()
        {
            var (_, dimension) = SelectedFanOutline();

            var result = DxfConvertHelper.Convert(Template(dimension), dimension.Parameters, 640, 240, isShowDxf: false);

            Assert.True(result.Item1, result.Item2);
            var bmp = File.ReadAllBytes(result.Item2);
            // A BMP starts with BM. Its info header holds the width as a 32-bit integer at byte 18
            // and the height at byte 22. The height is negative for a top-down bitmap, hence
            // Math.Abs.
            Assert.Equal("BM", Encoding.ASCII.GetString(bmp, 0, 2));
            Assert.Equal(640, BitConverter.ToInt32(bmp, 18));
            Assert.Equal(240, Math.Abs(BitConverter.ToInt32(bmp, 22)));
        }

        [Fact]
        public void MissingTemplateFailsWithMessage()
        {
            string template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resource", "Img", "dxf", "missing.dxf");

            var result = DxfConvertHelper.Convert(template, new System.Collections.Generic.Dictionary<string, string>(), 800, 300, isShowDxf: false);

            // A missing template comes back as Item1 false with the message in Item2, not as an
            // exception, and that message names the file.
            Assert.False(result.Item1);
            Assert.Contains("missing.dxf", result.Item2);
        }
    }
}

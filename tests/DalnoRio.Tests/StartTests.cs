/*
 * Drives the program's start-up through its public entry points: data loading, config persistence,
 * unit conversion, licence checks and the update check. Every test works on the shared
 * GlobalData.Instance singleton and the data that TestStart.Init loads, and TestStart turns off
 * parallel test runs. Tests that change this shared state put it back in finally blocks, so later
 * tests still see the shipped data and config. The update test serves version.json from a local
 * HttpListener on a port that FreePort picks.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using DalnoRio.Data;
using DalnoRio.Dll;
using DalnoRio.Dll.Model;
using DalnoRio.Tools;
using Xunit;

namespace DalnoRio.Tests
{
    /// <summary>
    /// The start: data load, config, unit rules, licence activation and the update check.
    /// </summary>
    public class StartTests
    {
        public StartTests()
        {
            // xUnit builds a new instance for every test, so this runs before each one, but
            // TestStart.Init does its work only on the first call.
            TestStart.Init();
        }

        [Fact]
        public void InitLoadsBothDataFiles()
        {
            var ec = IxbedorEcDll.Selection(new SelectionRequest());
            Assert.True(ec.Base.Success, ec.Base.Message);
            Assert.NotEmpty(ec.Items);
            var menu = IxbedorAcDll.LoadMenu();
            Assert.True(menu.Base.Success, menu.Base.Message);
            Assert.NotEmpty(menu.Series);
        }

        [Fact]
        public void MissingDataFileFailsWithMessage()
        {
            string fontDir = Path.Combine(AppContext.BaseDirectory, GlobalData.Instance.AppSetting.FontDir);
            try
            {
                // Loading a file that does not exist must fail and name that file in its message.
                var response = IxbedorEcDll.LoadDataFromFile(Path.Combine(AppContext.BaseDirectory, "lib/data/missing.json"), fontDir);
                Assert.False(response.Success);
                Assert.Contains("missing.json", response.Message);
            }
            finally
            {
                // Reloads the configured data file so that later tests do not run against the
                // failed load.
                IxbedorEcDll.LoadDataFromFile(Path.Combine(AppContext.BaseDirectory, GlobalData.Instance.AppSetting.EcDataFile), fontDir);
            }
        }

        [Fact]
        public void SaveThenInitKeepsToken()
        {
            // Keeps the shipped config text, because Save below overwrites the file at ConfigPath.
            string shipped = File.ReadAllText(GlobalData.ConfigPath);
            try
            {
                GlobalData.Instance.Config.Token = "round-trip";
                GlobalData.Instance.Save();
                // Init reads the config back from disk, so the token only survives if Save wrote
                // it.
                GlobalData.Instance.Init();
                Assert.Equal("round-trip", GlobalData.Instance.Config.Token);
            }
            finally
            {
                File.WriteAllText(GlobalData.ConfigPath, shipped);
                GlobalData.Instance.Init();
            }
        }

        [Fact]
        public void UnitHelperConvertsFlowAndPressure()
        {
            // Results are rounded to two places, so 1234.567 gives 1234.57. For m³/s, 0.5 gives
            // 1800 (×3600); for l/s, 100 gives 360 (×3.6). A unit the helper does not know, such
            // as m³/min, gives 0.
            Assert.Equal(1234.57, UnitHelper.ConvertQ(1234.567, "m³/h"));
            Assert.Equal(1800, UnitHelper.ConvertQ(0.5, "m³/s"));
            Assert.Equal(360, UnitHelper.ConvertQ(100, "l/s"));
            Assert.Equal(169.8, UnitHelper.ConvertQ(100, "cfm"));
            Assert.Equal(0, UnitHelper.ConvertQ(100, "m³/min"));
            // The Return methods convert in the other direction: 1800 in m³/s gives 0.5 again.
            Assert.Equal(0.5, UnitHelper.ConvertQReturn(1800, "m³/s"));
            Assert.Equal(100, UnitHelper.ConvertQReturn(169.8, "cfm"));
            // For Pa, 300 gives 0.3 (÷1000); for mmH2O, 100 gives 0.98.
            Assert.Equal(0.3, UnitHelper.ConvertPs(300, "Pa"));
            Assert.Equal(0.98, UnitHelper.ConvertPs(100, "mmH2O"));
            Assert.Equal(98.07, UnitHelper.ConvertPs(1, "kgf/cm2"));
            Assert.Equal(0.25, UnitHelper.ConvertPs(1, "inH2O"));
            Assert.Equal(10.2, UnitHelper.ConvertPsReturn(100, "mmH2O"));
            Assert.Equal(1, UnitHelper.ConvertPsReturn(98067, "kgf/cm2"));
            Assert.Equal(1, UnitHelper.ConvertPsReturn(249.09, "inH2O"));
        }

        [Fact]
        public void LicenceRefusesEveryKey()
        {
            var pin = IxbedorAcDll.GetPin();
            Assert.True(pin.Success, pin.Message);
            // The PIN is four groups of four digits joined by hyphens.
            Assert.Matches(@"^\d{4}(-\d{4}){3}$", pin.Message);
            // Each token in the list must be refused with a message, including the PIN that was
            // just issued.
            foreach (string token in new[] { "", pin.Message, "0000-0000-0000-0000" })
            {
                var response = IxbedorAcDll.CheckAuth(new AuthenticationRequest { Token = token });
                Assert.False(response.Base.Success);
                Assert.False(string.IsNullOrEmpty(response.Base.Message));
            }
            Assert.False(IxbedorAcDll.HasPermission("PRICE"));
        }

        [Fact]
        public async Task UpdateCheckReportsOnlyAnotherVersion()
        {
            var setting = GlobalData.Instance.AppSetting;
            string saved = setting.VersionFilePath;
            string address = $"http://127.0.0.1:{FreePort()}/";
            using var listener = new HttpListener();
            listener.Prefixes.Add(address);
            listener.Start();
            try
            {
                setting.VersionFilePath = address + "version.json";
                var newer = await CheckAgainst(listener, "{\"version\":\"99.0.0\",\"install\":\"http://127.0.0.1/setup-99.0.0.exe\"}");
                Assert.True(newer.IsUpdateAvailable);
                Assert.Equal("http://127.0.0.1/setup-99.0.0.exe", newer.Install);

                // A version equal to the running one must not count as an update.
                var same = await CheckAgainst(listener, $"{{\"version\":\"{setting.Version}\",\"install\":\"http://127.0.0.1/setup.exe\"}}");
                Assert.False(same.IsUpdateAvailable);

                // A new port with no listener on it: if the server cannot be reached, the check
                // reports no update instead of throwing.
                setting.VersionFilePath = $"http://127.0.0.1:{FreePort()}/version.json";
                Assert.False((await new UpdateChecker().CheckForUpdatesAsync()).IsUpdateAvailable);
            }
            finally
            {
                setting.VersionFilePath = saved;
            }
        }

        private static async Task<VersionInfo> CheckAgainst(HttpListener listener, string versionJson)
        {
            // The check is started before waiting for the request. Awaiting it first would hang,
            // because the listener would never answer.
            var check = new UpdateChecker().CheckForUpdatesAsync();
            var context = await listener.GetContextAsync();
            byte[] body = Encoding.UTF8.GetBytes(versionJson);
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
            return await check;
        }

        private static int FreePort()
        {
            // Port 0 lets the system choose a free port, which is read and then released for the
            // caller to use.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}

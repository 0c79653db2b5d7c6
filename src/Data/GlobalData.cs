using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using DalnoRio.Dll;
using DalnoRio.Dll.Model;
using DalnoRio.Model.AC;

namespace DalnoRio.Data
{
    /// <summary>
    /// Program-wide state: the user's config, the shipped settings, the licence permission, the
    /// logger and the current EC selection result.
    /// </summary>
    public class GlobalData
    {
        public static GlobalData Instance { get; } = new GlobalData();

        public static string ConfigPath => Path.Combine(AppContext.BaseDirectory, "config.json");
        public static string AppSettingPath => Path.Combine(AppContext.BaseDirectory, "appsettings.json");

        public AppConfig Config { get; private set; } = new AppConfig();
        public AppSetting AppSetting { get; private set; } = new AppSetting();
        public bool HasPermission { get; set; }
        public Logger Logger { get; } = LogManager.GetLogger("DalnoRio");
        public List<SelectionItem> EcFanCurrSelectionItemResult { get; set; } = new List<SelectionItem>();

        /// <summary>
        /// Reads the config and settings, creates the temp folder, initialises the native library
        /// and loads the AC and EC data files. Safe to call again: it reloads the same state.
        /// </summary>
        public void Init()
        {
            if (File.Exists(ConfigPath))
                Config = JsonConvert.DeserializeObject<AppConfig>(File.ReadAllText(ConfigPath)) ?? new AppConfig();
            AppSetting = JsonConvert.DeserializeObject<AppSetting>(File.ReadAllText(AppSettingPath));
            Directory.CreateDirectory(AppConfig.TempFileSavePath);

            IxbedorAcDll.DllInit();
            string fontDir = Path.Combine(AppContext.BaseDirectory, AppSetting.FontDir);
            LogLoad("AC_Load", IxbedorAcDll.LoadDataFromFile(Path.Combine(AppContext.BaseDirectory, AppSetting.AcDataFile), fontDir));
            LogLoad("EC_Load", IxbedorEcDll.LoadDataFromFile(Path.Combine(AppContext.BaseDirectory, AppSetting.EcDataFile), fontDir));
        }

        private void LogLoad(string name, BaseResponse response)
        {
            if (response == null || !response.Success)
                Logger.Error($"{name} failed: {response?.Message}");
        }

        /// <summary>
        /// Writes the user's config beside the program.
        /// </summary>
        public void Save()
        {
            File.WriteAllText(ConfigPath, JsonConvert.SerializeObject(Config, Formatting.Indented));
        }

        public void LogInfo(string name, params object[] values)
        {
            Logger.Info($"{name} {JsonConvert.SerializeObject(values)}");
        }
    }
}

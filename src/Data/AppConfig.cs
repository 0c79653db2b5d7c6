using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;

namespace DalnoRio.Data
{
    /// <summary>
    /// The user's config (config.json beside the program, written by GlobalData.Save).
    /// </summary>
    public partial class AppConfig
    {
        /// <summary>
        /// Folder of the program's temporary files; ends with a separator.
        /// </summary>
        public static string TempFileSavePath { get; } = Path.Combine(Path.GetTempPath(), "DalnoRio") + Path.DirectorySeparatorChar;

        /// <summary>
        /// "cn" or "en".
        /// </summary>
        public string Lang { get; set; } = "cn";
        public string Token { get; set; } = "";
        public bool IsDefaultChoose { get; set; }
        /// <summary>
        /// The default entry: "EC", "Air" or "Project".
        /// </summary>
        public string FanScoutType { get; set; } = "EC";

        /// <summary>
        /// The colours of the result rows and their curves, by position.
        /// </summary>
        [JsonIgnore]
        public List<string> GlobalColors { get; } = new List<string>
        {
            "#E6194B", "#3CB44B", "#4363D8", "#F58231", "#911EB4", "#42D4F4", "#F032E6", "#BFEF45",
            "#FABED4", "#469990", "#9A6324", "#800000", "#808000", "#000075", "#A9A9A9"
        };

        [JsonIgnore]
        public List<string> GlobalRgbColors
        {
            get
            {
                var list = new List<string>();
                foreach (var color in GlobalColors)
                    list.Add($"{System.Convert.ToInt32(color.Substring(1, 2), 16)},{System.Convert.ToInt32(color.Substring(3, 2), 16)},{System.Convert.ToInt32(color.Substring(5, 2), 16)}");
                return list;
            }
        }
    }

    /// <summary>
    /// The shipped settings (appsettings.json beside the program, read only).
    /// </summary>
    public class AppSetting
    {
        public string Version { get; set; }
        public string VersionInfo { get; set; }
        /// <summary>
        /// Address of the version file the update check reads.
        /// </summary>
        public string VersionFilePath { get; set; }
        public string AcDataFile { get; set; }
        public string EcDataFile { get; set; }
        public string FontDir { get; set; }
    }
}

/*
 * Downloads a JSON version file from the configured path and compares its version string with the
 * configured local version. Any case-insensitive difference counts as an update, even an older
 * remote version, and the remote VersionInfo is returned with IsUpdateAvailable set. Otherwise,
 * and on any exception, a blank VersionInfo with the flag false comes back.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using DalnoRio.Data;

namespace DalnoRio.Tools
{
    // 定义一个类来映射 JSON 文件中的数据
    public class VersionInfo
    {
        [JsonProperty("version")]
        public string Version { get; set; }
        [JsonProperty("install")]
        public string Install { get; set; }

        /// <summary>
        /// Set only by CheckForUpdatesAsync, never read from the JSON.
        /// </summary>
        [JsonIgnore]
        public bool IsUpdateAvailable { get; set; }
    }

    public class UpdateChecker
    {
        public async Task<VersionInfo> CheckForUpdatesAsync()
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    string jsonContent = await (await client.GetAsync(GlobalData.Instance.AppSetting.VersionFilePath)).Content.ReadAsStringAsync();
                    // A null Version here throws on the comparison and lands in the catch, giving
                    // the blank result.
                    VersionInfo versionInfo = JsonConvert.DeserializeObject<VersionInfo>(jsonContent);
                    // 检查版本是否是最新的
                    if (versionInfo != null && !versionInfo.Version.Equals(GlobalData.Instance.AppSetting.Version, StringComparison.OrdinalIgnoreCase))
                    {
                        versionInfo.IsUpdateAvailable = true;
                        return versionInfo;
                    }
                    return new VersionInfo();
                }
            }
            catch (Exception)
            {
                return new VersionInfo();
            }
        }
    }
}

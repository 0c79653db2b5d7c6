/*
 * Fills placeholders in a DXF template and can render the result to a bitmap with the external
 * dxfshow.exe. The template is read as GB2312, and each "[key]" is replaced by its value. The
 * result is written to a new, uniquely named file under AppConfig.TempFileSavePath. The returned
 * tuple holds a success flag plus either a file path or an error message. When isShowDxf is true
 * (the default), the filled DXF path is returned and no conversion runs. Otherwise the converter
 * is started, and the bitmap path is returned on success.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text;
using DalnoRio.Data;

namespace DalnoRio.Tools
{
    public static class DxfConvertHelper
    {
        /// <summary>
        /// 图片转换
        /// </summary>
        /// <param name="dxfImageUrl">dxf 路径</param>
        /// <param name="parameters">参数map</param>
        /// <param name="width">图片宽</param>
        /// <param name="height">高</param>
        /// <param name="isShowDxf">是否自动打开</param>
        /// <returns>图片</returns>
        public static Tuple<bool, string> Convert(string dxfImageUrl, Dictionary<string, string> parameters, int width, int height, bool isShowDxf = true)
        {
            // A fresh GUID per call keeps concurrent conversions from overwriting each other's
            // temporary file.
            string replaceFileUrl = $"{AppConfig.TempFileSavePath}{Guid.NewGuid()}.dxf";
            if (File.Exists(dxfImageUrl))
            {
                try
                {
                    var dxfContent = File.ReadAllText(dxfImageUrl, Encoding.GetEncoding("GB2312"));
                    foreach (var item in parameters)
                    {
                        // Replacements run in dictionary order. If one value contains another
                        // "[key]", a later entry replaces that text too.
                        dxfContent = dxfContent.Replace($@"[{item.Key}]", item.Value);
                    }
                    File.WriteAllText(replaceFileUrl, dxfContent, Encoding.GetEncoding("GB2312"));
                    if(isShowDxf)
                    {
                        return new Tuple<bool, string>(true, replaceFileUrl);

                    }
                }
                catch (Exception ex)
                {
                    return Tuple.Create<bool, string>(false, dxfImageUrl + "文件参数替换异常[" + ex.Message + "]");
                }
            }
            else
            {
                return Tuple.Create<bool, string>(false, dxfImageUrl + "文件不存在，请核实");
            }

            try
            {
                Stopwatch sw = Stopwatch.StartNew();
                // Only the extension changes. For example, temp/a.dxf becomes temp/a.bmp.
                string outBmp = Path.ChangeExtension(replaceFileUrl, ".bmp");
         
                string filename = "dxfshow.exe";
                // The converter takes height before width. Both paths are quoted so that spaces in
                // them survive.
                string arguments = string.Format("\"{0}\" {1} {2} \"{3}\"", replaceFileUrl, height, width, outBmp);
         
                ProcessStartInfo info = new ProcessStartInfo(filename, arguments);
         
                info.RedirectStandardOutput = true;
         
                info.UseShellExecute = false;

                info.CreateNoWindow = true;
                         
                // The using declaration disposes the process when the try block ends, on every
                // return path.
                using var p = new Process() { StartInfo = info };
                p.Start();
                // The output is read to its end first, so a full pipe cannot stall the converter.
                var res = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
         
                sw.Stop();
                GlobalData.Instance.LogInfo("DXF","time",sw.ElapsedMilliseconds,"request", replaceFileUrl);
      
              
                // Success only when the converter exits cleanly and the bitmap is there; else its output.
                if (p.ExitCode != 0 || !File.Exists(outBmp))
                    return Tuple.Create<bool, string>(false, dxfImageUrl + "图片转换失败[" + res + "]");
                return Tuple.Create<bool, string>( true , outBmp);
            }
            catch (Exception ex)
            {
                // Failures here, such as dxfshow.exe not being found, return only the exception
                // message, without the DXF path.
                return new Tuple<bool, string>(false, ex.Message);
            }

           
            
        }

    }
}

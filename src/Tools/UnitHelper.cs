/*
 * Converts flow and pressure values between a named unit and a base unit by switching on the unit
 * string, and deletes the files in a folder. Flow uses m³/h as its base. ConvertPs produces
 * kilopascals, while ConvertPsReturn takes pascals. A unit string not listed yields 0.
 */
using System;
using System.IO;

namespace DalnoRio.Tools
{
    public static class UnitHelper
    {
        /// <summary>
        /// 流量转化
        /// </summary>
        public static double ConvertQ(double value, string unit)
        {
            double ret = 0;
            switch (unit)
            {
                // Each case yields m³/h rounded to two decimals; for example 100 cfm gives
                // 100*60/35.3357 ≈ 169.83.
                case "m³/h":
                    ret = Math.Round(value, 2);
                    break;
                case "m³/s":
                    ret = Math.Round(value * 3600, 2);
                    break;
                case "l/s":
                    ret = Math.Round(value * 3.6, 2);
                    break;
                case "cfm":
                    ret = Math.Round(value * 60 / 35.3357, 2);
                    break;
            }
            return ret;
        }
        /// <summary>
        /// 流量
        /// </summary>
        public static double ConvertQReturn(double value, string unit)
        {
            double ret = 0;
            switch (unit)
            {
                case "m³/h":
                    // Passed through without rounding, unlike the other cases.
                    ret = value;
                    break;
                case "m³/s":
                    // Two-decimal rounding is coarse here: 100 m³/h is 0.0277… m³/s and returns
                    // 0.03.
                    ret = Math.Round(value / 3600, 2);
                    break;
                case "l/s":
                    ret = Math.Round(value / 3.6, 2);
                    break;
                case "cfm":
                    ret = Math.Round(value * 35.3357 / 60, 2);
                    break;
            }
            return ret;
        }
        /// <summary>
        /// 全压 转化
        /// </summary>
        public static double ConvertPs(double value, string unit)
        {
            double ret = 0;
            switch (unit)
            {
                case "Pa":
                    // Pa is only scaled, not rounded: 1500 Pa returns 1.5, while 100 mmH2O gives
                    // 0.98067, rounded to 0.98.
                    ret = value / 1000;
                    break;
                case "mmH2O":
                    ret = Math.Round(value * 9.8067 / 1000, 2);
                    break;
                case "kgf/cm2":
                    ret = Math.Round(value * 98067 / 1000, 2);
                    break;
                case "inH2O":
                    //inH20(英吋水柱)
                    ret = Math.Round(value * 249.09 / 1000, 2);
                    break;
            }
            return ret;
        }
        /// <summary>
        /// 全压
        /// </summary>
        public static double ConvertPsReturn(double value, string unit)
        {
            double ret = 0;
            switch (unit)
            {
                case "Pa":
                    ret = Math.Round(value, 2);
                    break;
                case "mmH2O":
                    ret = Math.Round(value / 9.8067, 2);
                    break;
                case "kgf/cm2":
                    // Kept to four decimals: 400 Pa gives 0.0041, which two places would round to
                    // 0.
                    ret = Math.Round(value / 98067, 4);
                    break;
                case "inH2O":
                    //inH20(英吋水柱)
                    ret = Math.Round(value / 249.09, 2);
                    break;
            }
            return ret;
        }

        /// <summary>
        /// 删除指定文件夹下所有文件
        /// </summary>
        /// <param name="folderPath">文件夹路径</param>
        public static void DeleteFilesInFolder(string folderPath)
        {
            // 创建 DirectoryInfo 对象
            DirectoryInfo folder = new DirectoryInfo(folderPath);

            // 检查文件夹是否存在
            if (folder.Exists)
            {
                // 遍历文件夹中的所有文件并删除
                foreach (FileInfo file in folder.GetFiles())
                {
                    // Only top-level files are removed; subfolders and their contents stay.
                    try
                    {
                        // A file that cannot be deleted (locked, read-only or not permitted) is
                        // skipped silently so the loop goes on.
                        file.Delete();
                    }
                    catch
                    {

                    }
                }
            }
            else
            {
                // A missing folder is not an error; it is only reported on the console.
                Console.WriteLine("Folder does not exist.");
            }
        }
    }
}

/*
 * Lets the user pick a .dta project file through WinForms dialogs and moves its whole text in or
 * out. SaveFileDta writes the given string to the chosen path, and OpenFileDta reads the chosen
 * file back. Both block the caller until the modal dialog closes.
 */
using System;
using System.IO;
using System.Windows;

namespace DalnoRio.Tools
{
    public static class FileHelper
    {
        public static bool SaveFileDta(string fileName, string data)
        {
            string selectedFilePath = "";
            using System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
            sfd.Title = "保存工程";
            // The default name is fileName_yyyyMMddHHmmssfff, so the millisecond suffix gives
            // repeated saves distinct suggested names.
            sfd.FileName = fileName + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
            sfd.DefaultExt = ".dta";
            sfd.Filter = "*|*.dta";
            var result = sfd.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK || result == System.Windows.Forms.DialogResult.Yes)
            {
                selectedFilePath = sfd.FileName;
            }
            else
            {
                return false;
            }
            // Write errors are not caught here and reach the caller.
            File.WriteAllText(selectedFilePath, data);
            return true;
        }

        public static string OpenFileDta()
        {
            using System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            ofd.Filter = "*|*.dta";
            ofd.Title = "请选择工程文件";
            //获取选择对话框的执行结果OpenFileDialog.ShowDialog()
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                return File.ReadAllText(ofd.FileName);
            else
                return "";
        }
    }
}

using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Loader;
using System.Text;
using DalnoRio.Data;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DalnoRio.Tests
{
    /// <summary>
    /// Starts the program's data as App does: code pages registered, then GlobalData.Init; and
    /// lets the workbook code find on Linux what it finds on Windows.
    /// </summary>
    public static class TestStart
    {
        private static readonly object gate = new object();
        private static bool started;

        public static void Init()
        {
            lock (gate)
            {
                if (started) return;
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                GlobalData.Instance.Init();
                // The quotation workbooks read "Resource\Img\yilidaexport.png", one file name off Windows.
                string picture = Path.Combine(AppContext.BaseDirectory, "Resource", "Img", "yilidaexport.png");
                File.Copy(picture, Path.Combine(AppContext.BaseDirectory, "Resource\\Img\\yilidaexport.png"), true);
                // Their column sizing measures text with System.Drawing (libgdiplus), which asks for
                // "libdl"; glibc 2.34+ ships only libdl.so.2.
                AssemblyLoadContext.Default.ResolvingUnmanagedDll += (assembly, name) => name == "libdl" ? NativeLibrary.Load("libdl.so.2") : IntPtr.Zero;
                started = true;
            }
        }
    }
}

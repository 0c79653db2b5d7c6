using System.Text;
using DalnoRio.Data;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DalnoRio.Tests
{
    /// <summary>
    /// Starts the program's data as App does: code pages registered, then GlobalData.Init.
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
                started = true;
            }
        }
    }
}

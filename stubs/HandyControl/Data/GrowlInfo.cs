// Stand-in for HandyControl's GrowlInfo (not served): the message of a toast and how long it stays.
namespace HandyControl.Data
{
    public class GrowlInfo
    {
        public string Message { get; set; }

        /// <summary>Seconds the toast stays on screen.</summary>
        public int WaitTime { get; set; } = 6;
    }
}

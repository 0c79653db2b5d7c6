// Stand-in for QuestPDF (not served): library settings; both are accepted and have no effect here.
using QuestPDF.Infrastructure;

namespace QuestPDF
{
    public static class Settings
    {
        public static LicenseType? License { get; set; }

        public static bool EnableCaching { get; set; }
    }
}

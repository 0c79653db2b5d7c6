/*
 * Holds the string tokens that pair each Messenger sender with its receivers. A message reaches
 * only the handlers registered with the same token and payload type. Each constant's value is the
 * same as its name.
 */
namespace DalnoRio.ViewModel
{
    /// <summary>
    /// Tokens of the messages the view models and views exchange through the Messenger.
    /// </summary>
    public static class MessageToken
    {
        public const string AcChangeFanSeriesChecked = "AcChangeFanSeriesChecked";
        public const string AcDetailOutlineImageSizeChanged = "AcDetailOutlineImageSizeChanged";
        public const string AcDetailPQImageSizeChanged = "AcDetailPQImageSizeChanged";
        public const string AcFanSelectionPQChartImageSizeChanged = "AcFanSelectionPQChartImageSizeChanged";
        public const string AcPQImageSizeChanged = "AcPQImageSizeChanged";
        public const string AcSelectionMotorBrandChanged = "AcSelectionMotorBrandChanged";
        public const string AcSelectionMotorNameChanged = "AcSelectionMotorNameChanged";
        public const string AcSelectionRequestModel = "AcSelectionRequestModel";
        public const string AcSelectionType = "AcSelectionType";
        public const string AcSelectionFanModel = "AcSelectionFanModel";
        /// <summary>
        /// Carries a FanDisplayModel to FanResultViewModel.AddFan, which adds it to the chosen
        /// list.
        /// </summary>
        public const string EcCheckBoxSelectionFanModel = "EcCheckBoxSelectionFanModel";
        public const string EcDetailIQImageSizeChanged = "EcDetailIQImageSizeChanged";
        public const string EcDetailPQImageSizeChanged = "EcDetailPQImageSizeChanged";
        /// <summary>
        /// Carries a bool. It is sent by ResetCommand, by the page header and by the start page.
        /// SingleFanViewModel clears its pictures and noise bands when it arrives.
        /// </summary>
        public const string EcFanSelectionReset = "EcFanSelectionReset";
        public const string EcMixImageSizeChanged = "EcMixImageSizeChanged";
        public const string EcPQImageSizeChanged = "EcPQImageSizeChanged";
        /// <summary>
        /// Carries the chosen FanDisplayModel. RightContentViewModel draws its installation
        /// pictures, and SingleFanViewModel shows its curves.
        /// </summary>
        public const string EcSelectionFanModel = "EcSelectionFanModel";
        /// <summary>
        /// Carries the SelectionRequest after each run of Selection.
        /// </summary>
        public const string EcSelectionResultChanged = "EcSelectionResultChanged";
        public const string IsShowDataMainMask = "IsShowDataMainMask";
        public const string IsShowMainMask = "IsShowMainMask";
        /// <summary>
        /// Carries the page object to show as the main content.
        /// </summary>
        public const string LoadShowContent = "LoadShowContent";
        public const string RefreshAcSelectionRequestModel = "RefreshAcSelectionRequestModel";
        public const string RefreshAcSmartSelectionRequestModel = "RefreshAcSmartSelectionRequestModel";
        /// <summary>
        /// RightContentViewModel reselects on this only while a result exists.
        /// </summary>
        public const string RefreshEcSelectionRequestModel = "RefreshEcSelectionRequestModel";
        public const string RefreshEcSmartSelectionRequestModel = "RefreshEcSmartSelectionRequestModel";
        public const string SettingAcCurrPage = "SettingAcCurrPage";
        /// <summary>
        /// Carries the name of the EC page to show to the page header.
        /// </summary>
        public const string SettingEcCurrPage = "SettingEcCurrPage";
    }
}

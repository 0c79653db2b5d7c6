using System.Linq;

namespace DalnoRio.ViewModel.AC
{
    /// <summary>
    /// Backs the AC page header.
    /// </summary>
    public class AcTopHeaderViewModel : PageHeaderViewModel
    {
        public AcTopHeaderViewModel() : base(MessageToken.SettingAcCurrPage)
        {
        }

        protected override void ShowPage(string page)
        {
            // Opening the result page from the header adds the selection list's current fan.
            if (page == "UserControl.AC.FanResult")
            {
                var result = ViewModelLocator.Instance.ACFanResult;
                result.AddResults(new[] { ViewModelLocator.Instance.ACFanDataList.SelectedItem }.Where(p => p != null), result.EngineeringSelection == "true");
            }
            base.ShowPage(page);
        }
    }
}

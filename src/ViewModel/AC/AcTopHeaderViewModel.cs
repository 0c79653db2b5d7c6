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
    }
}

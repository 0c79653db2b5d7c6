/*
 * Request body naming a fan category code and the fan model part names.
 */
namespace DalnoRio.Model.AC
{
    public class ACOtherAccessoryRequestModel
    {
        public string CatergoryCode { get; set; }
        public string FanModelPartNames { get; set; }
    }
}

/*
 * Carries the outlet code, linkage code, motor name and fan model part names for an outline
 * dimension request.
 */
namespace DalnoRio.Model.AC
{
    public class ACOutlineDimensionRequest
    {
        public string OutletCode { get; set; }
        public string LinkageCode { get; set; }
        public string MotorName { get; set; }
        public string FanModelPartNames { get; set; }
    }
}

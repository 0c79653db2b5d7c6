using System.Collections.Generic;
using DalnoRio.Model.AC;

namespace DalnoRio.Dll.Model
{
    /// <summary>
    /// EC_Load / AC_Load: the data file to load and the folder of fonts used for drawing.
    /// </summary>
    public class LoadRequest
    {
        public string DataFileName { get; set; }
        public string FontDir { get; set; }
    }

    /// <summary>
    /// GetMenu takes no parameters.
    /// </summary>
    public class MenuRequest
    {
    }

    /// <summary>
    /// The AC series of the loaded data, each with its sub-series names.
    /// </summary>
    public class MenuResponse
    {
        public BaseResponse Base { get; set; }
        public Dictionary<string, List<string>> Series { get; set; }
    }

    public class GetBaseInfoResponse
    {
        public BaseResponse Base { get; set; }
        public Dictionary<string, string> Info { get; set; }
    }

    public class AuthenticationRequest
    {
        public string Token { get; set; }
    }
}

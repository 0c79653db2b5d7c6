/*
 * Defines the generic envelopes for service calls. Requests wrap any parameter model under
 * Parameters. Responses carry a BaseResponse with a success flag, a message and raw data text.
 * They add either a typed item list with default brand codes or, for authentication, a token and a
 * user info map.
 */
using System.Collections.Generic;
using DalnoRio.Data;

namespace DalnoRio.Model.AC
{
    public class BaseRequest<T>
    {
        public T Parameters { get; set; }
    }

    public class BaseResponse
    {
        /// <summary>
        /// 请求是否成功
        /// </summary>
        public bool Success { get; set; }
        /// <summary>
        /// 请求提示信息
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// Raw text; any JSON inside it has to be parsed by the caller.
        /// </summary>
        public string Data { get; set; }// JSONArray{JsonObject},
    }


    public class ACBaseResponse<T>
    {
        public BaseResponse Base { get; set; }
        public List<T> Items { get; set; }

        /// <summary>
        /// 默认气密胶条、安全网、防爆接地线束、消音器 品牌Code
        /// </summary>
        public Dictionary<string, string> DefaultBrandCodes { get; set; } //气密胶条、安全网、防爆接地线束、消音器
    }

    public class AuthenticationResponse
    {
        public BaseResponse Base { get; set; }
        public string Token { get; set; }
        public Dictionary<string, string> UserInfo { get; set; }
    }

}

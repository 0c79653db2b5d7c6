/*
 * Wraps calls into a native library reached through IxbedorDllInterface. Each public method builds
 * a request object and hands it to IxbedorDllInterface.Invoke with the matching native entry
 * point, then returns the typed response. The two curve-drawing methods call the native function
 * themselves. They send the request as UTF-8 JSON, get back a JSON status string plus a pointer to
 * a byte buffer, copy both into managed memory and release the native allocations. Most methods
 * time the call with a Stopwatch and log the elapsed milliseconds with the serialized request
 * through GlobalData.Instance.LogInfo.
 */
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using DalnoRio.Data;
using DalnoRio.Dll.Model;
using DalnoRio.Model.AC;
using DalnoRio.Tools;

namespace DalnoRio.Dll
{
    public class IxbedorAcDll
    {
        /// <summary>
        /// Returns the parsed status together with a MemoryStream over a managed copy of the drawn
        /// bytes; the stream stays null whenever the status reports Success as false.
        /// </summary>
        public static (BaseResponse baseResponse, Stream stream) DrawCurve(ACDrawCurveRequest request)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            IntPtr rtnDataPtr = IntPtr.Zero;
            // FileName is overwritten with an empty string before serialization, so the caller's
            // request object is changed too, and the logged JSON below shows the cleared value.
            request.FileName = "";
            IntPtr streamPtr;
            int streamLen;
            var json = JsonConvert.SerializeObject(request);
            // The native call sets rtnDataPtr to the status text and returns that text's length,
            // which is used as the byte count when decoding; it also sets streamPtr and streamLen
            // for the drawn data.
            var strLen = IxbedorDllInterface.AC_DrawCurveBytes(Encoding.UTF8.GetBytes(json), ref rtnDataPtr, out streamPtr, out streamLen);
            // Exactly strLen bytes are decoded as UTF-8 and parsed before FreeString releases the
            // buffer, because the pointer must not be read after it is freed.
            var br = JsonConvert.DeserializeObject<BaseResponse>(SystemUtil.PtrToStringUTF8(rtnDataPtr, strLen));
            IxbedorDllInterface.FreeString(rtnDataPtr);
            MemoryStream ms = null;
            if (br.Success)
            {
                // The native bytes are copied into a managed array so the native buffer can be
                // released at once; for example, a streamLen of 2048 gives a 2048-byte array that
                // the MemoryStream then wraps.
                byte[] arrValue = new byte[streamLen];
                Marshal.Copy(streamPtr, arrValue, 0, streamLen);
                IxbedorDllInterface.free(streamPtr);
                ms = new MemoryStream(arrValue);
                // The position is set to the start so a reader of the returned stream begins at
                // the first byte.
                if (ms.CanSeek)
                {
                    ms.Seek(0, SeekOrigin.Begin);
                }
            }

            stopwatch.Stop();
            // This log line is written on both success and failure, after the native buffers have
            // been handled.
            GlobalData.Instance.LogInfo("DrawCurve", new object[] { "time", stopwatch.ElapsedMilliseconds, "request", JsonConvert.SerializeObject(request) });

            return (br, ms);
        }

        /// <summary>
        /// Makes the same native call as DrawCurve but returns the copied byte array directly; the
        /// array is null when Success is false.
        /// </summary>
        public static (BaseResponse baseResponse, byte[] value) DrawCurveBytes(ACDrawCurveRequest request)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            IntPtr rtnDataPtr = IntPtr.Zero;
            request.FileName = "";
            IntPtr streamPtr;
            int streamLen;
            var json = JsonConvert.SerializeObject(request);
            var strLen = IxbedorDllInterface.AC_DrawCurveBytes(Encoding.UTF8.GetBytes(json), ref rtnDataPtr, out streamPtr, out streamLen);
            var br = JsonConvert.DeserializeObject<BaseResponse>(SystemUtil.PtrToStringUTF8(rtnDataPtr, strLen));
            IxbedorDllInterface.FreeString(rtnDataPtr);
            if (br.Success)
            {
                byte[] arrValue = new byte[streamLen];
                Marshal.Copy(streamPtr, arrValue, 0, streamLen);
                IxbedorDllInterface.free(streamPtr);
                // Returning here skips the timing log below, so this method logs only calls that
                // did not succeed.
                return (br, arrValue);
            }
            stopwatch.Stop();
            GlobalData.Instance.LogInfo("DrawCurve", new object[] { "time", stopwatch.ElapsedMilliseconds, "request", JsonConvert.SerializeObject(request) });
            return (br, null);
        }

        public static BaseResponse LoadDataFromFile(string fileName, string fontDir)
        {
            // The data file path and font directory travel together in one LoadRequest to the
            // AC_Load entry point.
            var request = new LoadRequest { DataFileName = fileName, FontDir = fontDir };
            return IxbedorDllInterface.Invoke<LoadRequest, BaseResponse>(IxbedorDllInterface.AC_Load, request);
        }

        public static MenuResponse LoadMenu()
        {
            var request = new MenuRequest();
            // An empty MenuRequest is sent; the whole result comes from the library's GetMenu
            // entry point.
            return IxbedorDllInterface.Invoke<MenuRequest, MenuResponse>(IxbedorDllInterface.GetMenu, request);
        }

        /// <summary>
        /// 调用动态库的初始化方法
        /// </summary>
        public static void DllInit()
        {
            IxbedorDllInterface.Init();
        }

        /// <summary>
        /// 德日轴流通用风机压缩性修正选型
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public static ACFanSelectionResultResponse Selection(ACFanSelectionRequestModel request)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            // The caller's model is converted through the ACFanSelectionRequst constructor, while
            // the log below serializes the original model rather than the converted one.
            var libraryRequest = new ACFanSelectionRequst(request);
            var rlt = IxbedorDllInterface.Invoke<ACFanSelectionRequst, ACFanSelectionResultResponse>(IxbedorDllInterface.AC_Selection, libraryRequest);
            stopwatch.Stop();
            GlobalData.Instance.LogInfo("Selection", new object[] { "time", stopwatch.ElapsedMilliseconds, "request", JsonConvert.SerializeObject(request) });
            return rlt;
        }

        /// <summary>
        /// 计算轴流风机的其他附件
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public static ACBaseResponse<ACOtherAccessoryResult> OtherAccessoryItem(ACOtherAccessoryRequestModel request)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            // The caller's model is wrapped unchanged in the Parameters field of a BaseRequest
            // envelope, as in the outlet and outline methods below.
            var libraryRequest = new BaseRequest<ACOtherAccessoryRequestModel>
            {
                Parameters = request
            };
            var rlt = IxbedorDllInterface.Invoke<BaseRequest<ACOtherAccessoryRequestModel>, ACBaseResponse<ACOtherAccessoryResult>>(IxbedorDllInterface.AC_OtherAccessory, libraryRequest);
            stopwatch.Stop();
            GlobalData.Instance.LogInfo("OtherAccessoryItem", new object[] { "time", stopwatch.ElapsedMilliseconds, "request", JsonConvert.SerializeObject(request) });

            return rlt;
        }

        /// <summary>
        /// 轴流风机电机附件
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public static ACBaseResponse<ACMotorAccessoryResult> MotorAccessoryItem(ACMotorAccessoryRequestModel request)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            var libraryRequest = new BaseRequest<ACMotorAccessoryRequestModel>
            {
                Parameters = request
            };
            var rlt = IxbedorDllInterface.Invoke<BaseRequest<ACMotorAccessoryRequestModel>, ACBaseResponse<ACMotorAccessoryResult>>(IxbedorDllInterface.AC_MotorAccessory, libraryRequest);
            stopwatch.Stop();
            GlobalData.Instance.LogInfo("MotorAccessoryItem", new object[] { "time", stopwatch.ElapsedMilliseconds, "request", JsonConvert.SerializeObject(request) });

            return rlt;
        }

        /// <summary>
        /// 图纸展示的三角带及皮带
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public static ACBaseResponse<BeltPulleySelectionResponse> BeltPulleySelection(BeltPulleySelectionRequestModel request)
        {

            // This method logs the request before the call and records no elapsed time.
            GlobalData.Instance.LogInfo("BeltPulleySelection", new object[] { "request", JsonConvert.SerializeObject(request) });

            // Unlike the other envelope-based methods, the model is first converted through the
            // BeltPulleySelectionRequest constructor and then wrapped.
            var libraryRequest = new BaseRequest<BeltPulleySelectionRequest>
            {
                Parameters = new BeltPulleySelectionRequest(request)
            };
            var rlt = IxbedorDllInterface.Invoke<BaseRequest<BeltPulleySelectionRequest>, ACBaseResponse<BeltPulleySelectionResponse>>(IxbedorDllInterface.AC_BeltPulleySelection, libraryRequest);

            return rlt;
        }

        /// <summary>
        /// 获取送风口型号及规格
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public static ACBaseResponse<ACOutletModelInfoItem> GetOutletModeInfo(ACOutletModeInfoRequest request)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            var libraryRequest = new BaseRequest<ACOutletModeInfoRequest>
            {
                Parameters = request
            };
            var rlt = IxbedorDllInterface.Invoke<BaseRequest<ACOutletModeInfoRequest>, ACBaseResponse<ACOutletModelInfoItem>>(IxbedorDllInterface.AC_GetOutletModeInfo, libraryRequest);
            stopwatch.Stop();
            GlobalData.Instance.LogInfo("GetOutletModeInfo", new object[] { "time", stopwatch.ElapsedMilliseconds, "request", JsonConvert.SerializeObject(request) });

            return rlt;
        }

        /// <summary>
        /// 获取风机外轮廓尺寸
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public static ACOutlineDimensionItem GetOutlineDimension(ACOutlineDimensionRequest request)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            var libraryRequest = new BaseRequest<ACOutlineDimensionRequest>
            {
                Parameters = request
            };
            // The response is deserialized straight into ACOutlineDimensionItem rather than into
            // an ACBaseResponse wrapper.
            var rlt = IxbedorDllInterface.Invoke<BaseRequest<ACOutlineDimensionRequest>, ACOutlineDimensionItem>(IxbedorDllInterface.AC_GetOutlineDimension, libraryRequest);
            stopwatch.Stop();
            GlobalData.Instance.LogInfo("GetOutlineDimension", new object[] { "time", stopwatch.ElapsedMilliseconds, "request", JsonConvert.SerializeObject(request) });

            return rlt;
        }

        /// <summary>
        /// 获取pin码
        /// </summary>
        /// <returns></returns>
        public static BaseResponse GetPin()
        {
            // An empty BaseRequest typed with a string dictionary is sent; only the BaseResponse
            // carries the result.
            return IxbedorDllInterface.Invoke<BaseRequest<Dictionary<string, string>>, BaseResponse>(IxbedorDllInterface.GetPINCode, new BaseRequest<Dictionary<string, string>>());
        }

        /// <summary>
        /// 是否有权限
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool HasPermission(string name)
        {
            // Calls the native interface directly and returns its bool, with no JSON request or
            // response.
            return IxbedorDllInterface.HasPermission(name);
        }

        /// <summary>
        /// 检查用户是否有使用权限
        /// </summary>
        /// <param name="authInfo"></param>
        /// <returns></returns>
        public static AuthenticationResponse CheckAuth(AuthenticationRequest authInfo)
        {
            // The authentication request is passed as it is, without a BaseRequest envelope.
            return IxbedorDllInterface.Invoke<AuthenticationRequest, AuthenticationResponse>(IxbedorDllInterface.Authentication, authInfo);
        }

        private static void GetBaseInfo()
        {
            IxbedorDllInterface.Invoke<BaseRequest<Dictionary<string, string>>, GetBaseInfoResponse>(IxbedorDllInterface.GetBaseInfo, new BaseRequest<Dictionary<string, string>>());
        }

        /// <summary>
        /// 快捷智选
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public static ACBaseResponse<AcSelectionResultItem> SmartSelection(AcSmartSelectionRequestModel request)
        {
            // Wraps the model in a BaseRequest envelope and returns the response without timing or
            // logging.
            return IxbedorDllInterface.Invoke<BaseRequest<AcSmartSelectionRequestModel>, ACBaseResponse<AcSelectionResultItem>>(IxbedorDllInterface.AC_SmartSelection, new BaseRequest<AcSmartSelectionRequestModel> { Parameters = request });
        }
    }
}

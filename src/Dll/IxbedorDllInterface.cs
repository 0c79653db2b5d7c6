/*
 * Declares the cdecl entry points of ixbedor.win64.dll and a generic helper that turns them into
 * typed calls. Most exports share one shape: they take a UTF-8 JSON request as a byte array, point
 * response_json at a native reply string and return an int that is read as that reply's length.
 * Invoke serializes the request, copies the reply into a managed string, hands the pointer back
 * through FreeString and deserializes the result. The drawing exports also return a separate
 * binary buffer, which callers release with the C runtime free from msvcrt.dll rather than
 * FreeString.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Text;
using DalnoRio.Tools;

namespace DalnoRio.Dll
{
    /// <summary>
    /// Every member is static, and nothing in the class holds state between calls.
    /// </summary>
    public class IxbedorDllInterface
    {
        #region 依赖库函数定义

        [DllImport("ixbedor.win64.dll", EntryPoint = "Init", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Init();

        /// <summary>
        /// No CharSet or MarshalAs is given, so Name and the result use default P/Invoke
        /// marshalling, which reads the bool as a four-byte Win32 BOOL.
        /// </summary>
        [DllImport("ixbedor.win64.dll", EntryPoint = "HasPermission", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool HasPermission(string Name);

        /// <summary>
        /// Releases a reply string returned through response_json; Invoke and the EC drawing
        /// wrappers call it once per reply, after the text has been copied out.
        /// </summary>
        [DllImport("ixbedor.win64.dll", EntryPoint = "FreeString", CallingConvention = CallingConvention.Cdecl)]
        public static extern void FreeString(IntPtr address);

        /// <summary>
        /// The exports that take only request_json and response_json match DllFunc, so they can be
        /// passed to Invoke as method groups.
        /// </summary>
        [DllImport("ixbedor.win64.dll", EntryPoint = "GetBaseInfo", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetBaseInfo([In] byte[] request_json, ref IntPtr response_json);

        [DllImport("ixbedor.win64.dll", EntryPoint = "GetPINCode", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetPINCode([In] byte[] request_json, ref IntPtr response_json);

        [DllImport("ixbedor.win64.dll", EntryPoint = "Authentication", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Authentication([In] byte[] request_json, ref IntPtr response_json);

        [DllImport("ixbedor.win64.dll", EntryPoint = "GetMenu", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetMenu([In] byte[] request_json, ref IntPtr response_json);

        [DllImport("ixbedor.win64.dll", EntryPoint = "EC_Load", CallingConvention = CallingConvention.Cdecl)]
        public static extern int EC_Load([In] byte[] request_json, ref IntPtr response_json);

        [DllImport("ixbedor.win64.dll", EntryPoint = "EC_Selection", CallingConvention = CallingConvention.Cdecl)]
        public static extern int EC_Selection([In] byte[] request_json, ref IntPtr response_json);

        /// <summary>
        /// The extra out parameters receive a binary buffer and its byte count, so this signature
        /// does not fit DllFunc and the EC wrapper calls it directly.
        /// </summary>
        [DllImport("ixbedor.win64.dll", EntryPoint = "EC_DrawCurveBytes", CallingConvention = CallingConvention.Cdecl)]
        public static extern int EC_DrawCurveBytes([In] byte[] request_json, ref IntPtr response_json, out IntPtr buf, out int size);

        [DllImport("ixbedor.win64.dll", EntryPoint = "EC_DrawCurve", CallingConvention = CallingConvention.Cdecl)]
        public static extern int EC_DrawCurve([In] byte[] request_json, ref IntPtr response_json);

        [DllImport("ixbedor.win64.dll", EntryPoint = "AC_Load", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AC_Load([In] byte[] request_json, ref IntPtr response_json);

        [DllImport("ixbedor.win64.dll", EntryPoint = "AC_Selection", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AC_Selection([In] byte[] request_json, ref IntPtr response_json);

        [DllImport("ixbedor.win64.dll", EntryPoint = "AC_DrawCurve", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AC_DrawCurve([In] byte[] request_json, ref IntPtr response_json);
        [DllImport("ixbedor.win64.dll", EntryPoint = "AC_DrawCurveBytes", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AC_DrawCurveBytes([In] byte[] request_json, ref IntPtr response_json, out IntPtr buf, out int size);

        [DllImport("ixbedor.win64.dll", EntryPoint = "AC_MotorAccessory", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AC_MotorAccessory([In] byte[] request_json, ref IntPtr response_json);

        [DllImport("ixbedor.win64.dll", EntryPoint = "AC_OtherAccessory", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AC_OtherAccessory([In] byte[] request_json, ref IntPtr response_json);

        [DllImport("ixbedor.win64.dll", EntryPoint = "AC_BeltPulleySelection", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AC_BeltPulleySelection([In] byte[] request_json, ref IntPtr response_json);

        [DllImport("ixbedor.win64.dll", EntryPoint = "AC_GetOutletModeInfo", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AC_GetOutletModeInfo([In] byte[] request_json, ref IntPtr response_json);

        [DllImport("ixbedor.win64.dll", EntryPoint = "AC_GetOutlineDimension", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AC_GetOutlineDimension([In] byte[] request_json, ref IntPtr response_json);

        [DllImport("ixbedor.win64.dll", EntryPoint = "AC_SmartSelection", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AC_SmartSelection([In] byte[] request_json, ref IntPtr response_json);

        /// <summary>
        /// Releases the binary buffers that the *Bytes exports return through buf, as opposed to
        /// the JSON replies passed to FreeString.
        /// </summary>
        [DllImport("msvcrt.dll", EntryPoint = "free", CallingConvention = CallingConvention.Cdecl)]
        public static extern void free(IntPtr ptr);
        #endregion

        #region 函数引用
        /// <summary>
        /// Common shape of the two-parameter exports: the return value is the reply length and
        /// response is set to the reply text.
        /// </summary>
        public delegate int DllFunc(byte[] request, ref IntPtr response);

        /// <summary>
        /// For example, Invoke&lt;LoadRequest, BaseResponse&gt;(EC_Load, request) sends the
        /// LoadRequest as JSON and returns the decoded BaseResponse, using the export's int result
        /// only as the reply's length.
        /// </summary>
        public static R Invoke<T, R>(DllFunc func, T request)
        {
            // 参数处理
            IntPtr response = IntPtr.Zero;
            // With Newtonsoft.Json, a null request serializes to the JSON text null.
            string requestStr = JsonConvert.SerializeObject(request);
            byte[] input = Encoding.UTF8.GetBytes(requestStr);
            // response starts as IntPtr.Zero and is filled in by the export.
            int size = func.Invoke(input, ref response);
            // The text is copied out before FreeString runs, because the native memory cannot be
            // read once it has been released.
            string result = SystemUtil.PtrToStringUTF8(response, size);
            // 释放内存
            FreeString(response);
            // 反序列化
            return JsonConvert.DeserializeObject<R>(result);
        }
        #endregion
        /// <summary>
        /// Decodes charLen units from charData with the system ANSI code page, whereas Invoke
        /// decodes replies as UTF-8.
        /// </summary>
        public static string convertToString(IntPtr charData, int charLen)
        {
            return Marshal.PtrToStringAnsi(charData, charLen);   //  返回首地址指针开始的charLen字符串长度
        }
    }


}

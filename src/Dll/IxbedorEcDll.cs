/*
 * Wraps the EC exports of the native library. Loading a data file and running a selection go
 * through the generic JSON Invoke helper. The two drawing methods call EC_DrawCurveBytes directly
 * because it also returns a binary buffer. Both read and free the JSON reply first, and only when
 * that reply reports success do they copy the buffer into managed memory and release it with free.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using DalnoRio.Model.AC;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using DalnoRio.Dll.Model;
using DalnoRio.Tools;

namespace DalnoRio.Dll
{
    public class IxbedorEcDll
    {
        /// <summary>
        /// Sends the data file path and font directory to EC_Load as a LoadRequest and returns the
        /// decoded BaseResponse.
        /// </summary>
        public static BaseResponse LoadDataFromFile(string fileName, string fontDir)
        {
            LoadRequest request = new LoadRequest
            {
                DataFileName = fileName,
                FontDir = fontDir
            };
            return IxbedorDllInterface.Invoke<LoadRequest, BaseResponse>(IxbedorDllInterface.EC_Load, request);
        }
        /// <summary>
        /// FileMode.Create overwrites an existing file, and CopyTo starts at the input stream's
        /// current position, so a stream returned by DrawCurve is written whole.
        /// </summary>
        public static void SaveStreamToFile(Stream inputStream, string filePath)
        {
            using (FileStream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                inputStream.CopyTo(fileStream);
            }
        }

        /// <summary>
        /// 绘制图形(返回文件流)
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public static (ECDrawCurveResponse, Stream) DrawCurve(DrawCurveRequest request)
        {
            IntPtr response = IntPtr.Zero;
            // FileName is cleared on the caller's own request object before serializing, so the
            // caller sees the cleared value after the call.
            request.FileName = ""; // 清除文件名
            string requestStr = JsonConvert.SerializeObject(request);
            byte[] input = Encoding.UTF8.GetBytes(requestStr);
            IntPtr resultPtr;
            int resultLen;
            // size is the length of the JSON reply at response, while resultLen counts the bytes
            // of the separate buffer at resultPtr.
            int size = IxbedorDllInterface.EC_DrawCurveBytes(input, ref response, out resultPtr, out resultLen);
            string result = SystemUtil.PtrToStringUTF8(response, size);
            // The reply is turned into a managed string before its native memory is released.
            IxbedorDllInterface.FreeString(response);
            ECDrawCurveResponse res = JsonConvert.DeserializeObject<ECDrawCurveResponse>(result);
            MemoryStream stream = null;
            // If the reply does not report success, the caller receives a null stream alongside
            // the response.
            if (res.Base.Success)
            {
                byte[] resultBytes = new byte[resultLen];
                // The copy must happen before free releases the buffer; for example, resultLen
                // 2048 yields a 2048-byte array.
                Marshal.Copy(resultPtr, resultBytes, 0, resultLen); // 拷贝数据到托管内存
                IxbedorDllInterface.free(resultPtr);                         // 释放Caller分配的内存
                stream = new MemoryStream(resultBytes); // 用托管的字节数组创建MemoryStream

                // 确保流的位置在开始处
                if (stream.CanSeek)
                {
                    // A MemoryStream built over an array already starts at position 0, so this
                    // seek leaves the position unchanged.
                    stream.Seek(0, SeekOrigin.Begin);
                }
            }
            return (res, stream);
        }

        /// <summary>
        /// Uses the same native call and release order as DrawCurve but returns the copied array
        /// itself, or null when the reply does not report success.
        /// </summary>
        public static (ECDrawCurveResponse, byte[]) DrawCurveBytes(DrawCurveRequest request)
        {
            IntPtr response = IntPtr.Zero;
            request.FileName = ""; // 清除文件名
            string requestStr = JsonConvert.SerializeObject(request);
            byte[] input = Encoding.UTF8.GetBytes(requestStr);
            IntPtr resultPtr;
            int resultLen;
            int size = IxbedorDllInterface.EC_DrawCurveBytes(input, ref response, out resultPtr, out resultLen);
            string result = SystemUtil.PtrToStringUTF8(response, size);
            IxbedorDllInterface.FreeString(response);
            ECDrawCurveResponse res = JsonConvert.DeserializeObject<ECDrawCurveResponse>(result);
            if (res.Base.Success)
            {
                byte[] resultBytes = new byte[resultLen];
                Marshal.Copy(resultPtr, resultBytes, 0, resultLen); // 拷贝数据到托管内存
                IxbedorDllInterface.free(resultPtr);                         // 释放Caller分配的内存
                return (res, resultBytes);
            }
            return (res, null);
        }

        public static SelectionResponse Selection(SelectionRequest request)
        {
            return IxbedorDllInterface.Invoke<SelectionRequest, SelectionResponse>(IxbedorDllInterface.EC_Selection, request);
        }

        /// <summary>
        /// Decodes charLen units from charData with the system ANSI code page, not UTF-8.
        /// </summary>
        public static string convertToString(IntPtr charData, int charLen)
        {
            return Marshal.PtrToStringAnsi(charData, charLen);   //  返回首地址指针开始的charLen字符串长度
        }
    }
}

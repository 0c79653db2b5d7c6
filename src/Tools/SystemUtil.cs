/*
 * Copies exactly len bytes from unmanaged memory, decodes them as UTF-8 and trims trailing NUL
 * padding; a zero pointer yields null.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace DalnoRio.Tools
{
    public class SystemUtil
    {
        public static string PtrToStringUTF8(IntPtr ptr, int len)
        {
            if (ptr == IntPtr.Zero) return null;
            byte[] buff = new byte[len];
            Marshal.Copy(ptr, buff, 0, buff.Length);
            return Encoding.UTF8.GetString(buff).TrimEnd('\0');
        }
    }
}

using System;
using System.Runtime.InteropServices;

namespace Sig.Wrapper.Common
{
    // Used to DeleteObject on Unix for HBitmap implementation
    internal static class InvokeGDIOnUnix
    {
        /// <summary>
        /// Lets a GDI bitmap from GetSignatureImageAsHBitmap be released through a gdi32 library on
        /// Unix.
        /// </summary>
        [DllImport("gdi32")]
        public static extern bool DeleteObject(IntPtr hObject);
    }
}

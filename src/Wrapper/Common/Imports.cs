/*
 * Declares the library's release and error-code exports; path names the same DLL that the device
 * imports bind to.
 */
namespace Sig.Wrapper.Common
{

    using System;
    using System.Runtime.InteropServices;

    public static class Imports
    {
        public const string path = "SigDeviceAPI.WrapperNE.dll";

        [DllImport(path)]
        public extern static int FreeAll();

        [DllImport(path)]
        public extern static int Free(IntPtr ptr);

        [DllImport(path)]
        public extern static int GetLastSigError();
    }
}

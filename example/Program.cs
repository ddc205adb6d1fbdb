/*
 * Lists the connected pads from the driver, selects the first one, starts and at once stops
 * signature mode, then writes the rendered PNG to disk. The driver returns each block as unmanaged
 * memory, and the code copies it before handing it back with Common.Free. The program returns 1
 * when no pad can be selected or no image comes back.
 */
namespace Sig.DeviceAPI.Wrapper.Example
{

    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using Common = Sig.Wrapper.Common.Imports;

    /// <summary>
    /// Lists the pads, selects the first, captures a signature into signature.png and prints the
    /// display size, releasing each block the driver hands out.
    /// </summary>
    public static class Program
    {
        public static int Main()
        {
            IntPtr list = Imports.EnumerateDevices();
            // The driver's list is newline-separated UTF-8, and empty entries are dropped, so an
            // empty list yields zero pads.
            string[] pads = Marshal.PtrToStringUTF8(list).Split('\n', StringSplitOptions.RemoveEmptyEntries);
            Common.Free(list);
            Console.WriteLine("Pads: " + string.Join(", ", pads));
            if (pads.Length == 0 || Imports.SetDevice(pads[0]) != 0)
            {
                Console.WriteLine("No pad could be selected");
                return 1;
            }

            Imports.StartSignatureMode(1);
            Imports.StopSignatureCapture();
            IntPtr png = Imports.GetSignatureImageAsPng(320, 220);
            if (png == IntPtr.Zero)
            {
                Console.WriteLine("No signature: error " + Common.GetLastSigError());
                return 1;
            }

            // The block starts with a 4-byte length followed by that many data bytes, so copying
            // starts at offset 4.
            byte[] bytes = new byte[Marshal.ReadInt32(png)];
            Marshal.Copy(png + 4, bytes, 0, bytes.Length);
            Common.Free(png);
            File.WriteAllBytes("signature.png", bytes);
            Console.WriteLine($"Wrote signature.png ({bytes.Length} bytes)");
            Console.WriteLine($"Display: {Imports.GetDeviceDisplayWidth()} x {Imports.GetDeviceDisplayHeight()} px");
            return 0;
        }
    }
}

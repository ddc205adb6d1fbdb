/*
 * Provides shared helpers for reading driver blocks, preparing input files and buffers, and
 * resetting the pad. Text and Bytes assert that a block is non-null, copy it and free it. State,
 * Entries and Png wrap common sequences. The assembly attribute runs all tests one at a time,
 * because each test changes the driver's selected pad and settings.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sig.DeviceAPI.Wrapper.Tests
{

    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using Common = Sig.Wrapper.Common.Imports;

    /// <summary>
    /// Selects the virtual pad and reads what the driver hands out; the stand-in keeps one pad per
    /// process, so each test starts from Select.
    /// </summary>
    internal static class Pad
    {
        public const string Usb = "USB:VP000001";

        /// <summary>
        /// One temporary directory per process holds every file the tests write, and a repeated
        /// name overwrites the earlier file.
        /// </summary>
        private static readonly string dir = Directory.CreateTempSubdirectory().FullName;

        /// <summary>
        /// Switches back to USB communication, so a TCP pad registered by another test no longer
        /// applies. It then reselects the virtual pad, restores orientation 0 and resets the mode.
        /// </summary>
        public static void Select()
        {
            Assert.Equal(0, Imports.SetCommunicationType(0, "", 0));
            Assert.Equal(0, Imports.SetDevice(Usb));
            Assert.Equal(0, Imports.SetDeviceDisplayOrientation(0));
            Assert.Equal(0, Imports.ResetDevice());
        }

        /// <summary>
        /// Reads a zero-terminated UTF-8 string, then frees the block and asserts that the free
        /// returned 0.
        /// </summary>
        public static string Text(IntPtr p)
        {
            Assert.NotEqual(IntPtr.Zero, p);
            string s = Marshal.PtrToStringUTF8(p);
            Assert.Equal(0, Common.Free(p));
            return s;
        }

        /// <summary>
        /// Reads a length-prefixed block: a 4-byte count, then that many bytes starting at offset
        /// 4.
        /// </summary>
        public static byte[] Bytes(IntPtr p)
        {
            Assert.NotEqual(IntPtr.Zero, p);
            byte[] b = new byte[Marshal.ReadInt32(p)];
            Marshal.Copy(p + 4, b, 0, b.Length);
            Assert.Equal(0, Common.Free(p));
            return b;
        }

        public static StructuredDeviceState State()
        {
            IntPtr p = Imports.GetDeviceState();
            var s = Marshal.PtrToStructure<StructuredDeviceState>(p);
            Common.Free(p);
            return s;
        }

        /// <summary>
        /// Counts pointers up to the first null, so a list [a, b, null] gives 2 entries. The list
        /// itself stays allocated, and the caller frees it.
        /// </summary>
        public static IntPtr[] Entries(IntPtr list)
        {
            int n = 0;
            while (Marshal.ReadIntPtr(list, n * IntPtr.Size) != IntPtr.Zero) n++;
            var e = new IntPtr[n];
            Marshal.Copy(list, e, 0, n);
            return e;
        }

        /// <summary>
        /// The caller owns this unmanaged copy.
        /// </summary>
        public static IntPtr Native(byte[] b)
        {
            IntPtr p = Marshal.AllocHGlobal(b.Length);
            Marshal.Copy(b, 0, p, b.Length);
            return p;
        }

        public static string File(string name, byte[] data)
        {
            string path = Path.Combine(dir, name);
            System.IO.File.WriteAllBytes(path, data);
            return path;
        }

        /// <summary>
        /// Captures the pen file's strokes and writes them as a PNG file.
        /// </summary>
        public static string Png(string name)
        {
            // Starting and at once stopping capture leaves a signature to render at 64 x 48.
            Assert.Equal(0, Imports.StartSignatureMode(1));
            Assert.Equal(0, Imports.StopSignatureCapture());
            return File(name, Bytes(Imports.GetSignatureImageAsPng(64, 48)));
        }
    }
}

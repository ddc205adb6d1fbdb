/*
 * Covers the driver's block bookkeeping, its last-error value and its small diagnostic calls.
 * MemoryAndErrors calls FreeAll first, so the later count covers only the two Echo blocks.
 */
namespace Sig.DeviceAPI.Wrapper.Tests
{

    using System;
    using System.Runtime.InteropServices;
    using Xunit;
    using Common = Sig.Wrapper.Common.Imports;

    public class DriverTests
    {
        [Fact]
        public void MemoryAndErrors()
        {
            Common.FreeAll();
            IntPtr hello = Imports.GetHello();
            Assert.NotEmpty(Marshal.PtrToStringUTF8(hello));
            Assert.Equal(0, Common.Free(hello));
            // Freeing an already freed block returns -4 and also sets the last error to -4.
            Assert.Equal(-4, Common.Free(hello));
            Assert.Equal(-4, Common.GetLastSigError());
            Imports.Echo("a");
            Imports.Echo("b");
            Assert.Equal(2, Common.FreeAll());
        }

        [Fact]
        public void Diagnostics()
        {
            Assert.Equal(4, Imports.Subtract(7, 3));
            Assert.Equal("Grüße, 署名 ✍", Pad.Text(Imports.Echo("Grüße, 署名 ✍")));
            Assert.NotEmpty(Pad.Text(Imports.GetHello()));
        }
    }
}

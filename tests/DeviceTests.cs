/*
 * Covers pad discovery and selection, language codes, display and feature queries, and maintenance
 * modes. Every test starts with Pad.Select because the driver keeps its selected pad and settings
 * between calls. FindAndSelectPad shows that filter 2 lists nothing until SetCommunicationType(1,
 * ...) registers a TCP address. After that, the same address string can be checked and selected.
 */
namespace Sig.DeviceAPI.Wrapper.Tests
{

    using System;
    using System.Runtime.InteropServices;
    using Xunit;
    using Common = Sig.Wrapper.Common.Imports;

    public class DeviceTests
    {
        [Fact]
        public void FindAndSelectPad()
        {
            Pad.Select();
            // With USB communication, the list holds only the USB pad, with no trailing separator.
            Assert.Equal(Pad.Usb, Pad.Text(Imports.EnumerateDevices()));
            Assert.Equal("", Pad.Text(Imports.EnumerateDevicesFilter(2)));
            Assert.Equal(-2, Imports.SetDevice("USB:VP999999"));
            // After the failed SetDevice, the vendor query also returns -2.
            Assert.Equal(-2, Imports.GetDeviceVendorId());
            Assert.Equal(0, Imports.SetCommunicationType(1, "127.0.0.1", 4711));
            string tcp = Pad.Text(Imports.EnumerateDevicesFilter(2));
            Assert.Equal("TCP:127.0.0.1:4711", tcp);
            // The search returns no list and records -4 as the last error.
            Assert.Equal(IntPtr.Zero, Imports.DeviceSearch(1));
            Assert.Equal(-4, Common.GetLastSigError());
            Assert.Equal(1, Imports.CheckConnectedDevice(tcp));
            Assert.Equal(0, Imports.SetDevice(tcp));
            // Selecting the TCP pad switches the reported vendor id to 1.
            Assert.Equal(1, Imports.GetDeviceVendorId());
        }

        [Fact]
        public void Language()
        {
            Pad.Select();
            Assert.Equal(0, Imports.SetLanguageFromString("de"));
            Assert.Equal(0, Imports.SetLanguage(2));
            Assert.Equal(-3, Imports.SetLanguageFromString("xx"));
        }

        [Fact]
        public void DeviceInformation()
        {
            Pad.Select();
            IntPtr p = Imports.GetDeviceFeatures();
            var features = Marshal.PtrToStructure<StructuredDeviceFeatures>(p);
            Common.Free(p);
            Assert.Equal((1, 0, 1), (features.ColorDevice, features.Empen, features.BrightnessChange));
            p = Imports.GetDeviceDisplaySize();
            // The display-size block holds the width at offset 0 and the height at offset 4,
            // matching the separate getters.
            Assert.Equal(Imports.GetDeviceDisplayWidth(), Marshal.ReadInt32(p));
            Assert.Equal(Imports.GetDeviceDisplayHeight(), Marshal.ReadInt32(p, 4));
            Common.Free(p);
            Assert.Equal(0, Imports.SetDeviceDisplayOrientation(1));
            Assert.Equal(0, Imports.SetDeviceBrightness(70));
            // With orientation 1 set, the pad reports 480 px wide and 640 px high.
            Assert.Equal((480, 640), (Imports.GetDeviceDisplayWidth(), Imports.GetDeviceDisplayHeight()));
            var state = Pad.State();
            // The state block reflects the orientation and the brightness of 70 set above.
            Assert.Equal((1, 1, 70), (state.IsValid, state.Rotated, state.Brightness));
        }

        [Fact]
        public void PadMaintenance()
        {
            Pad.Select();
            Assert.Equal(0, Imports.SetCustomerLogoMode());
            // Customer logo mode shows up as state Mode 2, and ResetDevice brings it back to 0.
            Assert.Equal(2, Pad.State().Mode);
            Assert.Equal(0, Imports.ResetDevice());
            Assert.Equal(0, Pad.State().Mode);
            // An empty admin key is refused with -3. A non-empty key sets AdminKeySet but leaves
            // the pad unlocked.
            Assert.Equal(-3, Imports.SetAdminKeyToUnlockDevice(""));
            Assert.Equal(0, Imports.SetAdminKeyToUnlockDevice("admin key"));
            Assert.Equal((0, 1), (Pad.State().PadLocked, Pad.State().AdminKeySet));
        }
    }
}

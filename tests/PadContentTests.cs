/*
 * Covers pad storage: copying files in and out, renaming, deleting, and free-RAM accounting. Also
 * covers button configuration lists, promo screens, licence-gated standard dialogs, continuous
 * scroll and document viewing. Entry pointers come from a driver list and are used only before
 * that list is freed.
 */
namespace Sig.DeviceAPI.Wrapper.Tests
{

    using System;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using Xunit;
    using Common = Sig.Wrapper.Common.Imports;

    public class PadContentTests
    {
        [Fact]
        public void PadFiles()
        {
            Pad.Select();
            int free = Imports.GetDeviceFreeRamSize();
            byte[] data = Enumerable.Range(0, 500).Select(i => (byte)i).ToArray();
            Assert.Equal(0, Imports.CopyFileToDevice(Pad.File("a.bin", new byte[1000]), "a"));
            Assert.Equal(0, Imports.CopyFileToDevice(Pad.File("b.bin", data), "b"));
            // Each copied file costs its byte length in free RAM: 1000 + 500 = 1500.
            Assert.Equal(free - 1500, Imports.GetDeviceFreeRamSize());
            IntPtr list = Imports.GetFileInfos();
            // Entries are keyed by the name the driver reports, so a duplicate name would make
            // ToDictionary throw.
            var files = Pad.Entries(list).ToDictionary(e => Marshal.PtrToStringUTF8(Imports.GetFileInfoName(e)));
            Assert.Equal((1000, 500), (Imports.GetFileInfoSize(files["a"]), Imports.GetFileInfoSize(files["b"])));
            // DeleteFile takes an entry pointer, so it must run before the list is freed.
            Assert.Equal(0, Imports.DeleteFile(files["a"]));
            Common.Free(list);
            Assert.Equal(0, Imports.RenameFileOnDevice("b", "c"));
            // File b no longer exists after the rename, so renaming it again gives -4.
            Assert.Equal(-4, Imports.RenameFileOnDevice("b", "d"));
            // An empty file provides the target path for the copy back.
            string back = Pad.File("c.bin", []);
            Assert.Equal(0, Imports.CopyFileFromDevice("c", back));
            Assert.Equal(data, File.ReadAllBytes(back));
            Assert.Equal(0, Imports.DeleteFileWithName("c"));
            // Deleting a and c returns all 1500 bytes, restoring the starting free RAM.
            Assert.Equal(free, Imports.GetDeviceFreeRamSize());
        }

        /// <summary>
        /// Reads the colour and visibility of the first button in mode 1, then frees the list.
        /// </summary>
        private static (int, int) FirstButton()
        {
            IntPtr list = Imports.GetButtonConfigsInMode(1);
            IntPtr button = Pad.Entries(list)[0];
            var config = (Imports.GetButtonConfigColor(button), Imports.GetButtonConfigVisible(button));
            Common.Free(list);
            return config;
        }

        /// <summary>
        /// Edits the first entry inside the fetched list, then writes the whole list back. The
        /// persist flag decides whether the change survives ResetDevice.
        /// </summary>
        private static void ChangeFirstButton(int persist)
        {
            IntPtr list = Imports.GetButtonConfigsInMode(1);
            IntPtr button = Pad.Entries(list)[0];
            Assert.Equal(0, Imports.SetButtonConfigColor(button, 0x123456));
            Assert.Equal(0, Imports.SetButtonConfigVisible(button, 0));
            Assert.Equal(0, Imports.SetButtonConfigs(list, persist));
            Common.Free(list);
        }

        [Fact]
        public void ButtonConfigs()
        {
            Pad.Select();
            var before = FirstButton();
            ChangeFirstButton(0);
            Assert.Equal((0x123456, 0), FirstButton());
            // An unpersisted change is undone by ResetDevice.
            Assert.Equal(0, Imports.ResetDevice());
            Assert.Equal(before, FirstButton());
            ChangeFirstButton(1);
            // A persisted change survives ResetDevice, so it stays in place for later tests, since
            // Select only resets.
            Assert.Equal(0, Imports.ResetDevice());
            Assert.Equal((0x123456, 0), FirstButton());
        }

        [Fact]
        public void PromoScreens()
        {
            Pad.Select();
            int free = Imports.GetDeviceFreeRamSize();
            Assert.Equal(0, Imports.SetPromoScreenFromPath(Pad.Png("promo.png"), 3, 0, 5000));
            Assert.True(Imports.GetDeviceFreeRamSize() < free);
            // Promo slot (3, 0) can be deleted once; a second delete gives -4.
            Assert.Equal(0, Imports.DeletePromoScreen(3, 0));
            Assert.Equal(-4, Imports.DeletePromoScreen(3, 0));
        }

        [Fact]
        public void StandardDialogsNeedLicence()
        {
            Pad.Select();
            // Without a licence, standard dialog mode is refused with -1, and setting text gives
            // -5.
            Assert.Equal(-1, Imports.SDialogSetMode());
            Assert.Equal(-5, Imports.SDialogSetText("Sign here", 0, 0, 0, -1));
        }

        [Fact]
        public void ContinuousScrollAndDocumentViewing()
        {
            Pad.Select();
            string png = Pad.Png("page.png");
            // Setting a tile number before scroll mode is active gives -5.
            Assert.Equal(-5, Imports.SetContinuousScrollTileNumber(0, 4, 0));
            Assert.Equal(0, Imports.SetContinuousScrollMode(2, 4, 0, 0, png, 640, 440));
            Assert.Equal(3, Pad.State().Mode);
            // With 4 tiles, index 3 is accepted and index 4 is refused with -3, so valid indexes
            // run from 0 to 3.
            Assert.Equal(0, Imports.SetContinuousScrollTileNumber(3, 4, 0));
            Assert.Equal(-3, Imports.SetContinuousScrollTileNumber(4, 4, 0));
            // This call takes the path as a UTF-8 pointer, which is freed after use.
            IntPtr path = Marshal.StringToCoTaskMemUTF8(png);
            // A second argument of 2 is refused with -3. A value of 1 is accepted and moves the
            // pad to Mode 4.
            Assert.Equal(-3, Imports.SetDocumentViewingFromPath(path, 2, 2));
            Assert.Equal(0, Imports.SetDocumentViewingFromPath(path, 1, 2));
            Assert.Equal(4, Pad.State().Mode);
            Marshal.FreeCoTaskMem(path);
        }
    }
}

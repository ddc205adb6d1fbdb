/*
 * Covers signature capture order, rendering as a PNG and as a raw bitmap block, the image setting
 * getters and setters, and conversion between images and SOI files. Each test selects the pad
 * first, so no capture or setting carries over from another test.
 */
namespace Sig.DeviceAPI.Wrapper.Tests
{

    using System;
    using System.Buffers.Binary;
    using System.IO;
    using System.Runtime.InteropServices;
    using Gdi = Sig.Wrapper.Common.InvokeGDIOnUnix;
    using Xunit;
    using Common = Sig.Wrapper.Common.Imports;

    public class SignatureTests
    {
        [Fact]
        public void CaptureSignature()
        {
            Pad.Select();
            // Before any capture, rendering returns nothing and records -5.
            Assert.Equal(IntPtr.Zero, Imports.GetSignatureImageAsPng(200, 100));
            Assert.Equal(-5, Common.GetLastSigError());
            Assert.Equal(0, Imports.StartSignatureMode(1));
            Assert.Equal(0, Imports.StopSignatureCapture());
            // Stopping a capture that is already stopped gives -5.
            Assert.Equal(-5, Imports.StopSignatureCapture());
            // A zero width is refused, and the last error becomes -3.
            Assert.Equal(IntPtr.Zero, Imports.GetSignatureImageAsPng(0, 100));
            Assert.Equal(-3, Common.GetLastSigError());
            Assert.Equal(0, Imports.SetSignatureImageLineColor(0xFF000000));
            byte[] png = Pad.Bytes(Imports.GetSignatureImageAsPng(200, 100));
            // The first four bytes are the start of the standard PNG signature.
            Assert.Equal(0x89504E47u, BinaryPrimitives.ReadUInt32BigEndian(png));
            // Width and height sit in the IHDR chunk at offsets 16 and 20: an 8-byte signature, a
            // 4-byte length and a 4-byte chunk type come first (8 + 4 + 4 = 16).
            Assert.Equal((200, 100), (BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))));
            Assert.Equal(0, Imports.SetSignatureImageLineColor(0xFFFF0000));
            // Changing the line colour changes the rendered bytes.
            Assert.NotEqual(png, Pad.Bytes(Imports.GetSignatureImageAsPng(200, 100)));
        }

        [Fact]
        public void SignatureAsBitmapHandle()
        {
            Pad.Select();
            Assert.Equal(0, Imports.StartSignatureMode(1));
            Assert.Equal(0, Imports.SetSignatureImageLineColor(0xFF0000FF));
            Assert.Equal(0, Imports.SetSignatureImageBackgroundColor(0xFFFFFFFF));
            IntPtr bitmap = Imports.GetSignatureImageAsHBitmap(64, 48);
            // The bitmap block stores width and height at offsets 0 and 4, then 64 * 48 = 3072
            // 32-bit pixels from offset 8.
            Assert.Equal((64, 48), (Marshal.ReadInt32(bitmap), Marshal.ReadInt32(bitmap, 4)));
            int[] pixels = new int[64 * 48];
            Marshal.Copy(bitmap + 8, pixels, 0, pixels.Length);
            Assert.Contains(unchecked((int)0xFF0000FF), pixels);
            // -1 is 0xFFFFFFFF as a signed int, the white background set above.
            Assert.Contains(-1, pixels);
            // This block is released with DeleteObject, not with Common.Free.
            Assert.True(Gdi.DeleteObject(bitmap));
        }

        [Fact]
        public void ImageSettings()
        {
            Pad.Select();
            Assert.Equal(0, Imports.SetSignatureImageAlignment(2));
            Assert.Equal(0, Imports.SetSignatureImageResizeOption(1));
            Assert.Equal(0, Imports.SetSignatureImageLineWidth(2.5));
            // A zero line width is refused with -3, and the earlier 2.5 stays in effect.
            Assert.Equal(-3, Imports.SetSignatureImageLineWidth(0));
            Assert.Equal(0, Imports.SetSignatureImageLineColor(0xFF00FF00));
            Assert.Equal(0, Imports.SetSignatureImageBackgroundColor(0x80FFFFFF));
            Assert.Equal((2, 1, 2.5), (Imports.GetSignatureImageAlignment(), Imports.GetSignatureImageResizeOption(), Imports.GetSignatureImageLineWidth()));
            Assert.Equal((0xFF00FF00, 0x80FFFFFF), (Imports.GetSignatureImageLineColor(), Imports.GetSignatureImageBackgroundColor()));
        }

        [Fact]
        public void SoiConversion()
        {
            Pad.Select();
            string png = Pad.Png("soi.png"), soi = png + ".soi";
            Assert.Equal(0, Imports.ConvertImageToSoi(png, soi));
            Assert.Equal(0, Imports.ConvertSoiToImage(soi, png + "2.png"));
            Assert.Equal(0, Imports.ConvertImageToSoi(png + "2.png", soi + "2"));
            // Converting the image to SOI, back to PNG and to SOI again produces identical SOI
            // bytes.
            Assert.Equal(File.ReadAllBytes(soi), File.ReadAllBytes(soi + "2"));
            Assert.Equal("SOI1", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(soi), 0, 4));
            // A missing source file gives -4.
            Assert.Equal(-4, Imports.ConvertImageToSoi(png + ".missing", soi));
        }
    }
}

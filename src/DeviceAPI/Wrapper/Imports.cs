/*
 * Exposes the native signature-device library to C# as a flat set of static extern methods. All of
 * them bind to SigDeviceAPI.WrapperNE.dll with default DllImport settings, so each C# method name
 * is also the exported symbol it calls. No managed logic sits between caller and native code:
 * numbers pass by value, and every string parameter is copied to a temporary UTF-8 buffer that is
 * freed when the call returns. IntPtr arguments and results pass untouched, so reading and
 * releasing whatever a returned pointer addresses is the caller's job. The same library's Free and
 * FreeAll are declared in Sig.Wrapper.Common.Imports.
 */
namespace Sig.DeviceAPI.Wrapper
{

    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Holds no state. The library is loaded on the first call to any method here, not when the
    /// class is touched, so a missing DLL shows up then as DllNotFoundException and a missing
    /// export as EntryPointNotFoundException.
    /// </summary>
    public static class Imports
    {
        #region Preload/reuse runtime

        /// <summary>
        /// Takes no arguments and returns nothing, so this call gives the managed side no way to
        /// see success or failure.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public static extern void preload_runtime();

        /// <summary>
        /// The pointer reaches native code as a raw machine-word value; the marshaller does not
        /// check that it is non-zero or still valid.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public static extern void reuse_runtime(IntPtr ptr);

        #endregion


        #region Experimental

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int Subtract(int a, int b);

        /// <summary>
        /// The result is an unmanaged address; no string conversion happens here, and the
        /// marshaller neither copies nor frees the memory behind it.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr GetHello();

        /// <summary>
        /// A null text reaches native code as a null pointer, since the UTF-8 string marshaller
        /// maps null to null.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr Echo([MarshalAs(UnmanagedType.LPUTF8Str)]string text);

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int StopSignatureCapture();

        /// <summary>
        /// Takes no filter argument, unlike EnumerateDevicesFilter and DeviceSearch below; all
        /// three hand back an opaque pointer whose layout is not declared in this class.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr EnumerateDevices();


        #endregion

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr EnumerateDevicesFilter(int filter);

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr DeviceSearch(int filter);

        /// <summary>
        /// Two ways to set the language: an int code here, or text copied to UTF-8 by
        /// SetLanguageFromString.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetLanguage(int language);

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetLanguageFromString([MarshalAs(UnmanagedType.LPUTF8Str)] string language);

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetDevice([MarshalAs(UnmanagedType.LPUTF8Str)]string deviceIdentifier);

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int StartSignatureMode(int mode);

        /// <summary>
        /// Width and height are passed with no range check on this side, so zero or negative sizes
        /// reach native code unchanged. An HBITMAP is a GDI handle, and
        /// Sig.Wrapper.Common.InvokeGDIOnUnix declares gdi32's DeleteObject, the usual call for
        /// releasing one.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr GetSignatureImageAsHBitmap(int width, int height);

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr GetSignatureImageAsPng(int width, int height);

        /// <summary>
        /// Octets points to unmanaged bytes that must stay valid until the call returns; they hold
        /// a 32-byte hash.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetPreliminaryDocumentHash32(IntPtr octets);

        /// <summary>
        /// The key comes back as a bare unmanaged address; copying it into a byte array needs a
        /// length, which this signature does not give.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr GetEncryptedAesKey();

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr GetSignatureCertificate(int swSign);

        /// <summary>
        /// Will be deleted in the future
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr GetSignatureNotaryInfo();

        /// <summary>
        /// Will be deleted in the future
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr GetSignaturePublicNotaryKey();

        /// <summary>
        /// Will be deleted in the future
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static long GetSignatureRtcTime();

        /// <summary>
        /// As with the preliminary hash, octets is passed without copying, so the bytes must stay
        /// allocated, or pinned if managed, until the call returns.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetFinalDocumentHash32(IntPtr octets, int swSign);

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr GetSignedDocumentHash();

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr GetBioData(int format);
        
        /// <summary>
        /// Same shape as SetDriverXmlCertificate further down: one UTF-8 path in, an int out.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetDriverXmlCertificateFromPath(
                [MarshalAs(UnmanagedType.LPUTF8Str)] string path);

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr GetDriverXmlCertificate();

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetCustomerLogoMode();

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int CalibrateSensor();

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int CheckConnectedDevice([MarshalAs(UnmanagedType.LPUTF8Str)] string device);

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int ClearLcd();

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetSignatureRectangle(int left, int top, int width, int height);

        /// <summary>
        /// The window handle passes as a raw IntPtr; the marshaller neither checks it nor keeps the
        /// window alive.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetSignatureRectangleWindow(int left, int top, int width, int height,
            IntPtr windowHandle);

        /// <summary>
        /// Eight ints in this exact order. Arguments are matched by position, so swapping two of
        /// them still compiles but sends the wrong values.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetSignatureRectangleAndScrolling(int left, int top, int width, int height, int scrollColumn,
                                                        int scrollRow, int scrollOption, int scrollCorrect);


        /// <summary>
        /// Both paths go as separate UTF-8 copies, image first and SOI second; ConvertSoiToImage
        /// takes the pair in the reverse order.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int ConvertImageToSoi([MarshalAs(UnmanagedType.LPUTF8Str)] string pathToImage,
                                            [MarshalAs(UnmanagedType.LPUTF8Str)] string pathToSoi);

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int ConvertSoiToImage([MarshalAs(UnmanagedType.LPUTF8Str)] string pathToSoi,
                                            [MarshalAs(UnmanagedType.LPUTF8Str)] string pathToImage);

        /// <summary>
        /// The name, size and delete calls below each take a file-info pointer like the one this
        /// returns, so the managed side never needs to know its layout.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr GetFileInfos();

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr GetFileInfoName(IntPtr fileInfo);

        /// <summary>
        /// The size is a 32-bit int, so this signature cannot express a size above int.MaxValue,
        /// which is 2147483647.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int GetFileInfoSize(IntPtr fileInfo);

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int DeleteFile(IntPtr fileInfo);

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int DeleteFileWithName([MarshalAs(UnmanagedType.LPUTF8Str)] string fileName);

        /// <summary>
        /// Host path first, device file name second. CopyFileFromDevice takes them the other way
        /// round, so an argument list cannot be copied between the two unchanged.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int CopyFileToDevice([MarshalAs(UnmanagedType.LPUTF8Str)] string path,
            [MarshalAs(UnmanagedType.LPUTF8Str)] string deviceFileName);

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int CopyFileFromDevice([MarshalAs(UnmanagedType.LPUTF8Str)] string deviceFileName,
            [MarshalAs(UnmanagedType.LPUTF8Str)] string path);

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int RenameFileOnDevice([MarshalAs(UnmanagedType.LPUTF8Str)] string oldFileName,
            [MarshalAs(UnmanagedType.LPUTF8Str)] string newFileName);

        #region Standard Dialogs

        /// <summary>
        /// 1. enables standard dialogs, and
        /// forces the mode to be StandardDialogsMode
        /// 2. clears the current buffer from elements which might have been set from a user script.
        /// </summary>
        /// <returns>
        /// Return -1 for errors, like no valid license
        /// otherwise, returns >0
        /// </returns>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SDialogSetMode();

        /// <summary>
        /// The image arrives as a pointer with no length, so the memory it addresses must stay
        /// valid for the whole call.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SDialogSetImage(IntPtr image,
                  int column, int row, int buffer);

        /// <summary>
        /// Unlike the string paths elsewhere, path here is an IntPtr, so no UTF-8 conversion
        /// happens. The caller must allocate the native text in whatever form the library expects
        /// and release it after the call; the same holds for the IntPtr paths of the scroll-tile,
        /// document-viewing and sign-background calls.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SDialogSetImageFromPath(IntPtr path,
                 int column, int row, int buffer, int loadOption);

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SDialogUpdateDisplay(int copyBufferOption);

        /// <summary>
        /// clears both cache and normal buffer when passing TARGET_NORMAL_IMAGE_BUFFER | TARGET_CACHE_IMAGE_BUFFER
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SDialogClearDisplay(int buffer);

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SDialogSetFontFromPath(
            [MarshalAs(UnmanagedType.LPUTF8Str)] string path, int loadOption);

        /// <summary>
        /// Colors are ints here, while the signature-image color setters further down take uint. A
        /// value above int.MaxValue needs an unchecked cast: unchecked((int)0xFF000000) gives
        /// -16777216.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SDialogSetText([MarshalAs(UnmanagedType.LPUTF8Str)] string text,
            int column, int row, int textColor, int backgroundColor);

        #endregion

        #region HS/AS3

        /// <summary>
        /// Both keys cross as raw pointers with no lengths, while pemPath is copied to UTF-8; the
        /// returned pointer is not freed by the marshaller.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr DecryptAesKeyWithPemPath(
                    IntPtr encryptedAesKey, IntPtr preliminaryDocumentHash,
                    [MarshalAs(UnmanagedType.LPUTF8Str)] string pemPath);

        /// <summary>
        /// Path comes first and key second, the reverse of DecryptAesKeyWithPemPath, where the path
        /// comes last.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr DecryptBioText32([MarshalAs(UnmanagedType.LPUTF8Str)] string pemPath,
                                              IntPtr aesKey);

        #endregion

        #region Button Stuff


        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr GetButtonConfigs();

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr GetButtonConfigsInMode(int mode);

        /// <summary>
        /// Each per-config accessor from here to SetButtonConfigVisible takes one button-config
        /// pointer; kind, color, enabled and visible travel as ints in both directions.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int GetButtonConfigKind(IntPtr buttonConfig);

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int GetButtonConfigColor(IntPtr buttonConfig);

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetButtonConfigColor(IntPtr buttonConfig, int color);

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int GetButtonConfigEnabled(IntPtr buttonConfig);

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetButtonConfigEnabled(IntPtr buttonConfig, int enabled);

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int GetButtonConfigVisible(IntPtr buttonConfig);

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetButtonConfigVisible(IntPtr buttonConfig, int visible);

        /// <summary>
        /// Takes a collection pointer back together with an int persist argument.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetButtonConfigs(IntPtr buttonConfigs,
            int persist);

        #endregion


        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetDriverXmlCertificate(
           [MarshalAs(UnmanagedType.LPUTF8Str)] string path);

        /// <summary>
        /// The UTF-8 copy of the license is released when the call returns, so native code cannot
        /// keep a reference to that buffer.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetDriverLicenseString(
                [MarshalAs(UnmanagedType.LPUTF8Str)] string license);

        /// <summary>
        /// number and orientation come back, in the same order, as the two arguments of
        /// DeletePromoScreen.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetPromoScreenFromPath(
                [MarshalAs(UnmanagedType.LPUTF8Str)] string path, int number,
                                    int orientation, int screenTime);

        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int DeletePromoScreen(int number, int orientation);


        /// <summary>
        /// Resets the signature device, must not be called while in standard dialog mode
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int ResetDevice();

        /// <summary>
        /// Seven arguments with the UTF-8 path placed between the offsets and the size; they are
        /// read by position, so their order must match the native export.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetContinuousScrollMode(int numberOfPages, int numberOfTiles, int startTileNumber,
                int startTileOffset, [MarshalAs(UnmanagedType.LPUTF8Str)] string path, int width, int height);
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetContinuousScrollTileNumber(int tileNumber, int numberOfTiles, int offset);
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetContinuousScrollTile(IntPtr image, int tileNumber, int pageNumber, int numberOfTiles);
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetContinuousScrollTileFromPath(IntPtr path, int tileNumber,
                                           int pageNumber, int numberOfTiles);
        /// <summary>
        /// Page number comes before the page count, the same order as in
        /// SetDocumentViewingFromPath.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetDocumentViewing(IntPtr tile, int pageNumber, int numberOfPages);
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetDocumentViewingFromPath(IntPtr path, int pageNumber, int numberOfPages);
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetSignBackground(IntPtr image);
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetSignBackgroundFromPath(IntPtr path);
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetSignText([MarshalAs(UnmanagedType.LPUTF8Str)] string text, int fontSize);
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetAdminKeyToUnlockDevice([MarshalAs(UnmanagedType.LPUTF8Str)] string adminKey);
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetSignFinishedIsEnabled(int enabled);
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int GetSignFinishedIsEnabled();
        /// <summary>
        /// An int timeout in milliseconds tops out at int.MaxValue, about 24.8 days, since
        /// 2147483647 / 86400000 ≈ 24.86.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetSignFinishedMillisecondsTimeout(int millisecondsTimeout);
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int GetSignFinishedMillisecondsTimeout();
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetKeyForRealTimeDecryptionFromPemPath(
                     [MarshalAs(UnmanagedType.LPUTF8Str)] string pemPath);
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetSignCertFromStore([MarshalAs(UnmanagedType.LPUTF8Str)] string commonName);
        /// <summary>
        /// The password travels as UTF-8 beside the .p12 path; a null password is sent as a null
        /// pointer.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetSignCertFromPkcs12Path(
                    [MarshalAs(UnmanagedType.LPUTF8Str)] string p12Path,
                    [MarshalAs(UnmanagedType.LPUTF8Str)] string password);
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetSignKeyFromPemPath([MarshalAs(UnmanagedType.LPUTF8Str)] string pemPath);
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetSignCertToDefault();
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetSignatureImageAlignment(int alignment);
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int GetSignatureImageAlignment();
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetSignatureImageResizeOption(int resizeOption);
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int GetSignatureImageResizeOption();
        /// <summary>
        /// Line width is a double in both directions, so a fractional width such as 1.5 reaches
        /// native code as given.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetSignatureImageLineWidth(double lineWidth);
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static double GetSignatureImageLineWidth();
        /// <summary>
        /// Colors here are 32-bit uint, so a value such as 0xFF000000 fits without a cast; the
        /// matching getter returns the same type.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetSignatureImageLineColor(uint lineColor);
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static uint GetSignatureImageLineColor();
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetSignatureImageBackgroundColor(uint backgroundColor);
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static uint GetSignatureImageBackgroundColor();

        /// <summary>
        /// Pixel width and height come back as separate ints here, whereas GetDeviceDisplaySize
        /// further down returns a single pointer.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int GetDeviceDisplayWidth();
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int GetDeviceDisplayHeight();
        /// <summary>
        /// Physical size is a double in millimeters, so pixels per millimeter follows by division:
        /// for example, 800 pixels over 100.0 mm gives 8.0.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static double GetDeviceDisplayWidthInMillimeters();
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static double GetDeviceDisplayHeightInMillimeters();
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int GetDeviceDisplayWidthSansButtonBar();
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int GetDeviceDisplayHeightSansButtonBar();
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int GetDeviceFreeRamSize();
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int GetDeviceTouchWidth();
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int GetDeviceTouchHeight();
        /// <summary>
        /// Serial number, product and vendor names and firmware version come back as pointers, not
        /// strings, and the caller decodes them.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr GetDeviceSerialNumber();
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int GetDeviceVendorId();
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int GetDeviceProductId();
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr GetDeviceProductName();
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr GetDeviceVendorName();
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr GetDeviceFirmwareVersion();
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int GetDevicePadOpenState();
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr GetDeviceCryptoIdInfo();
        /// <summary>
        /// StructuredDeviceFeatures in this namespace has 15 int fields, but this declaration does
        /// not convert or bind the returned pointer to it.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr GetDeviceFeatures();
        /// <summary>
        /// Likewise StructuredDeviceState has 17 int fields; any copy from this pointer is left to
        /// the caller.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr GetDeviceState();
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetDeviceDisplayOrientation(int orientation);
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetDeviceBrightness(int brightness);
        /// <summary>
        /// StructuredSize (two ints) and StructuredSizeF (two doubles) exist in this namespace, but
        /// none of the three size imports here ties its pointer to either.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr GetDeviceDisplaySize();
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr GetDeviceDisplaySizeSansBar();
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static IntPtr GetDevicePixelSize();
        /// <summary>
        /// type and port are ints around a UTF-8 address string; a null address is sent as a null
        /// pointer.
        /// </summary>
        [DllImport("SigDeviceAPI.WrapperNE.dll")]
        public extern static int SetCommunicationType(int type, [MarshalAs(UnmanagedType.LPUTF8Str)] string address, int port);
    }
}

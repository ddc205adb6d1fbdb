/*
 * Four method-less value types holding only numeric fields. No constructor or setter is shown, so
 * in managed code every field starts at zero and stays zero unless the struct's memory is filled
 * from outside.
 */
namespace Sig.DeviceAPI.Wrapper
{
    /// <summary>
    /// Fifteen int fields in declared order; under the default sequential layout that is 60 bytes.
    /// </summary>
    public struct StructuredDeviceFeatures
    {
        public readonly int Reserved,
            ColorDevice,
            PortraitMode,
            Empen,
            EmpenUpdate,
            ConfigPromoScreenDelay,
            SimpleDialog,
            ContinuousScrolling,
            SOIFormat,
            VCom,
            TouchConfig,
            EnhancedCryptoId,
            OpenStateDetection,
            BrightnessChange,
            InternalCLK;
    }

    /// <summary>
    /// Seventeen int fields in declared order, 68 bytes under the default sequential layout.
    /// </summary>
    public struct StructuredDeviceState
    {
        public readonly int IsValid,
            PadLocked,
            AdminKeySet,
            PreDocHashSet,
            FinalDocHashSet,
            AesContextSet,
            Mode,
            Rotated,
            RsaSignStatus,
            ButtonEvent,
            BatteryState,
            RotationButtonVisible,
            Brightness,
            OpenState,
            UserScriptExecutionState,
            ConfigurationState,
            ErrorFlags;
    }

    /// <summary>
    /// Width then height, two ints, 8 bytes; the fields are private with no accessors.
    /// </summary>
    public struct StructuredSize
    {
        private readonly int width, height;
    }

    /// <summary>
    /// Width then height as doubles, 16 bytes.
    /// </summary>
    public struct StructuredSizeF
    {
        private readonly double width, height;
    }

}

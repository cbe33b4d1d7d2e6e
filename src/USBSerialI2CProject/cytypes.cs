/*
 * Declares the blittable structs and enums that CyVCP passes to the native library, so field
 * order, sizes and packing must match what the library expects. Pack = 1 removes padding between
 * fields, while CY_DEVICE_INFO uses Pack = 4. Enum members without explicit values take
 * consecutive integers from zero, so each member's position is its numeric value.
 */
using System.Runtime.InteropServices;

namespace USB_Serial_I2C_Project;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct CY_LIBRARY_VERSION
{
    byte majorVersion;
    byte minorVersion;
    ushort patch;
    byte buildNumber;
}
public enum CY_DEVICE_CLASS
{
    CY_CLASS_DISABLED,
    CY_CLASS_CDC = 2,
    CY_CLASS_PHDC = 0xF,
    CY_CLASS_VENDOR = 0xFF
}
public enum CY_DEVICE_TYPE
{
    CY_TYPE_DISABLED,
    CY_TYPE_UART,
    CY_TYPE_SPI,
    CY_TYPE_I2C,
    CY_TYPE_JTAG,
    CY_TYPE_MFG
}
public enum CY_DEVICE_SERIAL_BLOCK
{
    SerialBlock_SCB0,
    SerialBlock_SCB1,
    SerialBlock_MFG
}
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public unsafe struct CY_DEVICE_INFO
{
    public CY_VID_PID VidPid;
    public byte NumInterfaces;
    /// <summary>
    /// Each name is an inline array of CyConst.STRING_LENGTH (256) bytes, so the struct carries
    /// four such blocks directly, not references.
    /// </summary>
    public fixed byte ManufacturerName [CyConst.STRING_LENGTH];
    public fixed byte ProductName [CyConst.STRING_LENGTH];
    public fixed byte SerialName [CyConst.STRING_LENGTH];
    public fixed byte DeviceFrindlyName [CyConst.STRING_LENGTH];
    /// <summary>
    /// Enum fields take the default int underlying type, so each occupies four bytes in the layout.
    /// </summary>
    public CY_DEVICE_TYPE eDeviceType1;
    public CY_DEVICE_TYPE eDeviceType2;
    public CY_DEVICE_TYPE eDeviceType3;
    public CY_DEVICE_TYPE eDeviceType4;
    public CY_DEVICE_TYPE eDeviceType5;
    public CY_DEVICE_CLASS eDeviceClass1;
    public CY_DEVICE_CLASS eDeviceClass2;
    public CY_DEVICE_CLASS eDeviceClass3;
    public CY_DEVICE_CLASS eDeviceClass4;
    public CY_DEVICE_CLASS eDeviceClass5;
    public CY_DEVICE_SERIAL_BLOCK DeviceBlock;
}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public unsafe struct CY_DATA_BUFFER
{
    /// <summary>
    /// Points at caller-owned memory; CyVCP sets it inside a fixed block, and it must not be used
    /// after that block ends.
    /// </summary>
    public byte* buffer;
    /// <summary>
    /// CyVCP sets this to the full size of the pinned array for both writes and reads.
    /// </summary>
    public uint length;
    public uint transfercount;
}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct CY_I2C_CONFIG
{
    public uint Frequency;
    public uint SlaveAddress;
    public int isMaster;
    public int isClockStretch;
}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct CY_VCP_I2C_DATA_CONFIG
{
    /// <summary>
    /// SendAndReceive sets all three fields before passing the struct's address.
    /// </summary>
    public uint slaveAddress;
    public uint internalAddress;
    public uint internalAddressLength;
}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct CY_I2C_DATA_CONFIG
{
    public uint slaveAddress;
    public int isStopBit;
    public int isNakBit;
}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct CY_VID_PID
{
    public ushort vid;
    public ushort pid;
}
/// <summary>
/// CY_SUCCESS is 0 and later members count upward, so CY_ERROR_IO_TIMEOUT is 11; SendAndReceive
/// returns these values as bytes, so reordering members changes what its callers receive.
/// </summary>
public enum CY_RETURN_STATUS
{
    CY_SUCCESS,
    CY_ERROR_ACCESS_DENIED,
    CY_ERROR_DRIVER_INIT_FAILED,
    CY_ERROR_DEVICE_INFO_FETCH_FAILED,
    CY_ERROR_DRIVER_OPEN_FAILED,
    CY_ERROR_INVALID_PARAMETER,
    CY_ERROR_REQUEST_FAILED,
    CY_ERROR_DOWNLOAD_FAILED,
    CY_ERROR_FIRMWARE_INVALID_SIGNATURE,
    CY_ERROR_INVALID_FIRMWARE,
    CY_ERROR_DEVICE_NOT_FOUND,
    CY_ERROR_IO_TIMEOUT,
    CY_ERROR_PIPE_HALTED,
    CY_ERROR_BUFFER_OVERFLOW,
    CY_ERROR_INVALID_HANDLE,
    CY_ERROR_ALLOCATION_FAILED,
    CY_ERROR_I2C_DEVICE_BUSY,
    CY_ERROR_I2C_NAK_ERROR,
    CY_ERROR_I2C_ARBITRATION_ERROR,
    CY_ERROR_I2C_BUS_ERROR,
    CY_ERROR_I2C_BUS_BUSY,
    CY_ERROR_I2C_STOP_BIT_SET,
    CY_ERROR_STATUS_MONITOR_EXIST,
    CY_FAIL
}
public static class CyConst
{
    /// <summary>
    /// Sizes the fixed name buffers in CY_DEVICE_INFO, so changing it changes that struct's size
    /// and layout.
    /// </summary>
    internal const int STRING_LENGTH = 256;
}

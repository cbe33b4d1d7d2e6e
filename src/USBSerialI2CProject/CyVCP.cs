/*
 * Wraps a native USB-to-I2C bridge library behind a small instance API. OpenPort gets a device
 * handle for an interface number and sets the bus clock. SendAndReceive writes to one I2C slave
 * and can then read from another. ClosePort releases the handle. All three share the handle and
 * last-status fields, so OpenPort must succeed before the others are used; each native call gets
 * pointers into pinned managed memory, and short sleeps separate the steps. Two static helpers
 * find a byte sequence inside a larger array.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace USB_Serial_I2C_Project;

public class CyVCP
{
    /// <summary>
    /// Holds the status of the most recent native call; each method overwrites it, so it reflects
    /// only the last step taken.
    /// </summary>
    private CY_RETURN_STATUS cyReturnStatus;
    [DllImport("CyUSBSerialVCP.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe CY_RETURN_STATUS CyOpenVCP([In] byte interfaceNum, [In, Out] nint* hHandle);
    [DllImport("CyUSBSerialVCP.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern CY_RETURN_STATUS CyCloseVCP([In] nint hHandle);
    [DllImport("CyUSBSerialVCP.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern CY_RETURN_STATUS CySetI2cFreq_VCP([In] nint hHandle, uint i2cFreq);
    [DllImport("CyUSBSerialVCP.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe CY_RETURN_STATUS CyI2cRead_VCP([In] nint hHandle, [In] CY_VCP_I2C_DATA_CONFIG* dataConfig, CY_DATA_BUFFER* ReadBuffer, uint timeout);
    [DllImport("CyUSBSerialVCP.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe CY_RETURN_STATUS CyI2cWrite_VCP([In] nint hHandle, [In] CY_VCP_I2C_DATA_CONFIG* dataConfig, CY_DATA_BUFFER* WriteBuffer, bool bIsI2CRestartNeeded, uint timeout);
    public unsafe bool OpenPort(byte comPortNumber)
    {
        // handle is a field of a heap object, so it is pinned to give the native open a stable
        // address to write the new handle into.
        fixed (nint* handlePtr = &handle)
        {
            cyReturnStatus = CyOpenVCP(comPortNumber, handlePtr);
        }

        if (cyReturnStatus != CY_RETURN_STATUS.CY_SUCCESS)
        {
            Console.WriteLine("Error in opening VCP: " + cyReturnStatus.ToString());
            // Even after a failed open, handle is passed to the close call before false is
            // returned.
            cyReturnStatus = CyCloseVCP(handle);
            Thread.Sleep(20);
            return (false);
        }
        else
        {
            Thread.Sleep(20);
            // Sets the clock to I2C_FREQ_75 (75000); if this fails, the just-opened handle is
            // closed so the method reports false with no port left open.
            cyReturnStatus = CySetI2cFreq_VCP(handle, I2C_FREQ_75);
            if (cyReturnStatus != CY_RETURN_STATUS.CY_SUCCESS)
            {
                Console.WriteLine("Error inCySetI2cFreq_VCP: " + cyReturnStatus.ToString());
                cyReturnStatus = CyCloseVCP(handle);
                Thread.Sleep(20);
                return (false);
            }
        }

        return (true);
    }
    public bool ClosePort()
    {
        cyReturnStatus = CyCloseVCP(handle);
        Thread.Sleep(20);
        if (cyReturnStatus != CY_RETURN_STATUS.CY_SUCCESS)
        {
            Console.WriteLine("Error in CyCloseVCP: " + cyReturnStatus.ToString());
            Thread.Sleep(20);
            return (false);
        }

        return (true);
    }
    public static uint I2C_FREQ = 100000;
    /// <summary>
    /// Static initializers run in textual order, so I2C_FREQ must stay above this line; 100000 /
    /// 100 = 1000, times 75 gives 75000.
    /// </summary>
    public static uint I2C_FREQ_75 = I2C_FREQ / 100 * 75;
    private CY_DEVICE_INFO deviceinfo = new CY_DEVICE_INFO();
    private nint handle = new nint(0);
    private byte numdevice = 0;
    // USB I2C Adresa
    public static uint USB_I2C_ADDRESS = 0x22;
    // Walledisplayova I2C Adresa
    public static uint WALLEDISP_I2C_ADDRESS = 0x02;

    /// <summary>
    /// Writes snd to USB_I2C_ADDRESS, then, if receiveLength is above zero, reads that many bytes
    /// from WALLEDISP_I2C_ADDRESS. It returns the read bytes on success, {0} when no read was asked
    /// for, or a one-element array holding the failing status cast to byte; a write timeout, for
    /// example, gives {11}.
    /// </summary>
    public unsafe byte[] SendAndReceive(byte[] snd, int receiveLength)
    {
        CY_DATA_BUFFER dataBufferRcv = new CY_DATA_BUFFER();
        CY_DATA_BUFFER dataBuffer = new CY_DATA_BUFFER();
        byte[] bufferRcv = new byte[receiveLength];

        CY_VCP_I2C_DATA_CONFIG i2c_data_config_VCP;
        i2c_data_config_VCP.internalAddress = 0x00;
        i2c_data_config_VCP.internalAddressLength = 0x00;
        // Internal address length is zero, so the write carries only the bytes of snd.
        i2c_data_config_VCP.slaveAddress = USB_I2C_ADDRESS;

        dataBuffer.length = (uint)snd.Length;
        Thread.Sleep(50);
        // The pointer is valid only inside this fixed block, so the native write must complete
        // within it.
        fixed (byte* ptr_snd = snd)
        {
            dataBuffer.buffer = ptr_snd;
            // false requests no repeated start after the write; the write gets timeout 1000, half
            // the read's.
            cyReturnStatus = CyI2cWrite_VCP(handle, &i2c_data_config_VCP, &dataBuffer, false, 1000);
        }
        if (cyReturnStatus != CY_RETURN_STATUS.CY_SUCCESS)
        {
            Thread.Sleep(20);
            return new byte[] { (byte)cyReturnStatus };
        }
        else
        {
            // A zero receiveLength ends after a successful write and never touches the second
            // slave.
            if (receiveLength == 0)
            {
                Thread.Sleep(20);
                return new byte[] { 0 };
            }
            CY_VCP_I2C_DATA_CONFIG i2c_data_config_VCPCurrent = new CY_VCP_I2C_DATA_CONFIG();
            i2c_data_config_VCPCurrent.internalAddress = 0x00;
            i2c_data_config_VCPCurrent.internalAddressLength = 0x00;
            i2c_data_config_VCPCurrent.slaveAddress = WALLEDISP_I2C_ADDRESS;

            // The native read fills up to this many bytes into the pinned buffer of the same size.
            dataBufferRcv.length = (uint)receiveLength;
            Thread.Sleep(20);
            // Same pinning rule as the write: the native read must finish before the block ends.
            fixed (byte* ptr_bufferRcv = bufferRcv)
            {
                dataBufferRcv.buffer = ptr_bufferRcv;
                cyReturnStatus = CyI2cRead_VCP(handle, &i2c_data_config_VCPCurrent, &dataBufferRcv, 2000);
            }

            if (cyReturnStatus != CY_RETURN_STATUS.CY_SUCCESS)
            {
                Thread.Sleep(20);
                return new byte[] { (byte)cyReturnStatus };
            }
            // The result is a fresh array of receiveLength bytes copied from the pinned buffer.
            byte[] receivedBuffer = new byte[receiveLength];
            Array.Copy(bufferRcv, receivedBuffer, receiveLength);
            return receivedBuffer;
        }
    }

    /// <summary>
    /// Returns the first offset at which needle occurs in haystack, or -1. An empty needle matches
    /// at 0; a needle longer than haystack makes the loop bound negative, so -1 comes back at once.
    /// Example: haystack {1,2,3,2,3}, needle {2,3} gives 1.
    /// </summary>
    static int search(byte[] haystack, byte[] needle)
    {
        for (int offset = 0; !(offset > haystack.Length - needle.Length); offset++)
        {
            if (CyVCP.match(haystack, needle, offset))
            {
                return offset;
            }
        }
        return -1;
    }
    static bool match(byte[] haystack, byte[] needle, int start)
    {
        // Stops a start near the end of haystack from indexing past it.
        if (needle.Length + start > haystack.Length)
        {
            return false;
        }
        for (int i = 0; i < needle.Length; i++)
        {
            if (needle[i] != haystack[i + start])
            {
                return false;
            }
        }
        return true;
    }
}

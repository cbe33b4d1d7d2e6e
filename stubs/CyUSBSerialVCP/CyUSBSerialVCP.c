/*
 * A stand-in for the Cypress USB-I2C bridge's driver library (CyUSBSerialVCP.dll), for the tests
 * on Linux. It is not the driver: no device is touched. The five functions CyVCP calls take the
 * structs as cytypes.cs lays them out (Pack = 1) and answer CY_RETURN_STATUS codes:
 * - CyOpenVCP: a port number from 1 up opens and gives a handle (the port number); 0 answers
 *   CY_ERROR_DEVICE_NOT_FOUND.
 * - every other call on a handle that is not open answers CY_ERROR_INVALID_HANDLE.
 * - a loopback: a write keeps its bytes (up to 256), a read returns those bytes, as many as asked
 *   and as many as were kept; transfercount says how many moved.
 */
#include <stdint.h>
#include <string.h>

/* The codes CyVCP reads, with their values in cytypes.cs's CY_RETURN_STATUS. */
typedef enum
{
    CY_SUCCESS = 0,
    CY_ERROR_DEVICE_NOT_FOUND = 10,
    CY_ERROR_INVALID_HANDLE = 14
} CY_RETURN_STATUS;

#pragma pack(push, 1)
typedef struct
{
    unsigned char *buffer;
    uint32_t length;
    uint32_t transfercount;
} CY_DATA_BUFFER;

typedef struct
{
    uint32_t slaveAddress;
    uint32_t internalAddress;
    uint32_t internalAddressLength;
} CY_VCP_I2C_DATA_CONFIG;
#pragma pack(pop)

typedef struct
{
    int isOpen;
    unsigned char kept[256];
    uint32_t keptLength;
} PORT;

static PORT ports[256];

/* The port a handle names, or NULL when that port is not open. */
static PORT *openPort(intptr_t handle)
{
    if (handle < 1 || handle > 255 || !ports[handle].isOpen)
    {
        return NULL;
    }
    return &ports[handle];
}

CY_RETURN_STATUS CyOpenVCP(uint8_t interfaceNum, intptr_t *hHandle)
{
    if (interfaceNum == 0)
    {
        return CY_ERROR_DEVICE_NOT_FOUND;
    }
    ports[interfaceNum].isOpen = 1;
    ports[interfaceNum].keptLength = 0;
    *hHandle = interfaceNum;
    return CY_SUCCESS;
}

CY_RETURN_STATUS CyCloseVCP(intptr_t hHandle)
{
    PORT *port = openPort(hHandle);
    if (port == NULL)
    {
        return CY_ERROR_INVALID_HANDLE;
    }
    port->isOpen = 0;
    return CY_SUCCESS;
}

CY_RETURN_STATUS CySetI2cFreq_VCP(intptr_t hHandle, uint32_t i2cFreq)
{
    return openPort(hHandle) == NULL ? CY_ERROR_INVALID_HANDLE : CY_SUCCESS;
}

/* bIsI2CRestartNeeded is a .NET bool, which DllImport passes as a 4-byte BOOL. */
CY_RETURN_STATUS CyI2cWrite_VCP(intptr_t hHandle, CY_VCP_I2C_DATA_CONFIG *dataConfig,
                                CY_DATA_BUFFER *WriteBuffer, int32_t bIsI2CRestartNeeded, uint32_t timeout)
{
    PORT *port = openPort(hHandle);
    if (port == NULL)
    {
        return CY_ERROR_INVALID_HANDLE;
    }
    uint32_t count = WriteBuffer->length < sizeof port->kept ? WriteBuffer->length : sizeof port->kept;
    memcpy(port->kept, WriteBuffer->buffer, count);
    port->keptLength = count;
    WriteBuffer->transfercount = count;
    return CY_SUCCESS;
}

CY_RETURN_STATUS CyI2cRead_VCP(intptr_t hHandle, CY_VCP_I2C_DATA_CONFIG *dataConfig,
                               CY_DATA_BUFFER *ReadBuffer, uint32_t timeout)
{
    PORT *port = openPort(hHandle);
    if (port == NULL)
    {
        return CY_ERROR_INVALID_HANDLE;
    }
    uint32_t count = ReadBuffer->length < port->keptLength ? ReadBuffer->length : port->keptLength;
    memcpy(ReadBuffer->buffer, port->kept, count);
    ReadBuffer->transfercount = count;
    return CY_SUCCESS;
}

using PelviRen.DataConversions;
using System;

namespace PelviRen.Formating
{
    /// <summary>
    /// Reply to a read, 28 + data bytes: ':' 'r' address(8) type(4) length(4) status(4) data(...)
    /// checksum(4) CR LF. The data field holds getFieldLength() hex digits of the type, e.g. 128
    /// for a RAW read of 64 bytes, so that reply is 156 bytes.
    /// </summary>
    public class ReadResponseMsg : Message
    {
        private byte[] frame;

        public ReadResponseMsg(byte[] data) : this(data, (byte)'r')
        {
        }

        protected ReadResponseMsg(byte[] data, byte command)
        {
            frame = data;

            if (data.Length < 28 || data[0] != ':' || data[1] != command || data[data.Length - 2] != 13 || data[data.Length - 1] != 10)
            {
                return;
            }

            try
            {
                address = Packet.AsciiByteToHexNibble(data[2..10]);
                type = (Packet.DataType)BitConverter.ToInt16(Packet.AsciiByteToHexNibble(data[10..14]), 0);
                length = BitConverter.ToUInt16(Packet.AsciiByteToHexNibble(data[14..18]), 0);
                ushort status = BitConverter.ToUInt16(Packet.AsciiByteToHexNibble(data[18..22]), 0);
                ushort checksum = BitConverter.ToUInt16(Packet.AsciiByteToHexNibble(data[^6..^2]), 0);

                // An unknown type gives no field length, so its frame cannot be checked.
                IfType ifType = FactoryType.CreateType(type, length);
                if (ifType == null || data.Length != 28 + ifType.getFieldLength())
                {
                    return;
                }

                this.data = data[22..^6];
                ok = status == 0 && checksum == Checksum(data, data.Length - 6);
            }
            catch (FormatException)
            {
                // A field that is not hex text leaves the reply not OK.
            }
        }

        public override byte[] GetBytes()
        {
            return frame;
        }
    }
}

using System;

namespace PelviRen.Formating
{
    // Shell: issue 3 fills this class.
    public class Packet
    {
        public enum DataType
        {
            Float = 1,
            Date = 2,
            Time = 3,
            Firmware = 4,
            Serial = 5,
            TotalRecNum = 6,
            RAW = 7
        }

        public enum PacketType
        {
            Read,
            Write
        }

        public static byte[] HexNiblleToAsciiByte(byte[] data)
        {
            throw new NotImplementedException();
        }

        public static byte[] AsciiByteToHexNibble(byte[] data)
        {
            throw new NotImplementedException();
        }
    }
}
